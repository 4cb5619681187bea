/*
 * Runs the gold box popup. onOpen resets the cards and decides whether the super-open button
 * shows. An open button draws skills via Formula.extractSkillGoldBox, fills up to five cards and
 * animates them out of the box on a staggered delay. The confirm button hands the skills to the
 * player, reports tutorial progress, and calls Ctrl_Battle.playerAddSkillEnd before closing.
 * boxmoveeffect moves each card toward its slot, and the draw counters live on
 * BattleManager.instance.info.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace hotfix{
public class Ctrl_GoldBox :ViewBase
{
	private Animator animator;
	private List<Ctrl_GoldNode> list = new List<Ctrl_GoldNode>();
	private List<SkillPR> skilllist = new List<SkillPR>();
	private float playtime=0;
	/// <summary>
	/// Negative start time for the card move, so the first card waits 1.7 s before moving, about
	/// when Update adds the success effect.
	/// </summary>
	private float showskilltime=-1.7f;
	private List<boxmoveeffect> effectlist=new List<boxmoveeffect>();
    public GameObject ImageBoxEffect { get; set; }
    public GameObject View_goldnode1 { get; set; }
    public GameObject View_goldnode2 { get; set; }
    public GameObject View_goldnode3 { get; set; }
    public GameObject View_goldnode4 { get; set; }
    public GameObject View_goldnode5 { get; set; }
    public GameObject EffectGroup { get; set; }
    public GameObject buttonGroup { get; set; }
    public Button Buttonopen { get; set; }
    public Button Buttoncjopen { get; set; }
    public Button Buttonyes { get; set; }
    private bool opensuperani=false;
	private float supertime=0;
	private GameObject supergo;
	public override void init()
	{
		layer = 6;
		name = "Ctrl_GoldBox";
		bag = "viewbattle";
		prefab = "View_GoldBox";
	}
	protected override void Start()
	{
		Buttonopen.onClick.AddListener(openclick);
		Buttoncjopen.onClick.AddListener(cjopenclick);
		Buttonyes.onClick.AddListener(huanclick);
		list.Add(new Ctrl_GoldNode(View_goldnode1));
		list.Add(new Ctrl_GoldNode(View_goldnode2));
		list.Add(new Ctrl_GoldNode(View_goldnode3));
		list.Add(new Ctrl_GoldNode(View_goldnode4));
		list.Add(new Ctrl_GoldNode(View_goldnode5));
		animator=ImageBoxEffect.GetComponent<Animator>();
		effectlist.Add(new boxmoveeffect(View_goldnode1));
		effectlist.Add(new boxmoveeffect(View_goldnode2));
		effectlist.Add(new boxmoveeffect(View_goldnode3));
		effectlist.Add(new boxmoveeffect(View_goldnode4));
		effectlist.Add(new boxmoveeffect(View_goldnode5));
	}
	protected override void onOpen()
	{
		showcjopen();
		anistart();
		FSound.playSound("sound", "putongbaoxiang");
	}	
	protected override void Update(float deltaTime)
	{
		// anistart pins playtime at -99999, so no timed step fires until an open button sets it to
		// 0. After that, the success effect is added once past 1.7 s, and the end animation plays
		// past 2.5 s and re-pins the timer.
		playtime+=deltaTime;

		if(!opensuperani && playtime>1.7f){//特效时间到了
			addSuperEffect();
			
		}
		if(playtime>2.5f){
			playtime=-99999;
			animator.Play("boxEffectEndani");
		}
		for(int i=0;i<effectlist.Count;i++)
		{
			effectlist[i].Update(deltaTime);
		}
		if(supergo!=null)
		{
			supertime+=deltaTime;
			// The success effect object is destroyed 1.4 s after it appears.
			if(supertime>1.4f){
				GameObject.Destroy(supergo);
				supergo=null;
			}
		}
	}
	private void showcjopen()
	{
		//超级开箱规则 只有奇数次开箱才开超级开箱
		bool b=false;
		// Super open is offered only on odd box counts and only if at least 5 skills have showType
		// above 0. boxcount rises on each draw, so with a count of 1 the button can show, and the
		// next box (count 2) hides it.
		if(BattleManager.instance.info.boxcount%2==1)
		{
			int ztc=0;
			for(int i=0;i<BattleManager.instance.player.skilllist.Count;i++)
			{
				if(BattleManager.instance.player.skilllist[i].showType>0)
					ztc++;
			}
			if(ztc>=5)
				b=true;
		}
		Buttoncjopen.gameObject.SetActive(b);
	}
	/// <summary>
	/// A super open forces boxa to 100 before drawing. Afterwards, a 5-skill result resets boxa to
	/// 0, a 1-skill result adds 100, and 3 results leave it unchanged, so consecutive single draws
	/// go 0 → 100 → 200.
	/// </summary>
	private void getSkillPRList(bool maxcount)
	{
		if(maxcount)
			BattleManager.instance.info.boxa=100;
		skilllist = Formula.extractSkillGoldBox(BattleManager.instance.player, BattleManager.instance.info.boxa,maxcount);
		if(skilllist.Count==5)
		{
			BattleManager.instance.info.boxa=0;
		}
		else if(skilllist.Count==1)
		{
			BattleManager.instance.info.boxa += 100;
		}
		BattleManager.instance.info.boxcount++;
	}
	private void setSkillPRList()
	{
		for(int i=0;i<list.Count;i++)
		{
			if(i<skilllist.Count)
			{
				list[i].setData(skilllist[i]);
			}else
			{
				list[i].setData(null);
			}
		}
	}
	private void setPos()
	{
		// Layouts exist only for 1, 3 or 5 skills. Every card starts at (0,-24), and each later
		// card gets a more negative start time, so it leaves the box a little after the previous
		// one.
		if(skilllist.Count==1)
		{
			effectlist[0].format(new Vector3(0,-24, 0), new Vector3(0, 12, 0),showskilltime);
		}
		else if(skilllist.Count==3)
		{
			effectlist[0].format(new Vector3(0,-24, 0), new Vector3(-45, 4, 0),showskilltime);
			effectlist[1].format(new Vector3(0,-24, 0), new Vector3(0, 35, 0),showskilltime-0.15f);
			effectlist[2].format(new Vector3(0,-24, 0), new Vector3(45, 4, 0),showskilltime-0.3f);
		}
		else if(skilllist.Count==5)
		{
			effectlist[0].format(new Vector3(0,-24, 0), new Vector3(-70, -10, 0),showskilltime);
			effectlist[1].format(new Vector3(0,-24, 0), new Vector3(-40, 25, 0),showskilltime-0.1f);
			effectlist[2].format(new Vector3(0,-24, 0), new Vector3(0, 50, 0),showskilltime-0.2f);
			effectlist[3].format(new Vector3(0,-24, 0), new Vector3(40, 25, 0),showskilltime-0.3f);
			effectlist[4].format(new Vector3(0,-24, 0), new Vector3(70, -10, 0),showskilltime-0.4f);
		}
	}
	private void anistart()
	{
		
		playtime=-99999;
		opensuperani=false;
		supertime=0;
		// The cards are cleared and the confirm button hidden until a box is opened.
		animator.Play("boxEffectStartani");
		buttonGroup.SetActive(true);
		// As the start animation did: no cards and no Buttonyes until a box is opened.
		skilllist.Clear();
		setSkillPRList();
		Buttonyes.gameObject.SetActive(false);
		if(supergo!=null){
			GameObject.Destroy(supergo);
			supergo=null;
		}
	}
	private void addSuperEffect()
	{
		opensuperani=true;
		// The success effect is shown only when more than one skill was drawn.
		if(skilllist.Count>1)
		{
			supergo=Res.getGameObject("viewbattle","BoxChenggong");
			supergo.transform.SetParent(EffectGroup.transform);
			supergo.transform.localPosition=new Vector3(0,0,0);
			supergo.transform.localScale=new Vector3(1,1,1);
		}
	}
	void huanclick()
	{
		// Each skill's NPNote is read from the table matching its type; a positive value reports a
		// skillupgrade tutorial event.
		for(int i=0;i<skilllist.Count;i++)
		{
			int NPNote=0;
			if(skilllist[i].type==1)
			{
				Table_Skill1 t1=TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48",skilllist[i].id) as Table_Skill1;
				NPNote=t1.NPNote;
			}else
			if(skilllist[i].type==2)
			{
				Table_Skill2 t2=TableData.getTableData("2b02a863ead7fbb7359296ef97815082",skilllist[i].id) as Table_Skill2;
				NPNote=t2.NPNote;
			}
			if(NPNote > 0)
            //當開箱獲得技能的时候来计算教学进度
                Logic_NewPlayerReward.changeEvent(NewPlayerMissionRewardList.EventType.skillupgrade, new List<int>(){skilllist[i].id});
		}
		FSound.playSound("sound","soundbtn1");
		// Skills are added before playerAddSkillEnd so its setSkillData sees them, and close()
		// comes last so this popup still counts as open there.
		BattleManager.instance.player.AddSkillList(skilllist);
		BattleManager.instance.ctrlbattle.playerAddSkillEnd();
		close();
		
	}
	void openclick()
	{
		getSkillPRList(false);
		setSkillPRList();
		setPos();
		buttonGroup.SetActive(false);
		Buttonyes.gameObject.SetActive(true);
		playtime=0;
		animator.Play("boxEffectani");
	}
	void cjopenclick()
	{
		
		SDK.rewardVideo(203,(int r)=>{
		// Only a result of 0 performs the super draw; any other result leaves the box unopened
		// with its buttons still shown.
		if(r == 0){
			getSkillPRList(true);
			setSkillPRList();
			setPos();
			buttonGroup.SetActive(false);
			Buttonyes.gameObject.SetActive(true);
			playtime=0;
			animator.Play("boxEffectani");
		}});
	}
}
class boxmoveeffect
{
	public GameObject go;
	public Vector3 gopos;
	public float time=-2.5f;
	public float lerptime=0;
	public float speed=1;
	public bool isopen=false;
	public boxmoveeffect(GameObject go)
	{
		this.go=go;
	}
	/// <summary>
	/// The card jumps to `oldv`, then moves toward `v3`; a negative `t` delays the move by that
	/// many seconds.
	/// </summary>
	public void format(Vector3 oldv,Vector3 v3,float t){
		go.transform.localPosition=oldv;
		gopos=v3;
		time=t;
		lerptime=0;
		isopen=true;
	}
	public void Update(float deltaTime)
	{
		if(!isopen)return;
		// While the time is below 0, lerptime stays 0 and the card stays put.
		time+=deltaTime*speed;
		if(time<0)
		{
			lerptime=0;
		}else
		if(time>1)
		{
			lerptime=1;
			isopen=false;
		}else{
			lerptime=time;
		}
		// Lerps from the current position, so each frame covers a growing share of the remaining
		// distance. At a lerptime of 1 the card snaps to its target and the effect stops.
		go.transform.localPosition=Vector3.Lerp(go.transform.localPosition, gopos, lerptime);
	}
}
}
