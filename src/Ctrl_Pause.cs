/*
 * Builds and refreshes a battle pause panel showing the player's hero icon and name, up to seven
 * skills, a list of property values, and the gold and equipment gathered in the battle. init gives
 * ViewBase the values that identify this view. Start runs once to wire the buttons and create the
 * helper controllers. onOpen re-reads BattleManager.instance each time the panel opens, so it
 * relies on those controllers already existing. Clicking an equipment entry opens the tip panel
 * and shifts the other groups to make room, and every opening resets that layout. Buttonexit only
 * reveals the CloseVerify group, and Buttonts2 inside it leads to exitclick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
    public class Ctrl_Pause : ViewBase
    {
        /// <summary>
        /// Layout group that openTip and closeTip move between two fixed positions.
        /// </summary>
        public GameObject herogroup { get; set; }
        public Text Texttitle { get; set; }
        public Transform hero { get; set; }
        public GameObject Image_info { get; set; }
        public GameObject View_skillnodeZ1 { get; set; }
        public GameObject View_skillnodeZ2 { get; set; }
        public GameObject View_skillnodeZ3 { get; set; }
        public GameObject View_skillnodeZ4 { get; set; }
        public GameObject View_skillnodeZ5 { get; set; }
        public GameObject View_skillnodeZ6 { get; set; }
        public GameObject View_skillnodeZ7 { get; set; }
        public GameObject PropertyNodeTop1 { get; set; }
        public GameObject PropertyNodeTop2 { get; set; }
        public GameObject PropertyNodeTop3 { get; set; }
        public Transform propertyGroup { get; set; }
        public Text Textgold { get; set; }
        public GameObject Imagejiangli { get; set; }
        public GameObject View_EquipTip { get; set; }
        public Button Buttonhuo { get; set; }
        public Button Buttonexit { get; set; }
        public GameObject CloseVerify { get; set; }
        public Button Buttonts1 { get; set; }
        public Button Buttonts2 { get; set; }

        /// <summary>
        /// Hero icon instance currently parented under hero, kept so setHero can destroy it before
        /// loading the next one.
        /// </summary>
        GameObject heroicon;
        Ctrl_EquipBag equipbag;
        Ctrl_EquipTip tip1;

        /// <summary>
        /// Seven skill slots, added in Start in the order Z1 to Z7; setSkillData fills them in this
        /// order.
        /// </summary>
        List<Ctrl_SkillNode> zskilllist = new List<Ctrl_SkillNode>();

        /// <summary>
        /// Property rows: three top nodes followed by twenty created nodes, 23 in all. Index i here
        /// matches index i of the property and default lists read in setProperty.
        /// </summary>
        public List<Ctrl_PropertyNode> pnlist = new List<Ctrl_PropertyNode>();

        public override void init()
        {
            // Only sets the values that identify this view to ViewBase; no UI is touched here.
            layer = 6;
            name = "Ctrl_Pause";
            bag = "viewbattle";
            prefab = "View_Pause";
        }

        protected override void Start()
        {
            Buttonhuo.onClick.AddListener(fuhuoclick);
            Buttonexit.onClick.AddListener(verifyclick);

            // Buttonts1 shares the handler of Buttonhuo, while Buttonts2, not Buttonexit, is the
            // one wired to exitclick.
            Buttonts1.onClick.AddListener(fuhuoclick);
            Buttonts2.onClick.AddListener(exitclick);

            zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ1));
            zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ2));
            zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ3));
            zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ4));
            zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ5));
            zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ6));
            zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ7));

            // Property nodes are created once here; setProperty later only writes values into
            // them.
            createPropertyNode();

            equipbag = new Ctrl_EquipBag();
            equipbag.Start(Imagejiangli, equipClick);

            tip1 = new Ctrl_EquipTip();
            tip1.Start(View_EquipTip);
            tip1.setType(4);
        }

        protected override void onOpen()
        {
            // Hides the exit confirmation and the tip, so every opening starts from the closed-tip
            // layout even if the panel was last closed with them showing.
            CloseVerify.SetActive(false);
            closeTip();
            setHero();
            setSkillData();
            setProperty();
            setJiangli();
        }

        /// <summary>
        /// Handler for both Buttonhuo and Buttonts1: plays the button sound, closes this view, then
        /// passes choice 0 to the battle controller's playerDeadSelect.
        /// </summary>
        void fuhuoclick()
        {
            //复活
            FSound.playSound("sound", "soundbtn1");
            close();
            BattleManager.instance.ctrlbattle.playerDeadSelect(0);
        }

        /// <summary>
        /// Handler for Buttonts2 inside CloseVerify: closes this view and opens Ctrl_Win instead of
        /// returning to the battle.
        /// </summary>
        void exitclick()
        {
            //退出
            FSound.playSound("sound", "soundbtn1");
            close();
            FView.open("Ctrl_Win");
        }

        /// <summary>
        /// Only shows the confirmation group; the view stays open until Buttonts1 or Buttonts2 is
        /// pressed.
        /// </summary>
        void verifyclick()
        {
            //退出

            CloseVerify.SetActive(true);
        }

        /// <summary>
        /// Callback given to the equipment bag in Start. openTip runs first, so the tip is active
        /// and the layout shifted before its content is filled.
        /// </summary>
        void equipClick(SData_Equip equip)
        {
            openTip();
            tip1.setData(equip);
        }


        void createPropertyNode()
        {
            Ctrl_PropertyNode zpn1 = new Ctrl_PropertyNode();
            zpn1.Start(PropertyNodeTop1);
            pnlist.Add(zpn1);

            Ctrl_PropertyNode zpn2 = new Ctrl_PropertyNode();
            zpn2.Start(PropertyNodeTop2);
            pnlist.Add(zpn2);

            Ctrl_PropertyNode zpn3 = new Ctrl_PropertyNode();
            zpn3.Start(PropertyNodeTop3);
            pnlist.Add(zpn3);

            // Twenty more rows are loaded from the viewequip bag and parented under propertyGroup.
            for (int i = 0; i < 20; i++)
            {
                GameObject g = Res.getGameObject("viewequip", "PropertyNode");
                g.transform.SetParent(propertyGroup);
                // SetParent keeps the world transform by default, which changes the local scale
                // under a scaled parent. Resetting it to one gives each row its prefab size.
                g.transform.localScale = Vector3.one;
                zpn1 = new Ctrl_PropertyNode();
                zpn1.Start(g);
                pnlist.Add(zpn1);
            }

            // Ctrl_PropertyNode.plist must hold at least pnlist.Count (23) entries; row i gets the
            // key of entry i.
            for (int i = 0; i < pnlist.Count; i++)
            {
                pnlist[i].setType(Ctrl_PropertyNode.plist[i].key);
            }
        }

        /// <summary>
        /// Default layout with the tip hidden: herogroup at x -230, Image_info at -60 and
        /// Imagejiangli at 160.
        /// </summary>
        void closeTip()
        {
            herogroup.transform.localPosition = new Vector3(-230, 15, 0);
            Image_info.transform.localPosition = new Vector3(-60, 15, 0);
            Imagejiangli.transform.localPosition = new Vector3(160, 15, 0);

            View_EquipTip.SetActive(false);
        }

        /// <summary>
        /// Moves herogroup 45 and Image_info 55 to the left and Imagejiangli 60 to the right,
        /// making room for View_EquipTip.
        /// </summary>
        void openTip()
        {
            herogroup.transform.localPosition = new Vector3(-275, 15, 0);
            Image_info.transform.localPosition = new Vector3(-115, 15, 0);
            Imagejiangli.transform.localPosition = new Vector3(220, 15, 0);

            View_EquipTip.SetActive(true);
        }

        void setHero()
        {
            // Destroying the previous icon keeps repeated openings from stacking icons under hero.
            if (heroicon != null) GameObject.Destroy(heroicon);
            heroicon = Res.getGameObject("viewjob", BattleManager.instance.player.table.Icon);
            // When no icon object is returned, the slot stays empty but the name below is still
            // set.
            if (heroicon != null)
            {
                heroicon.transform.SetParent(hero);
                heroicon.transform.localPosition = Vector3.zero;
                heroicon.transform.localScale = Vector3.one;
            }
            Texttitle.text = BattleManager.instance.player.table.Name;
        }

        void setSkillData()
        {
            //显示玩家技能
            List<BattlePlayerSkill> slist = new List<BattlePlayerSkill>();
            BattlePlayerSkill bps;
            for (int i = 0; i < BattleManager.instance.player.skilllist.Count; i++)
            {
                bps = BattleManager.instance.player.skilllist[i];
                // Only skills with type 1 and showType 1 are listed, in skilllist order.
                if (bps.type == 1 && bps.showType == 1)
                {
                    slist.Add(bps);
                }
            }
            for (int i = 0; i < zskilllist.Count; i++)
            {
                // Example: five matching skills fill slots 0 to 4 and clear slots 5 and 6; any
                // matches beyond the seventh are not shown.
                if (i < slist.Count)
                {
                    zskilllist[i].setData(slist[i]);
                }
                else
                {
                    zskilllist[i].setData(null);
                }
            }
        }

        void setProperty()
        {
            // Both lists are indexed by pnlist position, so each needs at least 23 values. The
            // loop truncates each value with an int cast.
            List<float> nowp = BattleManager.instance.player.property.toList();
            List<float> defaultp = GData.getDefaultJobProperty();
            for (int i = 0; i < pnlist.Count; i++)
            {
                pnlist[i].setValue((int)nowp[i], (int) defaultp[i]);
            }
            // Row 0 is then overwritten to read current/max. For example, HP 45.6 and HPMax 100
            // give "46/100", because Convert.ToInt32 rounds a fractional value where the cast
            // above truncates.
            pnlist[0].Textvalue.text = Convert.ToInt32(BattleManager.instance.player.property.HP).ToString() + "/" +
                Convert.ToInt32(BattleManager.instance.player.property.HPMax).ToString();
        }

        void setJiangli()
        {
            // Shows the gold and the equipment list gathered in this battle, both read from
            // BattleManager.instance.info.
            Textgold.text = BattleManager.instance.info.demoAddGold.ToString();

            equipbag.battleGetEquip(BattleManager.instance.info.demoAddEquipList);
        }
    }
}
