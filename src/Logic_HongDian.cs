/*
 * Computes boolean alert flags from GData. It flags an affordable evolution, a better unworn item
 * for a slot, an affordable power upgrade, a bag of more than 100 items, a job a free hero can
 * take, and new maps by type. The All methods loop over players, power entries or jobs and return
 * true at the first hit, relying on the per-item checks below. Several checks call initTable on an
 * object before reading its table, so those reads depend on that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    public class Logic_HongDian
    {
        /// <summary>
        /// When set, AllEmploy returns true without checking jobs; nothing here sets it.
        /// </summary>
        public static bool newEmploy = false;  //是否有新的职业

        //所有的红点判断
        public static bool AllHero()
        {
            for (int i = 0; i < GData.playerlist.Count; i++)
            {
                if (playerEVO(GData.playerlist[i]) == true)
                    return true;
            }

            return false;
        }

        //所有的红点判断
        public static bool AllEquip()
        {
            for (int i = 0; i < GData.playerlist.Count; i++)
            {
                if (PlayerEquip(GData.playerlist[i]) == true)
                    return true;
            }

            return false;
        }

        //所有的红点判断
        public static bool AllQiangHua()
        {
            for (int i = 0; i < GData.powerlist.Count; i++)
            {
                if (QiangHuaNode(i) == true)
                    return true;
            }

            return false;
        }

        //所有的红点判断
        public static bool AllBag()
        {
            // True only from 101 items up.
            if (GData.equiplist.Count >100)
                return true;

            return false;
        }

        //所有的红点判断
        public static bool AllEmploy()
        {
            if (newEmploy)
                return true;

            for (int i = 0; i < GData.employlist.Count; i++)
            {
                if (GData.employlist[i].working == 0)
                {
                    if (EmployNode(GData.employlist[i]) == true)
                        return true;
                }
            }

            return false;
        }

        //雇佣界面的红点
        public static bool EmployNode(SData_Employ employ)
        {
            // Rechecks working so direct calls also skip jobs whose working is not 0; initTable
            // must run before table.EquipNeed is read.
            if (employ.working == 0)
            {
                employ.initTable();

                if (hasFreePlayerEquipLV(employ.table.EquipNeed))
                    return true;
            }

            return false;
        }

        public static bool QiangHuaNode(int index)
        {
            // Gives the row id of the next level: index 2 at level 4 gives (101 + 2) * 1000 + 5 =
            // 103005. A missing row gives false.
            int id = (101 + index) * 1000 + GData.powerlist[index] + 1;//兼容 老的数据 新的HTTP 会替换

            Table_AddPower table = TableData.getTableData("4d93f2d2ed25b113722024365b8dd953", id) as Table_AddPower;
            if (table != null) {
                // Counts as affordable when the cost is at most the current gold.
                if (table.Gold <= GData.user.gold)
                    return true;
            }

            return false;
        }

        //英雄装备的红点
        public static bool PlayerEquip(SData_Player player)
        {
            //头盔
            if (PlayerEquipNode(player, player.equiplist[0], 1))
                return true;

            //武器
            if (PlayerEquipNode(player, player.equiplist[1], 2))
                return true;

            //甲胄
            if (PlayerEquipNode(player, player.equiplist[2], 3))
                return true;

            //护腿
            if (PlayerEquipNode(player, player.equiplist[3], 4))
                return true;

            //腰带
            if (PlayerEquipNode(player, player.equiplist[4], 5))
                return true;

            //项链
            if (PlayerEquipNode(player, player.equiplist[5], 6))
                return true;

            //鞋子
            if (PlayerEquipNode(player, player.equiplist[6], 7))
                return true;

            //戒指
            if (PlayerEquipNode(player, player.equiplist[7], 8))
                return true;

            //戒指
            if (PlayerEquipNode(player, player.equiplist[8], 8))
                return true;

            // Reached only when none of the nine slots, 0 to 8, has a better item; slots 7 and 8
            // both check type 8, and equiplist must hold at least nine entries.
            return false;
        }


        /// <summary>
        /// Takes the level of the item in the slot, 0 if empty or unknown, then scans the bag. A
        /// match is an item of the same type with a strictly higher level, for which playersee is
        /// false for this hero and GetEquipUser is null. Example: worn level 3 and such an item at
        /// level 5 gives true.
        /// </summary>
        public static bool PlayerEquipNode(SData_Player player, int equopid, int type)
        {
            int equipLv = 0;

            if (equopid > 0)
            {
                SData_Equip equip = GData.GetEquip(equopid);
                if (equip != null)
                    equipLv = equip.Lv;
            }

            for (int j = 0; j < GData.equiplist.Count; j++)
            {
                SData_Equip equip = GData.equiplist[j];
                if (equip.table.Type == type && equip.Lv > equipLv 
                    && equip.playersee(player.UID) == false)
                {
                    if (GData.GetEquipUser(equip) == null)
                        return true;
                }
            }

            return false;
        }

        public static bool playerEVO(SData_Player player)
        {
            //进化
            PlayerHolder holder;
            holder.player = player;

            // Only the level is used, compared against each row's YQSLDDJ.
            HeroLVAndSLD lvsld = Logic_Hero.getHeroLVAndSLD(holder.player.sld);

            List<TableBase> tableEvolution = TableData.getTableList("42f0d762a8587dbb364ddde4f6a4fc6d");
            List<Table_Evolution> newTable = new List<Table_Evolution>();

            for (int i = 0; i < tableEvolution.Count; i++)
            {
                Table_Evolution te = tableEvolution[i] as Table_Evolution;
                // Keeps the evolution rows whose ZY equals the hero's TID.
                if (te.ZY == holder.player.TID)
                {
                    newTable.Add(te);
                }
            }

            //进化的技能

            for (int i = 0; i < newTable.Count; i++)
            {
                // A row counts when SFKF is above 0, SJJB is at most the user's gold, YQSLDDJ is
                // at most the level, and its ID is not yet in the hero's evolutionlist.
                if (newTable[i].SFKF > 0 && newTable[i].SJJB <= GData.user.gold
                    && newTable[i].YQSLDDJ <= lvsld.lv)
                {
                    if (playerSKillIsEvo(newTable[i].ID, ref holder) == false)
                        return true;
                }
            }

            return false;
        }

        public static List<bool> AllMap(List<SData_Map> maplist)
        {
            // Holds one flag per map type; MapType must be 1 to 3, since it indexes this
            // three-item list.
            List<bool> redlist = new List<bool>() { false, false, false };

            for (int i = 0; i < maplist.Count; i++)
            {
                if (maplist[i].isNew)
                {
                    // initTable runs before table.MapType is read.
                    maplist[i].initTable();
                    redlist[maplist[i].table.MapType - 1] = true;
                }
            }

            return redlist;
        }

        //空闲英雄的装备等级是否达到需求
        internal static bool hasFreePlayerEquipLV(int equipNeed)
        {
            // Example: with equipNeed 10, a hero whose working is 0 and whose worn items total
            // level 12 gives true; heroes with nonzero working are skipped.
            for (int i = 0; i < GData.playerlist.Count; i++)
            {
                if (GData.playerlist[i].working == 0)
                {
                    // Passes the hero's TID, which getPlayerEquipLV looks up through
                    // GData.GetPlayerTableID.
                    int equipInt = Logic.getPlayerEquipLV(GData.playerlist[i].TID);
                    if (equipInt >= equipNeed)
                        return true;
                }
            }

            return false;
        }

        //专属进化的
        private static bool playerSKillIsEvo(int tid, ref PlayerHolder holder)
        {
            // Searches the hero's evolutionlist linearly for the evolution ID.
            for (int i = 0; i < holder.player.evolutionlist.Count; i++)
            {
                if (tid == holder.player.evolutionlist[i])
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Wraps the hero so playerEVO can pass it by ref.
        /// </summary>
        private struct PlayerHolder
        {
            public SData_Player player;
        }

    }
}
