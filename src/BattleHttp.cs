/*
 * Reports a boss kill to the server and turns the reply into drops at the boss position. killBoss
 * signs the request and sends it as message 1101. On a zero result it spawns equipment and gold
 * items, records equipment and server gold in BattleManager's battle info, and saves progress. Any
 * other result changes nothing.
 */
using UnityEngine;
using System;
using LitJson;

namespace hotfix
{
    public class BattleHttp
    {
        /// <summary>
        /// 击败BOSS后存储掉落
        /// </summary>
        /// <param name="mfid"></param>
        public static void killBoss(float x,float y,int mfid, int guid)
        {
            // The sign is an MD5 of the random string, map UID, role UID, mfid and guid, joined by
            // "|" with a fixed trailing segment. The same ids are sent as form fields below.
            string key = Logic.MD5(GData.RandomStr + "|" + GData.useLevel.UID.ToString() 
                + "|" + GData.useRole.UID.ToString() 
                + "|" + mfid.ToString() + "|" + guid.ToString() + "|SIGN_SALT_PLACEHOLDER");
            WWWForm form = new WWWForm();
            form.AddField("mapid", (int)GData.useLevel.UID); //地图ID
            form.AddField("playerid", (int)GData.useRole.UID); //玩家ID
            form.AddField("mfid", mfid); //关卡幕ID
            form.AddField("guid", guid); //冒险团ID
            form.AddField("sign", key);
            Http.send(1101, form, delegate(int ret, JsonData data)
            {
                if (ret == 0)
                {
                    if (data.ContainsKey("AddEquip"))
                    {
                        JsonData j0 = data["AddEquip"];
                        // Each entry becomes an SData_Equip, a dropped item at x, y and an entry
                        // in addEquipList. The sound plays once per reply whenever the key is
                        // present, even if the list is empty.
                        for (int i = 0; i < j0.Count; i++)
                        {
                            SData_Equip equip = new SData_Equip();
                            equip.init(j0[i]);
                            createEquipNode(x,y,equip);
                            BattleManager.instance.info.addEquipList.Add(equip);
                        }
                        FSound.playSound("sound", "BOSSSWHDZB");
                    }

                    if (data.ContainsKey("GoldCount"))
                    {
                        JsonData j0 = data["GoldCount"];
                        for (int i = 0; i < j0.Count; i++)
                        {
                            // Each GoldCount entry is parsed as an int and becomes one gold item
                            // carrying that value.
                            int debrisID = Convert.ToInt32(j0[i].ToString());
                            createGoldNode(x, y, debrisID);
                        }
                    }
                    //记录BOSS的时候已经计算了掉落金币，这个金币数据是估计值，要加上实际值 服务器添加了金币后带回来的。
                    if (data.ContainsKey("AddGold"))
                    {
                        int addgold = Convert.ToInt32(data["AddGold"].ToString());
                        BattleManager.instance.info.addGold += addgold;
                    }
                    // Progress is saved only on success, after all drops have been recorded.
                    Logic_IO.save(BattleManager.instance, mfid);
                }
            }, 0);
        }

        static void createEquipNode(float x,float y,SData_Equip equip)
        {
            // Equipment drops carry the equip object and a value of 0.
            BattleManager.instance.createItem(x, y, 101002, equip, 0);
        }

        static void createGoldNode(float x, float y, int value)
        {
            // Gold drops carry no equipment, only the value.
            BattleManager.instance.createItem(x, y, 101001, null, value);
        }
    }
}
