/*
 * Shows a single-equipment popup during battle. getEquip pauses the battle, fills the tip and
 * shows the panel, while ButtonGetEquip hides the panel and resumes. The panel starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
    public class Ctrl_PlayerGetEquip
    {
        public GameObject go;
        public Button ButtonGetEquip { get; set; }
        public GameObject View_EquipTip { get; set; }

        Ctrl_EquipTip tip1;

        public Ctrl_PlayerGetEquip(GameObject go)
        {
            this.go = go;
            // FC.UIFormat must run before the following lines, which read ButtonGetEquip and
            // View_EquipTip.
            FC.UIFormat(this, go);
            this.go.SetActive(false);
            ButtonGetEquip.onClick.AddListener(btnClick);

            tip1 = new Ctrl_EquipTip();
            tip1.Start(View_EquipTip);
            tip1.setType(4);
        }

        public void Update(float deltaTime)
        {

        }

        void btnClick()
        {
            go.SetActive(false);
            BattleManager.instance.pauseGame(false);
        }

        public void getEquip(SData_Equip equip)
        {
            // Pairs with btnClick. Two getEquip calls before a click show only the latest
            // equipment, and a single click resumes the battle.
            BattleManager.instance.pauseGame(true);

            tip1.setData(equip);
            go.SetActive(true);

        }
    }
}
