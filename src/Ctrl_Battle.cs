/*
 * Drives the battle screen's HUD: opening it builds a fresh BattleManager, and closing it destroys
 * that manager and restores normal time. Each frame, Update forwards ticks to the manager,
 * refreshes the HP, exp, timer and boss bars, and ages floating damage texts and boss speech
 * bubbles. The manager and other popups call back into the public methods here when the player
 * levels up, picks up a box, dies, wins or gains skills. Each of these pauses the battle and opens
 * another view, and the matching callbacks resume it. The `battle` field and the global
 * Time.timeScale/fixedDeltaTime are the state shared across these paths.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace hotfix{
public class Ctrl_Battle : ViewBase
{
	/// <summary>
	/// Active floating texts; Update drops an entry once its `canremove` flag turns true.
	/// </summary>
	private List<Ctrl_HPText> textlist = new List<Ctrl_HPText>();
	private List<Ctrl_BossSay> saylist = new List<Ctrl_BossSay>();
	private BattleManager battle;
	private FPS fps = new FPS();
	public Text Textbyssx { get; set; }
	public Text Texttest1 { get; set; }
	public Text Texttest2 { get; set; }
	public Text Texttest3 { get; set; }
	public Image hongkuang { get; set; }
	public GameObject barGroup { get; set; }
	public GameObject TextGroup { get; set; }
	public GameObject GroupYS { get; set; }
	public GameObject GroupZX { get; set; }
	public GameObject GroupYX { get; set; }
	public Text TextTime { get; set; }
	public Text Textys1 { get; set; }
	public Text TextExp { get; set; }
	public Image Imageexp { get; set; }
	public Button Buttonyszt { get; set; }
	public Button ButtonSet { get; set; }
	public Button Buttonzlp { get; set; }
	public Image Imagebar { get; set; }
	public GameObject BossGroup { get; set; }
	public Image ImageBossBar { get; set; }
	public Text TextBossName { get; set; }
	public GameObject View_skillnodeZ1 { get; set; }
	public GameObject View_skillnodeZ2 { get; set; }
	public GameObject View_skillnodeZ3 { get; set; }
	public GameObject View_skillnodeZ4 { get; set; }
	public GameObject View_skillnodeZ5 { get; set; }
	public GameObject View_skillnodeZ6 { get; set; }
	public GameObject View_skillnodeZ7 { get; set; }
	public GameObject View_skillnodeB1 { get; set; }
	public GameObject View_skillnodeB2 { get; set; }
	public GameObject View_skillnodeB3 { get; set; }
	public GameObject View_skillnodeB4 { get; set; }
	public GameObject View_skillnodeB5 { get; set; }
	public GameObject View_skillnodeB6 { get; set; }
	public GameObject View_skillnodeB7 { get; set; }
	public GameObject PlayerGetGold { get; set; }
	public GameObject PlayerGetEquip { get; set; }
	private List<Ctrl_SkillNode> zskilllist = new List<Ctrl_SkillNode>();
	private List<Ctrl_SkillNode> bskilllist = new List<Ctrl_SkillNode>();
	private Ctrl_PlayerGetGold getgold;
	private Ctrl_PlayerGetEquip getequip;
	/// <summary>
	/// Seconds of slow motion left after BossDead; setTimeScale counts it down by each Update's
	/// deltaTime.
	/// </summary>
	private float mdztime = 0;
	/// <summary>
	/// Overwritten in onOpen from the level's MapTime; setTime shows `alltime - gametime` as the
	/// countdown.
	/// </summary>
	private int alltime = 1800;
	public override void init()
	{
		layer = 3;
		name = "Ctrl_Battle";
		bag = "viewbattle";
		prefab = "View_Battle";
	}
	protected override void Start()
	{
		// Both pause buttons share one handler, so they behave the same.
		Buttonyszt.onClick.AddListener(ztclick);
		Buttonzlp.onClick.AddListener(ztclick);
		ButtonSet.onClick.AddListener(setclick);
		// Slot order here is the index order setSkillData fills, so Z1 shows the first qualifying
		// skill.
		zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ1));
		zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ2));
		zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ3));
		zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ4));
		zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ5));
		zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ6));
		zskilllist.Add(new Ctrl_SkillNode(View_skillnodeZ7));
		bskilllist.Add(new Ctrl_SkillNode(View_skillnodeB1));
		bskilllist.Add(new Ctrl_SkillNode(View_skillnodeB2));
		bskilllist.Add(new Ctrl_SkillNode(View_skillnodeB3));
		bskilllist.Add(new Ctrl_SkillNode(View_skillnodeB4));
		bskilllist.Add(new Ctrl_SkillNode(View_skillnodeB5));
		bskilllist.Add(new Ctrl_SkillNode(View_skillnodeB6));
		bskilllist.Add(new Ctrl_SkillNode(View_skillnodeB7));
		getgold=new Ctrl_PlayerGetGold(PlayerGetGold);
		getequip=new Ctrl_PlayerGetEquip(PlayerGetEquip);
	}
	protected override void onOpen()
	{
		// Time is reset to normal in case a previous battle closed during BossDead's slow motion.
		FView.open("Ctrl_Yaogan");
		mdztime=0;
		Time.timeScale=1;
		Time.fixedDeltaTime=0.02f;
		hongkuang.gameObject.SetActive(false);
		// A battle left from an earlier open is destroyed before the new one is created, so two
		// managers never run at once.
		if(battle!=null){
			battle.destroy();
		}
		battle=new BattleManager();
		battle.init(this);
		// Needs `battle` to be set, because setSkillData returns early while it is null.
		setSkillData();
		fps.Start();
		BossGroup.SetActive(false);
		TextTime.gameObject.SetActive(true);
		// The debug counters are visible only when GameCommon.channel is 0.
		Texttest2.gameObject.SetActive(GameCommon.channel==0);
		Texttest3.gameObject.SetActive(GameCommon.channel==0);
		GData.battleType=1;
		// The level table is initialised before MapTime and BGM are read from it on the next
		// lines.
		GData.useLevel.initTable();
		alltime=GData.useLevel.table.MapTime;
		FSound.playMusic("sound",GData.useLevel.table.BGM);
		Textbyssx.text="";
	}
	protected override void onClose()
	{
		if(battle!=null){
			battle.destroy();
			battle=null;
		}
		GData.battleType=0;
		FView.close("Ctrl_Yaogan");
		FSound.stopMusic();
		Time.timeScale=1;
		Time.fixedDeltaTime=0.02f;
	}
	protected override void FixedUpdate(float deltaTime)
	{
		if(battle!=null){
			battle.FixedUpdate(deltaTime);
		}
	}
	/// <summary>
	/// HUD and battle steps run only while a battle exists; the floating texts are still aged after
	/// the battle is gone.
	/// </summary>
	protected override void Update(float deltaTime)
	{
		if(battle!=null)
		{
			battle.Update(deltaTime);
			setui();
			setTime();
			setTimeScale(deltaTime);
			getgold.Update(deltaTime);
			getequip.Update(deltaTime);
		}
		// Iterates backward so RemoveAt(i) does not shift an entry that has not been visited yet.
		for(int i=textlist.Count-1;i>=0;i--)
		{
			textlist[i].Update(deltaTime);
			if(textlist[i].canremove)
				textlist.RemoveAt(i);
		}
		for(int i=saylist.Count-1;i>=0;i--)
		{
			saylist[i].Update(deltaTime);
			if(saylist[i].canremove)
				saylist.RemoveAt(i);
		}
		fps.Update();
		Texttest1.text="FPS:"+fps.fpstext;
		Texttest2.text="M:"+battle.monsters.Count.ToString();
		Texttest3.text="Item:"+BattleItemManager.count.ToString();
	}
	public void setui()
	{
		// The red warning frame shows below 30% health; for example, with HPMax 200 it is active
		// while HP is under 60.
		Imagebar.fillAmount=(float)battle.player.property.HP / (float)battle.player.property.HPMax;
		hongkuang.gameObject.SetActive(battle.player.property.HP<battle.player.property.HPMax*0.3f);
		Textys1.text=battle.info.demoAddGold.ToString();
		TextExp.text="等级:"+battle.player.property.Lv.ToString();
		//计算你的等级到下一级所需要的经验值的percent
		if (battle.player.property.ExpMax > 0)
        {
            // The ExpMax > 0 guard prevents a division by zero; with no next level the bar is
            // drawn full.
            Imageexp.fillAmount = battle.player.property.Exp / battle.player.property.ExpMax;
        }
        else
        {
            Imageexp.fillAmount = 1f;
        }


	}
	/// <summary>
	/// While a boss exists, the boss bar replaces the countdown. Otherwise, for example, alltime
	/// 1800 and gametime 125.7 give 1800 - 125 = 1675 seconds, which is passed to
	/// Logic_Time.getTimeFM.
	/// </summary>
	private void setTime()
	{
		if(battle.info.boss!=null){
			BossGroup.SetActive(true);
			TextTime.gameObject.SetActive(false);
			ImageBossBar.fillAmount=(float)battle.info.boss.property.HP / (float)battle.info.boss.property.HPMax;
			TextBossName.text=battle.info.boss.table.Name;
		}else
		{
			BossGroup.SetActive(false);
			TextTime.gameObject.SetActive(true);
			int endtimee=alltime-(int)battle.info.gametime;
			TextTime.text=Logic_Time.getTimeFM(endtimee);
		}
	}
	private void setTimeScale(float deltaTime)
	{
		// Normal speed is restored only on the frame where the countdown crosses zero; while
		// mdztime is 0, nothing is touched.
		if(mdztime>0)
		{
			mdztime-=deltaTime;
			if(mdztime<=0)
			{
				Time.timeScale=1;
				Time.fixedDeltaTime=0.02f;
			}
		}
	}
	void ztclick()
	{
		FSound.playSound("sound","soundbtn1");
		// The battle is paused before the popup opens, so the fight stops behind it.
		if(battle!=null){
			battle.pauseGame(true);
			FView.open("Ctrl_Pause");
		}
	}
	void setclick()
	{
		FSound.playSound("sound","soundbtn1");
		if(battle!=null){
			battle.pauseGame(true);
			FView.open("Ctrl_GameSetting");
		}
	}
	/// <summary>
	/// Type-1 skills with showType 1 go to the Z slots and type-2 skills go to the B slots, in
	/// skilllist order. Slots beyond the match count are cleared with null. For example, 3 matching
	/// type-1 skills fill Z1–Z3 and blank Z4–Z7, and any matches beyond seven are not shown.
	/// </summary>
	public void setSkillData()
	{
		if(battle==null)return;
		List<BattlePlayerSkill> zlist=new List<BattlePlayerSkill>();
		List<BattlePlayerSkill> blist=new List<BattlePlayerSkill>();
		BattlePlayerSkill t;
		for(int i=0;i<battle.player.skilllist.Count;i++)
		{
			t=battle.player.skilllist[i];
			if(t.type==1 && t.showType==1)
				zlist.Add(t);
			else if(t.type==2)
				blist.Add(t);
		}
		for(int i=0;i<zskilllist.Count;i++)
		{
			if(i<zlist.Count){
				zskilllist[i].setData(zlist[i]);
			}else{
				zskilllist[i].setData(null);
			}
		}
		for(int i=0;i<bskilllist.Count;i++)
		{
			if(i<blist.Count){
				bskilllist[i].setData(blist[i]);
			}else{
				bskilllist[i].setData(null);
			}
		}
	}
	/// <summary>
	/// Picks a text style by outcome: a miss gives style 4 with no number; a parry gives two texts,
	/// style 3 shifted 15 left and style 1 with the number shifted 15 right; a crit gives style 2;
	/// a normal hit gives style 1. The hp is truncated, so 12.8 shows as "12".
	/// </summary>
	public void addHPText(float x,float y,HitData value,int element)
	{
		if(value.hit)
		{
			if(value.parry){
				textlist.Add(Ctrl_HPText.create(TextGroup.transform, x-15, y, 3, "",element));
				textlist.Add(Ctrl_HPText.create(TextGroup.transform, x+15, y, 1, ((int)value.hp).ToString(),element));
			}
			else{
				if(value.crit){
					textlist.Add(Ctrl_HPText.create(TextGroup.transform, x, y, 2, ((int)value.hp).ToString(),element));
				}
				else{
					textlist.Add(Ctrl_HPText.create(TextGroup.transform, x, y, 1, ((int)value.hp).ToString(),element));
				}
			}
		}
		else{
			textlist.Add(Ctrl_HPText.create(TextGroup.transform, x, y, 4, "",element));
		}
	}
	public void addPlayerHPText(float x,float y,float hp)
	{
		// Player damage always uses style 5 and element 0.
		textlist.Add(Ctrl_HPText.create(TextGroup.transform, x, y, 5, ((int)hp).ToString(),0));
	}
	public void addAtkLvupText(float x,float y)
	{
		FSound.playSound("sound","soundgongjiup");
		textlist.Add(Ctrl_HPText.create(TextGroup.transform, x, y, 6, "",0));
	}
	/// <summary>
	/// The bubble is returned so the caller can keep a reference to it, while saylist keeps
	/// updating it until it expires.
	/// </summary>
	public Ctrl_BossSay addBossSay(float x, float y,string say)
	{
		Ctrl_BossSay t=Ctrl_BossSay.create(TextGroup.transform, x, y, say);
		saylist.Add(t);
		return t;
	}
	//开局奖励UI
	public void gameStartAward()
	{
		// The opening reward popup appears only when mapInCount is above 1.
		if(battle!=null && GData.user.mapInCount>1)
		{
			battle.pauseGame(true);
			FView.open("Ctrl_Kaiju");
			
		}

			
	}
	public void playerLvUp()
	{
		if(battle!=null)
		{
			battle.pauseGame(true);
			FView.open("Ctrl_Lvup");
		}
	}
	public void playerDead()
	{
		if(battle!=null)
		{
			battle.pauseGame(true);
			// The loss view opens when the player has died at most once or channel is 0; otherwise
			// the win view opens.
			if(battle.player.deadCount<=1 || GameCommon.channel==0)
				FView.open("Ctrl_Lose");
			else
				FView.open("Ctrl_Win");
		}
	}
	public void playerWin()
	{
		// Box, level-up and pause popups are closed first so the win view is not stacked under
		// them.
		if(battle!=null)
		{
			battle.pauseGame(true);
			FView.close("Ctrl_Pause");
			FView.close("Ctrl_GoldBox");
			FView.close("Ctrl_MagicBox");
			FView.close("Ctrl_Lvup");
			FView.open("Ctrl_Win");
		}
	}
	public void playerDeadSelect(int type)
	{
		// 0 resumes the battle; 1 resumes and calls rebirth(1f); 2 closes this view (onClose
		// destroys the battle) and goes to the home view; any other value does nothing.
		if(type==0){
			battle.pauseGame(false);
		}else if(type==1){
			battle.pauseGame(false);
			battle.player.rebirth(1f);
		}else if(type==2){
			close();
			FView.open("Ctrl_Black");
			FView.open("Ctrl_Home");
		}
	}

	public void playerGetBox(int type)
	{
		if(battle!=null)
		{
			battle.pauseGame(true);
			// Type 1 opens the gold box and type 2 the magic box; any other value pauses without
			// opening a view.
			if(type==1)
				FView.open("Ctrl_GoldBox");
			else if(type==2)
				FView.open("Ctrl_MagicBox");
		}
	}
	public void playerGetGold(int gold)
	{
		// Delegates to the helper controllers that Start created from the PlayerGetGold and
		// PlayerGetEquip objects.
		getgold.getGold(gold);
	}
	public void playerGetEquip(SData_Equip equip)
	{
		getequip.getEquip(equip);
	}
	public void BossDead()
	{
		// One second of 0.3x speed. fixedDeltaTime is scaled to match (0.02 × 0.3 = 0.006), and
		// setTimeScale later restores both values.
		mdztime=1;
		Time.timeScale=0.3f;
		Time.fixedDeltaTime=0.02f*Time.timeScale;
	}
	//玩家游戏中增加一个技能后触发的函数
	public void playerAddSkillEnd()
	{
		// After the skill slots are refreshed, any super skill the player now qualifies for moves
		// from battle.info into the GData.superskill queue (backward loop, so RemoveAt is sound).
		// A non-empty queue opens the super-skill view and the battle stays paused. Otherwise the
		// open reward popups are counted, and the battle resumes only if at most one is open. For
		// example, Ctrl_GoldBox calls this before its own close(), so it counts itself as that one
		// popup.
		setSkillData();
		for(int i=battle.info.superskill.Count-1;i>=0;i--)
		{
			if(Logic_Hero.canSuperSkillLvUp(battle.player,battle.info.superskill[i]))
			{
				GData.superskill.Add(battle.info.superskill[i]);
				battle.info.superskill.RemoveAt(i);
			}
		}
		
		if(GData.superskill.Count>0)
			FView.open("Ctrl_SuperSkill");
		else
		{
			int count=0;
			if(FView.getView("Ctrl_Lvup")!=null && FView.getView("Ctrl_Lvup").isOpen)
				count++;
			if(FView.getView("Ctrl_GoldBox")!=null && FView.getView("Ctrl_GoldBox").isOpen)
				count++;
			if(FView.getView("Ctrl_MagicBox")!=null && FView.getView("Ctrl_MagicBox").isOpen)
				count++;
			if(FView.getView("Ctrl_SuperSkill")!=null && FView.getView("Ctrl_SuperSkill").isOpen)
				count++;
			if(count<=1)
				battle.pauseGame(false);
		}
		
	}
	//玩家进化完超级技能后触发的函
	public void evolutionSuperSkillEnd()
	{
		// The skill slots are refreshed before play resumes and before the evolved skill's effect
		// is applied.
		setSkillData();
		battle.pauseGame(false);
		battle.player.getSuperSkillEffect();
	}
}
}
