using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    /// <summary>
    /// Level and sld values for a hero, with their caps and running total.
    /// </summary>
    public class HeroLVAndSLD
    {
        public int allsld;
        public int sld;
        public int sldmax;
        public int lv;
        public int lvmax;
    }


    /// <summary>
    /// Active and passive skill ids, kept together with their evolution rows.
    /// </summary>
    public class HeroSuperSkill
    {
        public List<int> zdskilllist= new List<int>();
        public List<int> bdskilllist= new List<int>();
        public List<Table_Evolution> tablelist =new List<Table_Evolution>();
    }
}
