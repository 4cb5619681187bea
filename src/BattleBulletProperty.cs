/*
 * Holds the final stats of one bullet, and builds them for a player bullet from three sources: the
 * skill table row, the skill's runtime modifiers and the player's attributes. Most stats are sums
 * of two or three of these sources, while ids, removal settings, effects, events and the V values
 * come from the table alone. The result is a plain data object with no behaviour of its own.
 */
using UnityEngine;
using LitJson;

namespace hotfix
{
    public class BattleBulletProperty
    {
        //武器类型
        public float ArmsType = 0;
        //攻击力加值
        public float Atk = 0;
        //攻击力加值
        public float AtkOffset = 0;
        //攻击力加成
        public float AtkScale = 0;
        //攻击间隔
        public float AtkGap = 0;
        //移动速度
        public float Speed = 0;
        //属性
        public int Element;
        //击退
        public float Push = 0;
        //强化击退
        public float PushPro = 0;
        //穿刺
        public float Impale = 0;
        //穿刺
        public int Hp = 0;
        //命中
        public float Hit = 0;
        //额外格挡
        public float AddBlock = 0;
        //暴击率
        public float Crit = 0;
        //暴击的伤害比例
        public float CritValue = 0;
        //斗志
        public float Spirit = 0;
        //BUFFid
        public int Buff = 0;
        //BUFF附加概率
        public int BuffPro = 0;
        //BUFF附加时间
        public int BuffTime = 0;
        //最长生命周期
        public float MaxTime = 0;
        //最远距离
        public float MaxDistance = 0;
        //-消除方式 0:碰撞或超时消除 1:超时消除  2:不消除
        public int RemoveType = 0;
        //特效
        public int Effect = 0;
        //事件组
        public string EventList;
        //旋转
        public int Rotation = 0;
        //脚本参数
        public string BData;
        //攻击音效
        public string Sound;
        //击中动画
        public string hitAni;
        //消除动画
        public string removeAni;
        /// <summary>
        /// createPlayerBullet does not set this, so it stays null on bullets built there.
        /// </summary>
        public BattlePlayerSkill bpskill;
        //数据类子弹的5个数据
        public float V1;
        public float V2;
        public float V3;
        public float V4;
        public float V5;

        public static BattleBulletProperty createPlayerBullet(Table_Skill1 table,BattleSkillProperty skill, BattlePlayerProperty player) {
            BattleBulletProperty b = new BattleBulletProperty();
            b.ArmsType = table.ArmsType;
            b.Atk = table.Atk + skill.Atk;
            b.AtkOffset = table.AtkOffset;
            // AtkType 1 scales by the player's ADScale and any other value by APScale, turning a
            // percentage bonus into a multiplier. For example, ADScale 20 gives (100 + 20) * 0.01
            // = 1.2.
            if (table.AtkType == 1)
            {
                b.AtkScale = (100 + player.ADScale) * 0.01f;
            }
            else
            {
                b.AtkScale = (100 + player.APScale) * 0.01f;
            }
            //普通:玩家提供攻击间隔减少
            //奥术:玩家提供攻击间隔减少
            //大招:玩家有攻速检测的CD减少但实际攻击间隔不减少
            b.AtkGap = table.AtkGap - skill.AtkGap * (100-table.TimeScale) * 0.01f;

            b.Speed = table.Speed + skill.Speed + player.B_Speed;
            b.Element = table.Element;
            b.Push = table.Push + skill.Push;
            b.PushPro = table.PushPro + skill.PushPro + player.Repel;
            b.Impale = table.Impale + skill.Impale + player.Impale;
            b.Hp = table.Hp + skill.Hp;
            b.Hit = table.Hit + skill.Hit + player.Hit;
            b.AddBlock = table.AddBlock + skill.AddBlock + player.AddBlock;
            b.Crit = table.Crit + skill.Crit + player.Crit;
            b.CritValue = table.CritValue + skill.CritValue + player.CritValue;
            // Spirit comes only from the player, with nothing added from the table or the skill.
            b.Spirit = player.Spirit;
            // Buff id and buff chance come from the table alone. BuffTime adds the skill bonus,
            // and MaxTime adds both the skill and the player bonus.
            b.Buff = table.Buff;
            b.BuffPro = table.BuffPro;
            b.BuffTime = table.BuffTime + skill.BuffTime;
            b.MaxTime = table.MaxTime + skill.MaxTime + player.B_Time;
            b.MaxDistance = table.MaxDistance;
            b.RemoveType = table.RemoveType;
            b.Effect = table.Effect;
            b.EventList = table.EventList;
            b.V1 = table.BV1;
            b.V2 = table.BV2;
            b.V3 = table.BV3;
            b.V4 = table.BV4;
            b.V5 = table.BV5;
            // Bullets with ArmsType 3 add the player's Arms_CritValue on top of the already summed
            // CritValue; other weapon types do not get it.
            if (table.ArmsType == 3)
                b.CritValue += player.Arms_CritValue;
            return b;
        }
		

    }
}
