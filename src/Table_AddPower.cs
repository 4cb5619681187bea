/*
 * Row type for one table: format fills its public fields by header name, and getData and setData
 * save and restore them as two positional lists. getData writes ID, Gold, Type, Lv, MaxLv and
 * PValue as ints 0 to 5, and Name, Icon, Describe and PType as strings 0 to 3. setData reads the
 * same indices, so the two methods must change together.
 */
using System;

namespace hotfix
{
    public class Table_AddPower : TableBase
    {
        public string Name;
        public string Icon;
        public string Describe;

        public int Gold;
        public int Type;
        public int Lv;
        public int MaxLv;
        public string PType;
        public int PValue;


        public override SerializableTableNode getData()
        {
            SerializableTableNode sdata = new SerializableTableNode();
            sdata.intList.Add(ID);
            sdata.intList.Add(Gold);
            sdata.intList.Add(Type);
            sdata.intList.Add(Lv);
            sdata.intList.Add(MaxLv);
            sdata.intList.Add(PValue);

            sdata.stringList.Add(Name);
            sdata.stringList.Add(Icon);
            sdata.stringList.Add(Describe);
            sdata.stringList.Add(PType);

            return sdata;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException if the node has fewer than 6 ints or 4 strings, as a
        /// node from another row type could.
        /// </summary>
        public override void setData(SerializableTableNode sdata)
        {
            ID = sdata.intList[0];
            Gold = sdata.intList[1];
            Type = sdata.intList[2];
            Lv = sdata.intList[3];
            MaxLv = sdata.intList[4];
            PValue = sdata.intList[5];

            Name = sdata.stringList[0];
            Icon = sdata.stringList[1];
            Describe = sdata.stringList[2];
            PType = sdata.stringList[3];
        }

    }
}
