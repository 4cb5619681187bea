/*
 * Applies a buff from the buff table to a monster hit by a bullet, or to the player when they pick
 * up an item. Both methods look up the table row by id, switch on its CodeType, and then either
 * refresh the buff component already on the target's bgo or add a new one, configure it from the
 * table and start its effect. A missing row or a CodeType without a case does nothing.
 */
using UnityEngine;
using LitJson;

namespace hotfix
{
	public class BattleBuff
    {
        /// <summary>
        /// 子弹击中了怪物 某个怪物
        /// </summary>
        public static void BulletHitMonster(BC_Bullet bullet, BC_Monster monster, int buffid, float bufftime)
        {
            // A non-zero invalid flag makes the monster ignore the hit entirely, and the table
            // lookup is skipped.
            if (monster.invalid != 0) return;

            Table_Buff table = TableData.getTableData("536e1a5d9f4fe868e6ea5ff628f51f25", buffid) as Table_Buff;
            if (table != null)
            {
                // Monster buffs use CodeTypes 101 to 104, and each maps to its own component type.
                // Different buff types can therefore sit on one monster together, while a second
                // hit of the same type only refreshes the first.
                switch (table.CodeType)
                {
                    case 101:
                        {
                            BC_Buff101 buff = monster.bgo.getCom<BC_Buff101>();
                            if (buff != null)
                            {
                                // The existing buff is not duplicated; only its time is reset,
                                // with bufftime scaled by 0.001 (for example 3000 becomes 3).
                                buff.time = bufftime * 0.001f;
                            }
                            else
                            {
                                // A new component is created only when none of this type exists
                                // yet. It receives the unscaled bufftime through setTable, and
                                // addEffect is called once here, not on refresh.
                                buff = monster.bgo.addCom<BC_Buff101>();
                                buff.setTable(table, bufftime);
                                buff.addEffect();
                            }
                        }
                        break;
					case 102:
						{
							BC_Buff102 buff = monster.bgo.getCom<BC_Buff102>();
							if (buff != null)
							{
								buff.time = bufftime * 0.001f;
							}
							else
							{
								buff = monster.bgo.addCom<BC_Buff102>();
								buff.setTable(table, bufftime);
								buff.addEffect();
							}
						}
						break;
					case 103:
						{
							BC_Buff103 buff = monster.bgo.getCom<BC_Buff103>();
							if (buff != null)
							{
								buff.time = bufftime * 0.001f;
							}
							else
							{
								buff = monster.bgo.addCom<BC_Buff103>();
								buff.setTable(table, bufftime);
								buff.addEffect();
							}
						}
						break;
					case 104:
						{
							BC_Buff104 buff = monster.bgo.getCom<BC_Buff104>();
							if (buff != null)
							{
								buff.time = bufftime * 0.001f;
							}
							else
							{
								buff = monster.bgo.addCom<BC_Buff104>();
								buff.setTable(table, bufftime);
								buff.addEffect();
							}
						}
						break;
                }
            }
        }

        /// <summary>
        /// Player counterpart of BulletHitMonster, handling only CodeType 201 and 202 with the same
        /// refresh-or-add rule. Here bufftime is an int.
        /// </summary>
        public static void playerGetItem(BC_Player player, int buffid, int bufftime)
        {
            Table_Buff table = TableData.getTableData("536e1a5d9f4fe868e6ea5ff628f51f25", buffid) as Table_Buff;
            if (table != null)
            {
                switch (table.CodeType)
                {
                    case 201:
                        {
                            BC_Buff201 buff = player.bgo.getCom<BC_Buff201>();
                            if (buff != null)
                            {
                                buff.time = bufftime * 0.001f;
                            }
                            else
                            {
                                buff = player.bgo.addCom<BC_Buff201>();
                                buff.setTable(table, bufftime);
                                buff.addEffect();
                            }
                        }
                        break;
                    case 202:
                        {
                            BC_Buff202 buff = player.bgo.getCom<BC_Buff202>();
                            if (buff != null)
                            {
                                buff.time = bufftime * 0.001f;
                            }
                            else
                            {
                                buff = player.bgo.addCom<BC_Buff202>();
                                buff.setTable(table, bufftime);
                                buff.addEffect();
                            }
                        }
                        break;
                }
            }
        }
    }
}
