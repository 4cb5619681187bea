/*
 * Row type filled by format from headers and stored by getData as ints ID, EqLv, PC and Skill_ID
 * and strings Name, Describe and Type; setData reads them back at the same indices.
 */
using System;

namespace hotfix
{
    public class Table_Effect : TableBase
    {

        public string Name;
        public string Describe;
        public int EqLv;
        public  int PC;
        /// <summary>
        /// Type is a string here, so format stores the cell's text as it is, without parsing.
        /// </summary>
        public string Type;
        public int Skill_ID;


        public override SerializableTableNode getData()
        {
            SerializableTableNode sdata = new SerializableTableNode();
            sdata.intList.Add(ID);
            sdata.intList.Add(EqLv);
            sdata.intList.Add(PC);
            sdata.intList.Add(Skill_ID);

            sdata.stringList.Add(Name);
            sdata.stringList.Add(Describe);
            sdata.stringList.Add(Type);

            return sdata;
        }

        /// <summary>
        /// Needs a node with at least 4 ints and 3 strings.
        /// </summary>
        public override void setData(SerializableTableNode sdata)
        {
            ID = sdata.intList[0];
            EqLv = sdata.intList[1];
            PC = sdata.intList[2];
            Skill_ID = sdata.intList[3];


            Name = sdata.stringList[0];
            Describe = sdata.stringList[1];
            Type = sdata.stringList[2];
        }

    }
}
