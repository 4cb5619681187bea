/*
 * Row type whose public fields format fills by header name; getData and setData turn a row into an
 * int list and a string list and back. The int order is ID, Type, Type2, LV, Effect, MagicV,
 * GroupID (indices 0 to 6), and the string order is Name, Describe, Icon (0 to 2).
 */
using System;

namespace hotfix {
    public class Table_Equip : TableBase {
        public int Type;
        public int Type2;

        public string Name;
        public string Describe;
        public string Icon;

        public int LV;
        public int Effect;

        public int MagicV;
        public int GroupID;


        //序列化
        public override SerializableTableNode getData()
        {
            // Field order in the class does not matter to format, but these Add calls fix the
            // saved layout.
            SerializableTableNode sdata = new SerializableTableNode();
            sdata.intList.Add(ID);

            sdata.intList.Add(Type);
            sdata.intList.Add(Type2);
            sdata.intList.Add(LV);
            sdata.intList.Add(Effect);
            sdata.intList.Add(MagicV);
            sdata.intList.Add(GroupID);


            sdata.stringList.Add(Name);
            sdata.stringList.Add(Describe);
            sdata.stringList.Add(Icon);

            return sdata;
        }

        //反序列化
        public override void setData(SerializableTableNode sdata)
        {
            // Reads by fixed index, so it needs a node made by this class's getData or one with
            // the same layout.
            ID = sdata.intList[0];

            Type = sdata.intList[1];
            Type2 = sdata.intList[2];
            LV = sdata.intList[3];
            Effect = sdata.intList[4];
            MagicV = sdata.intList[5];
            GroupID = sdata.intList[6];


            Name = sdata.stringList[0];
            Describe = sdata.stringList[1];
            Icon = sdata.stringList[2];
        }

    }


}
