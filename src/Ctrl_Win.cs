/*
 * Runs the post-battle result screen. onOpen places the hero icon and the boss markers along a
 * 300-wide progress bar, and fills the time, kill and level texts, up to seven skill rows and the
 * rewards. It then starts an Update-driven state machine: a 0.5 s wait, then the hero slides along
 * the bar for one second to a point set by battle time. A tombstone animation follows if the
 * hero's HP is 0 or below. Boss markers are then revealed every 0.2 s as killed or not, and
 * finally the exit button appears. Exit sends the level result, signed with a nonce, plus skill
 * statistics to the server, and on success opens the hero level-up view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using IEnumerator = System.Collections.IEnumerator;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

namespace hotfix
{
    public class Ctrl_Win : ViewBase
    {
        private List<float> bosspos = new List<float> { 0, 0.18f, 0.343f, 0.505f, 0.668f, 0.831f, 1 };
        private List<float> headpos = new List<float> { -150, -100, -51, -3, 45, 92, 142 };
        /// <summary>
        /// Wraps the same six boss objects as bossnodelist. This list drives the killed or
        /// not-killed images, while bossnodelist drives position and visibility.
        /// </summary>
        List<Ctrl_WinBossNode> bosslist = new List<Ctrl_WinBossNode>();
        /// <summary>
        /// Seven fixed skill rows from the prefab; setSkillData fills at most this many.
        /// </summary>
        List<Ctrl_WinSkillNode> zskilllist = new List<Ctrl_WinSkillNode>();

        /// <summary>
        /// Kept so the previous icon can be destroyed when the view reopens.
        /// </summary>
        GameObject heroicon;
        Ctrl_EquipBag equipbag;

        //state 0 结算 1
        int state = 0;
        float anitime = 0;//动画时间
        float movetiaomax = 0;//移动最大数量
        float movetiao = 0;//移动进度条
        float movespeed = 0;//移动速度
        /// <summary>
        /// Only x changes, as the bar's current length; y stays 20.
        /// </summary>
        Vector2 tiaosize = new Vector2(300, 20);//移动借钙条尺寸
        int bossindex = 0;//这次boss增加次数
        int showbosscount = 0;//这次出现了几次boss
        Animator animator;
        /// <summary>
        /// Replaced by the map table's MapTime in setBossCountAndPos, which runs before aniinit
        /// reads it.
        /// </summary>
        float maxtime = 1800;//最大时间
        int bosscount = 6;//boss总数
        /// <summary>
        /// The bar length of 300 is split by the boss count. For example, 6 bosses give 50 per
        /// segment.
        /// </summary>
        float bossgap = 50;//boss间距
        List<GameObject> Imagedikalist = new List<GameObject>();
        List<GameObject> Imagekalist = new List<GameObject>();
        List<GameObject> bossnodelist = new List<GameObject>();

        public Transform hero { get; set; }
        public Transform herodead { get; set; }
        public Transform Imagemubedi { get; set; }
        public RectTransform Imagetiao { get; set; }
        public GameObject Imagedika1 { get; set; }
        public GameObject Imagedika2 { get; set; }
        public GameObject Imagedika3 { get; set; }
        public GameObject Imagedika4 { get; set; }
        public GameObject Imagedika5 { get; set; }
        public GameObject Imageka1 { get; set; }
        public GameObject Imageka2 { get; set; }
        public GameObject Imageka3 { get; set; }
        public GameObject Imageka4 { get; set; }
        public GameObject Imageka5 { get; set; }
        public Text Textv1 { get; set; }
        public Text Textv2 { get; set; }
        public Text Textv3 { get; set; }
        public GameObject bossnode1 { get; set; }
        public GameObject bossnode2 { get; set; }
        public GameObject bossnode3 { get; set; }
        public GameObject bossnode4 { get; set; }
        public GameObject bossnode5 { get; set; }
        public GameObject bossnode6 { get; set; }
        public GameObject Image_shengli { get; set; }
        public GameObject View_winskill1 { get; set; }
        public GameObject View_winskill2 { get; set; }
        public GameObject View_winskill3 { get; set; }
        public GameObject View_winskill4 { get; set; }
        public GameObject View_winskill5 { get; set; }
        public GameObject View_winskill6 { get; set; }
        public GameObject View_winskill7 { get; set; }
        public Text Textgold { get; set; }
        public GameObject Imagejiangli { get; set; }
        public Button Buttonexit { get; set; }

        public override void init()
        {
            this.layer = 6;
            this.name = "Ctrl_Win";
            this.bag = "viewbattle";
            this.prefab = "View_Win";
        }

        protected override void Start()
        {
            Buttonexit.onClick.AddListener(fuhuoclick);

            zskilllist.Add(new Ctrl_WinSkillNode(View_winskill1));
            zskilllist.Add(new Ctrl_WinSkillNode(View_winskill2));
            zskilllist.Add(new Ctrl_WinSkillNode(View_winskill3));
            zskilllist.Add(new Ctrl_WinSkillNode(View_winskill4));
            zskilllist.Add(new Ctrl_WinSkillNode(View_winskill5));
            zskilllist.Add(new Ctrl_WinSkillNode(View_winskill6));
            zskilllist.Add(new Ctrl_WinSkillNode(View_winskill7));

            bosslist.Add(new Ctrl_WinBossNode(bossnode1));
            bosslist.Add(new Ctrl_WinBossNode(bossnode2));
            bosslist.Add(new Ctrl_WinBossNode(bossnode3));
            bosslist.Add(new Ctrl_WinBossNode(bossnode4));
            bosslist.Add(new Ctrl_WinBossNode(bossnode5));
            bosslist.Add(new Ctrl_WinBossNode(bossnode6));

            equipbag = new Ctrl_EquipBag();
            equipbag.Start(Imagejiangli, equipClick);

            animator = Imagemubedi.GetComponent<Animator>();

            // The Imagedika and Imageka lists hold five entries each, one fewer than the boss
            // nodes, because they sit between boss positions.
            Imagedikalist.Add(Imagedika1);
            Imagedikalist.Add(Imagedika2);
            Imagedikalist.Add(Imagedika3);
            Imagedikalist.Add(Imagedika4);
            Imagedikalist.Add(Imagedika5);

            Imagekalist.Add(Imageka1);
            Imagekalist.Add(Imageka2);
            Imagekalist.Add(Imageka3);
            Imagekalist.Add(Imageka4);
            Imagekalist.Add(Imageka5);

            bossnodelist.Add(bossnode1);
            bossnodelist.Add(bossnode2);
            bossnodelist.Add(bossnode3);
            bossnodelist.Add(bossnode4);
            bossnodelist.Add(bossnode5);
            bossnodelist.Add(bossnode6);
        }

        protected override void onOpen()
        {
            // setBossCountAndPos must run before aniinit, which reads the maxtime and bossgap
            // values it sets.
            setHero();
            setBossCountAndPos();
            setInfo();
            setSkillData();
            setJiangli();
            aniinit();

            MsgManager.WarnBattle(false, 15.9f);
        }

        //复活
        void fuhuoclick()
        {
            FSound.playSound("sound", "soundbtn1");
            // The view closes before the request is sent; the follow-up views open only from the
            // OK callback.
            close();

            Logic_IO.clear();

            //向服务器确定通关
            string guid = randomNonce().ToString();
            // The sign joins GData.RandomStr, the level UID, the nonce and a fixed string with |
            // and hashes them with Logic.MD5. The guid sent in the form is the same nonce that
            // went into the hash.
            string sign = Logic.MD5(GData.RandomStr + "|" + GData.useLevel.UID.ToString() + "|" + guid + "|" + "YOUR_SIGN_SALT");
            // Must run before table.BossCount is read.
            GData.useLevel.initTable();//获取地图最大次数
            // The count rises only when the number of killed bosses equals the table's BossCount.
            if (BattleManager.instance.info.killBoss == GData.useLevel.table.BossCount)//表示首通
                GData.useLevel.count++;
            // Energy is added by boss kills: 3 with no boss killed, 2 with one, and nothing
            // otherwise. These changes happen locally before the request is sent.
            if (BattleManager.instance.info.killBoss == 0)
                GData.user.energy += 3;
            else if (BattleManager.instance.info.killBoss == 1)
                GData.user.energy += 2;

            // Reads the current BattleManager state to fill iswin, usetime and skillinfo for the
            // form.
            BattleStatistics bs = new BattleStatistics();
            bs.init();
            WWWForm rform = new WWWForm();
            rform.AddField("mapid", GData.useLevel.UID);
            rform.AddField("guid", guid);
            rform.AddField("sign", sign);
            rform.AddField("iswin", bs.iswin);
            rform.AddField("usetime", bs.usetime);
            rform.AddField("skillinfo", bs.skillinfo);
            Http.send(1103, rform, (ret, data) =>
            {
                if (ret == (int)ERROR.OK)
                {
                    // On OK, the list for the level-up view is rebuilt with the used role first
                    // and then each mercenary in order.
                    GData.newSLDHerolist.Clear();
                    GData.newSLDHerolist.Add(GData.useRole.UID);
                    for (int i = 0; i < GData.mercenarys.Count; i++)
                    {
                        GData.newSLDHerolist.Add(GData.mercenarys[i].UID);
                    }
                    FView.open("Ctrl_HeroLvUp");
                    BattleManager.instance.ctrlbattle.playerDeadSelect(2);

                    Logic_NewPlayerReward.changeEvent(3, new List<int> { GData.useLevel.TID, bs.usetime });
                    Logic_NewPlayerReward.changeEvent(5, new List<int> { bs.usetime });
                    Logic_NewPlayerReward.changeEvent(7, new List<int> { GData.useRole.TID, GData.useLevel.TID, bs.usetime });
                }
            });
        }

        /// <summary>
        /// Takes 4 random bytes as a uint, keeps the top 24 bits with &gt;&gt; 8 and divides by
        /// 2^24, which gives a float in [0, 1). For example, 0xFFFFFFFF becomes 16777215 /
        /// 16777216, about 0.99999994. 24 bits fit exactly in a float's mantissa, so rounding never
        /// reaches 1.
        /// </summary>
        private static float randomNonce()
        {
            byte[] bytes = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return (BitConverter.ToUInt32(bytes, 0) >> 8) / 16777216f;
        }

        void equipClick(SData_Equip equip)
        {

        }

        /// <summary>
        /// 设置英雄
        /// </summary>
        void setHero()
        {
            // Destroying the old icon stops icons from stacking under hero across opens.
            if (heroicon != null)
                GameObject.Destroy(heroicon);

            heroicon = Res.getGameObject("viewjob", BattleManager.instance.player.table.Icon);
            if (heroicon != null)
            {
                heroicon.transform.SetParent(hero);
                heroicon.transform.localPosition = Vector3.zero;
                heroicon.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Caps the boss count at 6 to match the six nodes. For 3 bosses the gap is 100, the
        /// markers sit at x 102 and 202 with boss nodes at -51 and 49, the last boss node sits at
        /// 149, and items 3 to 5 are hidden.
        /// </summary>
        void setBossCountAndPos()
        {
            GData.useLevel.initTable();
            int bosscount = GData.useLevel.table.BossCount;
            if (bosscount > 6) bosscount = 6;
            for (int i = 0; i < 5; i++)
            {
                Imagedikalist[i].SetActive(bosscount > i + 1);
                Imagekalist[i].SetActive(bosscount > i + 1);
                bossnodelist[i].SetActive(bosscount > i + 1);
            }

            maxtime = GData.useLevel.table.MapTime;
            // bosscount here is the local capped value; the field is assigned right after so
            // aniinit and the loop below agree.
            bossgap = 300f / bosscount;
            this.bosscount = bosscount;

            for (int i = 0; i < bosscount - 1; i++)
            {
                Vector3 pos = Imagedikalist[i].transform.localPosition;
                pos.x = 2 + (i + 1) * bossgap;
                Imagedikalist[i].transform.localPosition = pos;
                Imagekalist[i].transform.localPosition = pos;
                bossnodelist[i].transform.localPosition = new Vector3(pos.x - 153, -7, 0);
            }
            // The loop covers only five entries and hides the last used node when the count is 5
            // or less, so that node is shown explicitly at the bar's right end.
            bossnodelist[bosscount - 1].SetActive(true);
            bossnodelist[bosscount - 1].transform.localPosition = new Vector3(149, -7, 0);
        }

        void setInfo()
        {
            int time = (int)BattleManager.instance.info.gametime;
            Textv1.text = Logic_Time.getTimeFM(time);
            Textv2.text = BattleManager.instance.info.killCount.ToString();
            Textv3.text = BattleManager.instance.player.property.Lv.ToString();
        }

        /// <summary>
        /// Only skills with type 1 and showType 1 are kept, in skilllist order. Rows past the
        /// filtered count get null, which hides them, and any skill after the seventh is not shown.
        /// </summary>
        void setSkillData()
        {
            List<BattlePlayerSkill> newSkilllist = new List<BattlePlayerSkill>();
            BattlePlayerSkill pskill;
            for (int i = 0; i < BattleManager.instance.player.skilllist.Count; i++)
            {
                pskill = BattleManager.instance.player.skilllist[i];
                if (pskill.type == 1 && pskill.showType == 1)
                    newSkilllist.Add(pskill);
            }

            for (int i = 0; i < zskilllist.Count; i++)
            {
                if (i < newSkilllist.Count)
                {
                    zskilllist[i].setData(newSkilllist[i]);
                }
                else
                {
                    zskilllist[i].setData(null);
                }
            }
        }

        /// <summary>
        /// SLD defaults to 1 when the map row is missing. Otherwise it is JCSLD plus MJSYGBOSS for
        /// each killed boss, for example 10 + 5 × 2 = 20.
        /// </summary>
        void setJiangli()
        {
            int SLD = 1;
            Table_Map table = TableData.getTableData("46f3ea056caa3126b91f3f70beea068c", GData.useLevel.TID) as Table_Map;
            if (table != null)
            {
                SLD = table.JCSLD + table.MJSYGBOSS * BattleManager.instance.info.killBoss;
            }
            Textgold.text = BattleManager.instance.info.addGold.ToString();
            equipbag.battleWinGetEquip(BattleManager.instance.info.addEquipList, SLD);
        }

        /// <summary>
        /// State 0, and any value not listed, does nothing. aniinit sets 1, and each stage advances
        /// to the next.
        /// </summary>
        protected override void Update(float deltaTime)
        {
            switch (state)
            {
                case 1:
                    aniwait1(deltaTime);
                    break;
                case 2:
                    heromove(deltaTime);
                    break;
                case 3:
                    showMubei(deltaTime);
                    break;
                case 4:
                    showboss(deltaTime);
                    break;
            }
        }

        void aniinit()
        {
            state = 1;
            anitime = 0.5f;
            movetiao = 0;

            //必须用进入战斗时间计算
            movetiaomax = 5 + BattleManager.instance.info.gametime * 300 / maxtime;
            if(movetiaomax>= 305)
                movetiaomax = 305;

            // A speed equal to the target makes the slide last one second, whatever its length.
            movespeed = movetiaomax;
            bossindex = 0;
            // Integer division gives the number of boss positions the hero passed. For example,
            // 155 / 50 = 3, while 305 reaches all six.
            showbosscount = ((int)movetiaomax) / ((int)bossgap);
            tiaosize.x = 0;
            Imagetiao.sizeDelta = tiaosize;
            // The start x of -152 matches the bar's left end; heromove adds movetiao to it so the
            // hero tracks the bar's tip.
            hero.localPosition = new Vector3(-152, 36, 0);
            Buttonexit.gameObject.SetActive(false);
            Imagemubedi.gameObject.SetActive(false);
            Image_shengli.SetActive(false);

            for (int i = 0; i < bosslist.Count; i++)
            {
                bosslist[i].init();
            }
        }

        //一会出行结结结算
        void aniwait1(float deltaTime)
        {
            anitime -= deltaTime;
            if (anitime <= 0)
            {
                state = 2;
            }
        }

        void heromove(float deltaTime)
        {
            bool over = false;
            // Clamped to movetiaomax so the final frame lands exactly on the target.
            movetiao += movespeed * deltaTime;
            if (movetiao >= movetiaomax)
            {
                movetiao = movetiaomax;
                over = true;
            }

            tiaosize.x = movetiao;
            Imagetiao.sizeDelta = tiaosize;

            hero.localPosition = new Vector3(-152+movetiao, 36, 0);

            if (over)
            {
                // A hero with HP of 0 or below goes through the tombstone stage, placed at the
                // hero's end point; otherwise the boss reveal starts at once.
                if (BattleManager.instance.player.property.HP <= 0)
                {
                    state = 3;
                    herodead.localPosition = hero.localPosition;
                    animator.Play("herodeadani");
                    Imagemubedi.gameObject.SetActive(true);
                    anitime = 1.5f;
                }
                else
                {
                    state = 4;//boss
                }
            }
        }

        void showMubei(float deltaTime)
        {
            anitime -= deltaTime;
            if (anitime <= 0)
            {
                // anitime is already at or below 0 here, so showboss reveals the first marker on
                // the next frame.
                animator.Play("herodeadendani");
                state = 4;
            }
        }

        void showboss(float deltaTime)
        {
            anitime -= deltaTime;
            if (anitime <= 0)
            {
                // Reveals one passed marker every 0.2 s. A marker is shown as killed when its
                // index is below info.killBoss; for example, a killBoss of 2 marks the first two
                // as killed.
                if (bossindex < showbosscount)
                {
                    bosslist[bossindex].setData(BattleManager.instance.info.killBoss > bossindex);
                    ++bossindex;
                    anitime = 0.2f;
                }
                else
                {
                    // State 0 stops Update. The exit button and, only on a win, the victory image
                    // appear last.
                    state = 0;
                    Buttonexit.gameObject.SetActive(true);
                    Image_shengli.SetActive(BattleManager.instance.info.win);
                }
            }
        }
    }

    /// <summary>
    /// A boss marker with two states: init hides both Imageboss2 and Imageboss3, and setData shows
    /// exactly one of them.
    /// </summary>
    class Ctrl_WinBossNode
    {
        public GameObject go;
        public GameObject Imageboss1 { get; set; }
        public GameObject Imageboss2 { get; set; }
        public GameObject Imageboss3 { get; set; }

        public Ctrl_WinBossNode(GameObject go)
        {
            this.go = go;
            FC.UIFormat(this, go);
        }

        public void init()
        {
            Imageboss2.SetActive(false);
            Imageboss3.SetActive(false);
        }

        public void setData(bool kill)
        {
            Imageboss2.SetActive(kill);
            Imageboss3.SetActive(!kill);
        }
    }

    /// <summary>
    /// Collects the values sent with the level result: iswin as 1 or 0, the battle time in whole
    /// seconds, and skillinfo, a |-joined list with one entry per shown skill.
    /// </summary>
    class BattleStatistics
    {
        public int iswin = 0;
        public int usetime = 0;
        public string skillinfo = "";

        public void init()
        {
            if (BattleManager.instance.info.win)
                iswin = 1;
            usetime = (int)BattleManager.instance.info.gametime;

            skillinfo = "";
            List<BattlePlayerSkill> newSkilllist = new List<BattlePlayerSkill>();
            BattlePlayerSkill pskill;
            for (int i = 0; i < BattleManager.instance.player.skilllist.Count; i++)
            {
                pskill = BattleManager.instance.player.skilllist[i];
                if (pskill.type == 1 && pskill.showType == 1)
                    newSkilllist.Add(pskill);
            }

            // Each entry is SkillType,lv,damage per second, for example 3,2,45.5. The first entry
            // goes in without a leading |.
            for (int i = 0; i < newSkilllist.Count; i++)
            {
                string info = getskilldata(newSkilllist[i]);
                if (info != null)
                {
                    if (skillinfo == "")
                    {
                        skillinfo = info;
                    }
                    else
                    {
                        skillinfo = skillinfo + "|" + info;
                    }
                }
            }
        }
        private string getskilldata(BattlePlayerSkill data)
        {
            string info = "";
            Table_Skill1 table = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", data.tid) as Table_Skill1;
            if (table != null)
            {
                info += table.SkillType.ToString();
                info += "," + data.lv.ToString();
                // Seconds since the skill was gained, truncated. Zero or negative time writes 0
                // instead of dividing.
                int time = (int)(BattleManager.instance.info.gametime - data.ctime);
                if (time > 0)
                {
                    info += "," +( data.hurt / time).ToString("#0.0");
                }
                else
                {
                    info += ",0";
                }
            }
            return info;
        }
    }

    /// <summary>
    /// One skill row on the result screen. setData hides the row for null; otherwise it fills name,
    /// level, damage, time held and damage per second from the skill table.
    /// </summary>
    public class Ctrl_WinSkillNode
    {
        public GameObject go;
        public Text Text1 { get; set; }
        public Text Text2 { get; set; }
        public Text Text3 { get; set; }
        public Text Text4 { get; set; }
        public Text Text5 { get; set; }
        public Image ImageIcon { get; set; }

        public Ctrl_WinSkillNode(GameObject go)
        {
            this.go = go;
            FC.UIFormat(this, go);
        }

        public void setData(BattlePlayerSkill data)
        {
            if (data == null)
            {
                go.SetActive(false);
            }
            else
            {
                go.SetActive(true);
                if (data.type == 1)
                {
                    Table_Skill1 table = TableData.getTableData("2ea92115ce8aa874eb6374a5f62c5b48", data.tid) as Table_Skill1;
                    if (table != null)
                    {
                        ImageIcon.sprite = Res.getSprite("viewcoms", table.Icon);
                        Text1.text = table.Name;
                        Text2.text = table.Lv.ToString() + "级";
                        // Damage above 10000 is shown in thousands with one decimal, so 12345
                        // becomes 12.3K; smaller values are truncated to an integer.
                        if (data.hurt > 10000)
                        {
                            Text3.text = (data.hurt * 0.001f).ToString("#0.0") + "K";
                        }
                        else
                        {
                            Text3.text = ((int)(data.hurt)).ToString();
                        }
                        // Battle time minus the skill's ctime, truncated. For example, 100.7 and
                        // 40.2 give 60, so 3000 damage shows 50.0 per second.
                        int time = (int)(BattleManager.instance.info.gametime - data.ctime);
                        Text4.text = Logic_Time.getTimeFM(time);
                        if (time > 0)
                        {
                            Text5.text = (data.hurt / time).ToString("#0.0");
                        }
                        else
                        {
                            Text5.text = "0";
                        }
                    }
                }
            }
        }
    }
}
