/*
 * Shows a fixed help list of 20 property rows. Each row pairs a property key from
 * Ctrl_PropertyNode.plist with a description string from propertydirlsit. The rows are built once
 * in Start, so reopening the view reuses them. Row i uses plist entry i + 3 and description i, so
 * both lists must stay in this matching order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace hotfix
{
    public class Ctrl_EquipPropertyDir : ViewBase
    {
        /// <summary>
        /// Must hold at least 20 entries in the same order as plist from index 3, because
        /// createPropertyNode reads one entry per row.
        /// </summary>
        public static List<string> propertydirlsit = new List<string>{
            "增加英雄移动的速度",
            "增加【物理技能】所能造成的伤害",
            "增加【物理技能】的攻击频率",
            "增加【魔法技能】所能造成的伤害",
            "增加【魔法技能】的攻击频率",
            "减少敌人【闪避】的可能",
            "减少敌人【格挡】的可能",
            "增加暴击的概率",
            "提高技能击退敌人的概率",
            "提高弹道穿透敌人的概率",
            "增加暴击时造成伤害的倍率",
            "增加拾取经验时的数量",
            "增加拾取金币时的数量",
            "增加掉落好装备的概率，开启宝箱时获得技能的数量",
            "增加子弹的飞行速度",
            "增加【射弹类】技能的子弹数",
            "增加子弹/技能可持续的时间",
            "增加所有技能的伤害范围",
            "增加拾取经验宝石的范围",
            "提高怪物获得异常状态的概率"
        };
        public List<Ctrl_PropertyNode> pnlist = new List<Ctrl_PropertyNode>();
        public Transform propertyGroup { get; set; }
        public Button Buttonclose { get; set; }
        public override void init()
        {
            layer = 7;
            name = "Ctrl_EquipPropertyDir";
            bag = "viewequip";
            prefab = "View_EquipPropertyDir";
        }

        protected override void Start()
        {
            Buttonclose.onClick.AddListener(closeclick);

            createPropertyNode();
        }

        private void createPropertyNode()
        {
            GameObject go;
            Ctrl_PropertyNode pn = new Ctrl_PropertyNode();
            // Builds exactly 20 rows, which requires plist to have at least 23 entries.
            for (int i = 0; i < 20; i++)
            {
                go = Res.getGameObject("viewequip", "PropertyNodeDir");
                go.transform.SetParent(propertyGroup);
                go.transform.localScale = Vector3.one;
                pn = new Ctrl_PropertyNode();
                pn.Start(go);
                pnlist.Add(pn);
            }
            for (int i = 0; i < pnlist.Count; i++)
            {
                // Row 0 gets plist[3] and description 0, row 19 gets plist[22] and description 19.
                pnlist[i].setType(Ctrl_PropertyNode.plist[i + 3].key);
                pnlist[i].setPropertyDir(propertydirlsit[i]);
            }
        }

        private void closeclick()
        {
            close();
        }
    }
}
