/*
 * Row type whose fields format sets by header name and getData and setData store by position: ints
 * ID, CodeType and V1 to V4 at indices 0 to 5, and Name as string 0.
 */
namespace hotfix
{
    public class Table_Buff : TableBase
    {
        public string Name;
        public int CodeType;
        public int V1;
        public int V2;
        public int V3;
        public int V4;



        public override SerializableTableNode getData()
        {
            SerializableTableNode sdata = new SerializableTableNode();
            sdata.intList.Add(ID);
            sdata.intList.Add(CodeType);
            sdata.intList.Add(V1);
            sdata.intList.Add(V2);
            sdata.intList.Add(V3);
            sdata.intList.Add(V4);

            sdata.stringList.Add(Name);

            return sdata;
        }

        /// <summary>
        /// Indices here must mirror the Add order in getData; a node with fewer than 6 ints or no
        /// string throws.
        /// </summary>
        public override void setData(SerializableTableNode sdata)
        {
            ID = sdata.intList[0];
            CodeType = sdata.intList[1];
            V1 = sdata.intList[2];
            V2 = sdata.intList[3];
            V3 = sdata.intList[4];
            V4 = sdata.intList[5];

            Name = sdata.stringList[0];
        }

    }
}
