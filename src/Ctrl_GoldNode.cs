/*
 * Shows one SkillPR as a small icon cell. setData hides the node for null input; otherwise it
 * dispatches on data.type to zskill, bskill or jitui. Each of those looks up its own table row by
 * data.id and sets the level text, the icon and the background sprites.
 */
using UnityEngine;
using UnityEngine.UI;

namespace hotfix
{
public class Ctrl_GoldNode
{

	public GameObject go;
	public Text TextLv{get;set;}
	public Image ImageBack{get;set;}
	public Image ImageIcon{get;set;}

	public Ctrl_GoldNode(GameObject go)
	{
		this.go=go;
		FC.UIFormat (this, go);
	}

	/// <summary>
	/// Types other than 1, 2 or 3 leave the node active, still showing whatever text and sprites it
	/// had last.
	/// </summary>
	public void setData(SkillPR data)
	{
		if (data == null)
			go.SetActive (false);
		else 
		{
			go.SetActive (true);
			if (data.type == 1) {
				zskill (data);
			} else if (data.type == 2) {
				bskill (data);
			} else if (data.type == 3) {
				jitui (data);
			}
		}
	}

	private void zskill(SkillPR data)
	{
		Table_Skill1 table=TableData.getTableData ("2ea92115ce8aa874eb6374a5f62c5b48", data.id) as Table_Skill1;
		// A missing row leaves the previous contents in place rather than clearing them.
		if (table != null) {
			TextLv.text = table.Lv.ToString() + "级";
			ImageIcon.sprite = Res.getSprite ("viewcoms", table.Icon);
			// The background sprite name is built from BackColor, so a BackColor of 2 yields
			// "skillback2".
			ImageBack.sprite = Res.getSprite ("viewcoms", "skillback" + table.BackColor.ToString ());
		}
	}

	private void bskill(SkillPR data)
	{
		Table_Skill2 table=TableData.getTableData ("2b02a863ead7fbb7359296ef97815082", data.id) as Table_Skill2;
		if (table != null) {
			TextLv.text = table.Lv.ToString() + "级";
			ImageIcon.sprite = Res.getSprite ("viewcoms", table.Icon);
			ImageBack.sprite = Res.getSprite ("viewcoms", "skillback" + table.BackColor.ToString ());
		}
	}

	private void jitui(SkillPR data)
	{
		Table_Item table=TableData.getTableData ("7d74f3b92b19da5e606d737d339a9679", data.id) as Table_Item;
		if (table != null) {
			// The row is only checked for existence: the icon and background are fixed sprites and
			// the level text is blanked.
			TextLv.text = "";
			ImageIcon.sprite = Res.getSprite ("viewbattle", "jituiicon");
			ImageBack.sprite = Res.getSprite ("viewcoms", "skillback1");
		}
	}
}
}
