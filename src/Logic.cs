/*
 * Static helpers for stats and hashing. Two methods add a float to a field named at run time
 * through reflection, and one adds every base stat of an item to a player's battle stats. Two more
 * sum the levels of equipped items from GData, and MD5 returns a hex digest.
 */
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace hotfix
{
    public class Logic
    {
        public const string SignKey = "SIGN_KEY_PLACEHOLDER";

        // 改变玩家, 视野等各处 加属性
        public static void changePlayerProperty(BattlePlayerProperty pp, string type, float value)
        {
            // GetField finds only public fields; an unknown name leaves pp unchanged.
            FieldInfo property = pp.GetType().GetField(type);
            //判断是否获得值
            if (property != null)
            {
                if (property.FieldType == typeof(int))
                {
                    // The current value goes through its string form to float, and the sum is
                    // truncated toward zero: HP 100 plus 2.7 gives 102, and 3 plus -0.5 gives 2.
                    property.SetValue(pp, (int)(float.Parse(property.GetValue(pp).ToString()) + value));
                }
                else
                {
                    // Any field that is not int is treated as float.
                    property.SetValue(pp, float.Parse(property.GetValue(pp).ToString()) + value);
                }
            }
        }

        //技能属性
        public static void changeSkillProperty(SData_SkillEnhance se, string type, float value)
        {
            // Uses the same reflection rule as changePlayerProperty, applied to skill enhancement
            // fields.
            FieldInfo property = se.GetType().GetField(type);
            //判断是否获得值
            if (property != null)
            {
                if (property.FieldType == typeof(int))
                {
                    property.SetValue(se, (int)(float.Parse(property.GetValue(se).ToString()) + value));
                }
                else
                {
                    property.SetValue(se, float.Parse(property.GetValue(se).ToString()) + value);
                }
            }
        }

        //装备属性
        public static void addEquipBaseProperty(BattlePlayerProperty pp, SData_Equip equip)
        {
            // Purely additive, so applying the same item twice counts its stats twice.
            pp.HP += equip.HP;
            pp.Regeneration += equip.Regeneration;
            pp.DEF += equip.DEF;
            pp.Speed += equip.Speed;
            pp.ADScale += equip.ADScale;
            pp.ADSpeed += equip.ADSpeed;
            pp.APScale += equip.APScale;
            pp.APSpeed += equip.APSpeed;
            pp.Hit += equip.Hit;
            pp.AddBlock += equip.AddBlock;
            pp.Crit += equip.Crit;
            pp.Repel += equip.Repel;
            pp.Impale += equip.Impale;
            pp.Spirit += equip.Spirit;
            pp.CritValue += equip.CritValue;
            pp.AddExp += equip.AddExp;
            pp.AddGold += equip.AddGold;
            pp.Lucky += equip.Lucky;
            pp.B_Speed += equip.B_Speed;
            pp.C_Scale += equip.C_Scale;
        }


        #region 计算 装备的等级 和玩家的等级
        //根据玩家 计算等级
        public static int getPlayerEquipLV(int tid)
        {
            SData_Player _player = GData.GetPlayerTableID(tid);
            if (_player == null) return 0;
            int money = 0;

            // Sums the levels of worn items, with ids of 0 or less as empty slots. Example: slots
            // 5, 0 and 9 with levels 3 and 4 give 7; an unknown player gives 0.
            for (int i = 0; i < _player.equiplist.Count; i++)
            {
                if (_player.equiplist[i] > 0)
                    money += getEquipLV(_player.equiplist[i]);
            }

            return money;
        }

        //根据装备ID 计算等级
        public static int getEquipLV(int uid)
        {
            // An id with no item in GData counts as level 0.
            SData_Equip equip = GData.GetEquip(uid);
            if (equip == null)
                return 0;
            return equip.Lv;
        }
        #endregion

        #region 对一个字符串进行MD5加密
        //对一个字符串进行MD5加密
        public static string MD5(string str)
        {
            MD5 m_MD5 = new MD5CryptoServiceProvider();

            byte[] an_MD5, an_str;
            an_str = Encoding.UTF8.GetBytes(str);

            //存放加密后的数值
            an_MD5 = m_MD5.ComputeHash(an_str);

            string str_md5_result = "";
            // ToString("x") gives one digit for bytes under 16, so PadLeft keeps two per byte:
            // 0x0a becomes "0a", and the 16 hash bytes give 32 lowercase characters.
            for (int i = 0; i < an_MD5.Length; i++)
            {
                str_md5_result += an_MD5[i].ToString("x").PadLeft(2, '0');
            }

            return str_md5_result;
        }
        #endregion
    }
}
