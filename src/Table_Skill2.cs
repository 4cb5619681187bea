/*
 * Holds one row of a skill table. getData packs 37 ints and then 4 strings into a
 * SerializableTableNode in fixed order, and setData reads them back by the same indices. The two
 * methods must agree on the order, and stored data must follow it too. Ctrl_GoldBox reads NPNote
 * from these rows to decide whether a drawn skill reports tutorial progress.
 */
using UnityEngine.UI;
using UnityEngine;

namespace hotfix{
public class Table_Skill2:TableBase{
public string Name;
public int SkillType;
public string Describe;
public string LvUpDescribe;
public string Icon;
public int SkillPR;
public int AtkPR;
public int BoxGet;
public int Lv;
public int MaxLv;
public int CodeType;
public int HP;
public int Regeneration;
public int DEF;
public int Speed;
public int ADScale;
public int ADSpeed;
public int APScale;
public int APSpeed;
public int Hit;
public int AddBlock;
public int Crit;
public int Repel;
public int Impale;
public int Spirit;
public int CritValue;
public int AddExp;
public int AddGold;
public int Lucky;
public int B_Speed;
public int B_Count;
public int B_Time;
public int B_Scale;
public int C_Scale;
public int Arms_Count;
public int Arms_xixue;
public int Arms_CritValue;
/// <summary>
/// Ctrl_GoldBox treats a value above 0 as a reason to report a skillupgrade event.
/// </summary>
public int NPNote;
public int PowerType;
public int BackColor;
//序列化，把本对象数据转成SerializableTableNode格式数据
public override SerializableTableNode getData(){
	// ID goes first at int index 0 and BackColor last at index 36; the strings go to their own
	// list as Name, Describe, LvUpDescribe, Icon (indices 0–3).
	SerializableTableNode stn = new SerializableTableNode();
	stn.intList.Add(ID);
	stn.intList.Add(SkillType);
	stn.intList.Add(SkillPR);
	stn.intList.Add(AtkPR);
	stn.intList.Add(BoxGet);
	stn.intList.Add(Lv);
	stn.intList.Add(MaxLv);
	stn.intList.Add(CodeType);
	stn.intList.Add(HP);
	stn.intList.Add(Regeneration);
	stn.intList.Add(DEF);
	stn.intList.Add(Speed);
	stn.intList.Add(ADScale);
	stn.intList.Add(ADSpeed);
	stn.intList.Add(APScale);
	stn.intList.Add(APSpeed);
	stn.intList.Add(Hit);
	stn.intList.Add(AddBlock);
	stn.intList.Add(Crit);
	stn.intList.Add(Repel);
	stn.intList.Add(Impale);
	stn.intList.Add(Spirit);
	stn.intList.Add(CritValue);
	stn.intList.Add(AddExp);
	stn.intList.Add(AddGold);
	stn.intList.Add(Lucky);
	stn.intList.Add(B_Speed);
	stn.intList.Add(B_Count);
	stn.intList.Add(B_Time);
	stn.intList.Add(B_Scale);
	stn.intList.Add(C_Scale);
	stn.intList.Add(Arms_Count);
	stn.intList.Add(Arms_xixue);
	stn.intList.Add(Arms_CritValue);
	stn.intList.Add(NPNote);
	stn.intList.Add(PowerType);
	stn.intList.Add(BackColor);
	stn.stringList.Add(Name);
	stn.stringList.Add(Describe);
	stn.stringList.Add(LvUpDescribe);
	stn.stringList.Add(Icon);
	return stn;
}
//反序列化，把SerializableTableNode格式数据填充至本对象内
public override void setData(SerializableTableNode sdata){
	// Indices must mirror getData exactly. A new field must be appended at the same position in
	// both methods. A node whose lists are shorter than 37 ints or 4 strings makes the List
	// indexer throw ArgumentOutOfRangeException.
	ID = sdata.intList[0];
	SkillType = sdata.intList[1];
	SkillPR = sdata.intList[2];
	AtkPR = sdata.intList[3];
	BoxGet = sdata.intList[4];
	Lv = sdata.intList[5];
	MaxLv = sdata.intList[6];
	CodeType = sdata.intList[7];
	HP = sdata.intList[8];
	Regeneration = sdata.intList[9];
	DEF = sdata.intList[10];
	Speed = sdata.intList[11];
	ADScale = sdata.intList[12];
	ADSpeed = sdata.intList[13];
	APScale = sdata.intList[14];
	APSpeed = sdata.intList[15];
	Hit = sdata.intList[16];
	AddBlock = sdata.intList[17];
	Crit = sdata.intList[18];
	Repel = sdata.intList[19];
	Impale = sdata.intList[20];
	Spirit = sdata.intList[21];
	CritValue = sdata.intList[22];
	AddExp = sdata.intList[23];
	AddGold = sdata.intList[24];
	Lucky = sdata.intList[25];
	B_Speed = sdata.intList[26];
	B_Count = sdata.intList[27];
	B_Time = sdata.intList[28];
	B_Scale = sdata.intList[29];
	C_Scale = sdata.intList[30];
	Arms_Count = sdata.intList[31];
	Arms_xixue = sdata.intList[32];
	Arms_CritValue = sdata.intList[33];
	NPNote = sdata.intList[34];
	PowerType = sdata.intList[35];
	BackColor = sdata.intList[36];
	Name = sdata.stringList[0];
	Describe = sdata.stringList[1];
	LvUpDescribe = sdata.stringList[2];
	Icon = sdata.stringList[3];
}
}
}
