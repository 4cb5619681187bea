/*
 * Displays one named stat, either as a value row or as a tip line. The static plist maps each stat
 * key to its display name, tip name, icon and a percent flag. setType and setTipProperty look up a
 * key in that list. The other setters write text and color directly without using the list.
 */
namespace hotfix{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    
    //基础属性
    public class Ctrl_PropertyNode 
    {
        public GameObject go;
        public PropertyData pdata;
        public Text Textlabel { get; set; }
        public Text Textvalue { get; set; }
        public Image ImageIcon { get; set; }
        /// <summary>
        /// The green tint used when a value exceeds its default.
        /// </summary>
        static Color colorlv = new Color(0.4f,0.67f,0.17f,1);
        static Color colorbai = Color.white;
        /// <summary>
        /// Lookups return the first entry whose key matches. Entries created with true are shown
        /// with a percent sign.
        /// </summary>
        public static List<PropertyData> plist = new List<PropertyData>() {
            new PropertyData("HP","生命","生命","jm48"),//HP 生命
            new PropertyData("Regeneration","生命恢复","生命恢复","jm49"),//生命
            new PropertyData("DEF","防御","防御","jm50"),//防御
            new PropertyData("Speed","移动速度","移动速度","jm51"),//移动速度

            new PropertyData("ADScale","物理攻击","物理攻击","jm53",true),//单体攻击力
            new PropertyData("ADSpeed","攻击速度","攻击速度","jm55",true),//攻速
            new PropertyData("APScale","魔法攻击","魔法攻击","jm57",true),//群体攻击力
            new PropertyData("APSpeed","施法速度","施法速度","jm59",true),//射速
            new PropertyData("Hit","命中率","命中率","jm61",true),//命中
            new PropertyData("AddBlock","精妙","精妙","jm63"),//精妙
            new PropertyData("Crit","暴击率","暴击率","jm65",true),//暴击
            new PropertyData("Repel","击退率","击退率","jm67",true),//击退
            new PropertyData("Impale","穿透率","穿透率","jm69",true),//穿透

            new PropertyData("CritValue","暴击伤害","暴击伤害","jm52",true),//暴击伤害

            new PropertyData("AddExp","经验倍数","获取经验值","jm54",true),//额外掉落的经验 经验倍数
            new PropertyData("AddGold","金币倍数","获取金币","jm56",true),//额外掉落的金币
            new PropertyData("Lucky","幸运值","幸运值","jm58"),//幸运	

            new PropertyData("B_Speed","弹速加成","子弹速度","jm60",true),//弹速
            new PropertyData("B_Count","弹数加成","子弹数量","jm62"),//弹丸数
            new PropertyData("B_Time","子弹时间加成","子弹时间","jm64",true),//弹射允许存在时间
            new PropertyData("B_Scale","子弹大小加成","子弹大小","jm66",true),//弹体大小
            new PropertyData("C_Scale","拾取范围","拾取范围","jm68"),//收集物体范围

            new PropertyData("Spirit","精神","精神","jm70"),//精神
        };

        public void Start(GameObject go){
            this.go = go;
            FC.UIFormat(this,go);
        }
        /// <summary>
        /// If no key matches, pdata keeps whatever it held before, and the icon and label are not
        /// changed.
        /// </summary>
        public void setType(string key){
            for(var a = 0 ; a < plist.Count; a++){
                if(plist[a].key == key){
                    pdata = plist[a];
                    break;
                }
            }
            if(pdata != null){
                ImageIcon.sprite = Res.getSprite("viewcoms",pdata.icon);
                Textlabel.text = pdata.name;
            }
        }

        /// <summary>
        /// For example, value 12 with default 10 on a percent stat shows "12%" in green. A value
        /// equal to or below the default is shown in white.
        /// </summary>
        public void setValue(int value,int defvalue){
            if(pdata!=null && pdata.bfb){
                Textvalue.text = value.ToString()+"%";
            }else{
                Textvalue.text = value.ToString();
            }
            if(value>defvalue){
                Textvalue.color = colorlv;
            }else{
                Textvalue.color = colorbai;
            }
        }

        /// <summary>
        /// Tip lines always start with "+" and use the tipname instead of the name. A key that is
        /// not found leaves the text unchanged.
        /// </summary>
        public void setTipProperty(string key,float value){
            for(var a = 0 ; a < plist.Count; a++){
                if(plist[a].key == key){
                    pdata = plist[a];
                    break;
                }
            }
            if(pdata != null){
                Textlabel.text = pdata.tipname;
                if(pdata.bfb){
                    Textvalue.text = "+"+value.ToString()+"%";
                }else{
                    Textvalue.text = "+"+value.ToString();
                }
            }
        }
        /// <summary>
        /// Here pc decides the percent sign, not a plist entry. A positive pc adds "%". The same
        /// color is applied to both texts.
        /// </summary>
        public void setTipFM(string name,float value,int pc,Color color){
            Textlabel.text = name;
            if(pc>0){
                Textvalue.text = "+"+value.ToString()+"%";
            }else{
                 Textvalue.text = "+"+value.ToString();
            }
            Textlabel.color = color;
            Textvalue.color = color;
        }
        public void setTIPTZName(string name,Color color){
            Textlabel.text = name;
            Textvalue.text = "";
            Textlabel.color = color;
        } 
        public void setTIPTZProperty(string name,float value,int pc,Color color){
            setTipFM(name,value,pc,color);
        } 
        public void setPropertyDir(string value){
            Textvalue.text = value;
        }
        
    }

    /// <summary>
    /// One plist entry: a stat key, a row label, a tip label, an icon sprite name, and bfb, which
    /// marks values shown as percentages.
    /// </summary>
    public class PropertyData{
        public string key; 
        public string name; 
        public string tipname; 
        public string icon;  
        public bool bfb; 
        public PropertyData(string key,string name,string tipname,string icon,bool bfb = false){
            this.key = key;
            this.name = name;
            this.tipname = tipname;
            this.icon = icon;
            this.bfb = bfb;
        }
    }
}
