/*
 * Dispatches table-driven events raised by bullets, monsters and player skills to small handlers
 * chosen by the event's CodeType. Handlers read their parameters from the event's V1 and V2 and
 * act through BattleManager.instance. They can spawn a follow-up skill, raise the player's attack
 * scale, move a monster to a random spot, level up an item skill, or grant the player a buff
 * through BattleBuff. A CodeType without a case is ignored.
 */
using UnityEngine;
using LitJson;

namespace hotfix
{
    public class BattleEvent
    {
        /// <summary>
        /// Numeric ids for the moments at which an event can fire.
        /// </summary>
        public const int Trigger_Remove = 0;
        public const int Trigger_Create = 1;
        public const int Trigger_Dead = 2;
        public const int Trigger_Beaten = 3;
        public const int Trigger_Boom = 4;
        public const int Trigger_KillMonster = 5;

        /// <summary>
        /// bullet的触发器
        /// </summary>
        public static void BulletEvent(BC_Bullet bullet, Table_Event evt)
        {
        
            switch (evt.CodeType)
            {
                case 101: trigger101(bullet, evt); break;
                case 102: trigger102(bullet, evt); break;
                //battle玩家的4个技能 赊刀 电话颜色改变 升级道具 蒸锅 地狱
                case 111: trigger111(bullet, evt); break;
            }
        }

        /// <summary>
        /// 创建另一个子弹。
        /// </summary>
        static void trigger101(BC_Bullet bullet, Table_Event evt)
        {
            // V1 is the skill table id of the skill to spawn; if the table has no such row,
            // nothing is created.
            Table_Skill1 skilltable = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", evt.V1) as Table_Skill1;
            if (skilltable != null)
            {
                // Only the bullet's local x and y are taken, so the new skill starts where the
                // bullet currently is.
                Vector2 v3 = Vector2.zero;
                v3.x = bullet.go.transform.localPosition.x;
                v3.y = bullet.go.transform.localPosition.y;
                BC_PlayerSkill skill = BattleManager.instance.createPlayerSkill_2(skilltable, BattleManager.instance.player, v3);
                // V2 replaces the spawned skill's skillID after it has been created.
                skill.property.skillID = evt.V2;
            }
        }

        static void trigger102(BC_Bullet bullet, Table_Event evt)
        {
            Table_Skill1 skilltable = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", evt.V1) as Table_Skill1;
            if (skilltable != null)
            {
                // Unlike trigger101, this passes the bullet itself to the spawn call instead of a
                // position.
                BC_PlayerSkill skill = BattleManager.instance.createPlayerSkill_3(skilltable, BattleManager.instance.player, bullet);
                skill.property.skillID = evt.V2;
            }
        }

        static void trigger111(BC_Bullet bullet, Table_Event evt)
        {
            BC_Player player = BattleManager.instance.player;
            // V1 is added to both property and equipproperty, and the bonus accumulates each time
            // the event fires.
            player.property.ADScale += evt.V1;
            player.equipproperty.ADScale += evt.V1;
            // The level-up text is placed at the player's position offset by FScene.v3.
            BattleManager.instance.ctrlbattle.addAtkLvupText(player.go.transform.position.x - FScene.v3.x, player.go.transform.position.y - FScene.v3.y);
        }

        /// <summary>
        /// monster的触发器
        /// </summary>
        public static void MonsterEvent(BC_Monster monster, Table_Event evt)
        {
            switch (evt.CodeType)
            {
                case 201: trigger201(monster, evt); break;
            }
        }

        static void trigger201(BC_Monster monster, Table_Event evt)
        {
            // Picks a random point with vx = halfw - r * w, which ranges from halfw down to halfw
            // - w; vy is computed the same way from the height.
            float vx = FScene.halfw - BattleRandom.random() * FScene.w;
            float vy = FScene.halfh - BattleRandom.random() * FScene.h;
            // Each axis is pushed out of the band from -V1 to V1. With V1 100, vx 30 becomes 100
            // and vx -30 becomes -100; a value of exactly 0 hits the first check and becomes V1.
            if (vx >= 0 && vx < evt.V1) vx = (float)evt.V1;
            if (vx <= 0 && vx > 0-evt.V1) vx = (float)(0-evt.V1);
            if (vy >= 0 && vy < evt.V1) vy = (float)evt.V1;
            if (vy <= 0 && vy > 0-evt.V1) vy = 0-evt.V1;
            Vector2 v3 = new Vector2(vx, vy);
            monster.rb2D.MovePosition(v3);
        }

        /// <summary>
        /// skill的触发器
        /// </summary>
        public static void SkillEvent(BC_PlayerSkill skill, Table_Event evt)
        {
            switch (evt.CodeType)
            {
                //点燃技能被动
                case 301: trigger301(skill, evt); break;
                case 302: trigger302(skill, evt); break;
            }
        }
        static void trigger301(BC_PlayerSkill skill, Table_Event evt)
        {
            // V1 selects the item skill that gets levelled up.
            BattleManager.instance.player.itemskill.LvupItemSkill(evt.V1);
        }

        //玩家获得道具 添加buff
        static void trigger302(BC_PlayerSkill skill, Table_Event evt)
        {
            // V1 is passed as the buff id and V2 as the buff time.
            BattleBuff.playerGetItem(BattleManager.instance.player,evt.V1, evt.V2);
        }
    }
}
