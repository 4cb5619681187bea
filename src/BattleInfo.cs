/*
 * Holds the running totals and choices of one battle: time, kills, boxes, gold and equipment
 * gained, estimated rewards, win state and skill lists. It is plain state that other code fills
 * in; BattleHttp.killBoss, for example, appends dropped equipment to addEquipList and adds server
 * gold to addGold.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	public class BattleInfo
    {
        //随机关卡决定随机怪物
        public Table_Monster killMonster;
		//BOSS对象
		public BC_Monster boss;
		public int boxa = 0;
        //箱子个数
        public int boxcount = 0;
        //跑了多长时间
        public float gametime = 0;
        //杀了多少怪物
        public int killCount = 0;
        //杀了多少BOSS
        public int killBoss = 0;
        //本次战斗共计获得的金币
        public int addGold = 0;
        //掉落装备的列表
        public List<SData_Equip> addEquipList = new List<SData_Equip>();
        //预估的金币
        public int demoAddGold = 0;
        //预估的装备
        public List<SData_Equip> demoAddEquipList = new List<SData_Equip>();
        //是否胜利
        public bool win = false;
        //角色已经随机得到的技能数量
        public int randomSkillCount = 3;
        //超技能
        public List<Table_Evolution> superskill = new List<Table_Evolution>();
        //组件的技能列表
        public List<int> aidSkillLIst = new List<int>();
        //组件的技能列表
        public List<int> superSkillLIst = new List<int>();

        //专家设置 子弹速度
        public List<int> zdcodetypelist = new List<int>();
        //专家设置 怪物子弹速度
        public List<int> bdcodetypelist = new List<int>();
    }
}
