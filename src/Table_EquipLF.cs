/*
 * Row type filled by format by header name and saved by position: ints ID, Type, FMQD, LV and GDXG
 * at indices 0 to 4, and strings Name, Describe and Icon at 0 to 2.
 */
using System;

namespace hotfix
{
    public class Table_EquipLF : TableBase
    {
        public int Type;

        public string Name;
        public int FMQD;
        public string Describe;

        public int LV;
        public string Icon;
        public int GDXG;


        //序列化
        public override SerializableTableNode getData()
        {
            SerializableTableNode sdata = new SerializableTableNode();
            // Fields are grouped by type, not by declaration order, so Name, declared second, is
            // string 0 and FMQD is int 2.
            sdata.intList.Add(ID);

            sdata.intList.Add(Type);
            sdata.intList.Add(FMQD);
            sdata.intList.Add(LV);
            sdata.intList.Add(GDXG);


            sdata.stringList.Add(Name);
            sdata.stringList.Add(Describe);
            sdata.stringList.Add(Icon);
            return sdata;
        }

        //反序列化
        public override void setData(SerializableTableNode sdata)
        {
            // Throws if sdata has fewer than 5 ints or 3 strings.
            ID = sdata.intList[0];

            Type = sdata.intList[1];
            FMQD = sdata.intList[2];
            LV = sdata.intList[3];
            GDXG = sdata.intList[4];


            Name = sdata.stringList[0];
            Describe = sdata.stringList[1];
            Icon = sdata.stringList[2];
        }

    }
}
