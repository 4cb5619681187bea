/*
 * Row type loaded by header name in format and saved by getData as 8 ints (ID, TriggerType,
 * CodeType, Percentage, V1 to V4) plus Description as the only string; setData restores them from
 * the same positions.
 */
namespace hotfix
{
    public class Table_Event : TableBase
    {
        public string Description;
        public int TriggerType;
        public int CodeType;
        public int Percentage;
        public int V1;
        public int V2;
        public int V3;
        public int V4;



        public override SerializableTableNode getData()
        {
            SerializableTableNode sdata = new SerializableTableNode();
            // ID goes first, as in every row type in these files, so int index 0 is the row key;
            // V1 to V4 follow at indices 4 to 7.
            sdata.intList.Add(ID);
            sdata.intList.Add(TriggerType);
            sdata.intList.Add(CodeType);
            sdata.intList.Add(Percentage);
            sdata.intList.Add(V1);
            sdata.intList.Add(V2);
            sdata.intList.Add(V3);
            sdata.intList.Add(V4);


            sdata.stringList.Add(Description);
            return sdata;
        }

        public override void setData(SerializableTableNode sdata)
        {
            // A node with fewer than 8 ints or no string throws on these reads.
            ID = sdata.intList[0];
            TriggerType = sdata.intList[1];
            CodeType = sdata.intList[2];
            Percentage = sdata.intList[3];
            V1 = sdata.intList[4];
            V2 = sdata.intList[5];
            V3 = sdata.intList[6];
            V4 = sdata.intList[7];

            Description = sdata.stringList[0];
        }

    }
}
