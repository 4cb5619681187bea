/*
 * Row type with many int and string columns that format sets by header name and that getData and
 * setData store as two positional lists of 13 ints and 11 strings. Both lists start with the key
 * field, ID for ints and MS for strings, and then follow the declaration order of the remaining
 * fields of that type.
 */
namespace hotfix
{
    public class Table_Evolution : TableBase
    {
        public int ZY;
        public int YQSLDDJ;
        public string MS;
        public int LX;
        public int SFKF;
        public int SJJB;
        public int JHPFZJN;
        public int ZJNYQDJ;
        public int JHPFBD1;
        public int JHPFBD2;
        public int JHJNLX;

        public int JHFX1;
        public string JHSM1;
        public string JH1SHSX;
        public string JH1JNLX;
        public string JH1SHLX;
        public string EventList1;

        public int JHFX2;
        public string JHSM2;
        public string JH2SHSX;
        public string JH2JNLX;
        public string JH2SHLX;
        public string EventList2;

        public override SerializableTableNode getData()
        {
            SerializableTableNode sdata = new SerializableTableNode();
            // Int indices: ID is 0, ZY 1 through JHJNLX 10, then JHFX1 11 and JHFX2 12.
            sdata.intList.Add(ID);
            sdata.intList.Add(ZY);
            sdata.intList.Add(YQSLDDJ);
            sdata.intList.Add(LX);
            sdata.intList.Add(SFKF);
            sdata.intList.Add(SJJB);
            sdata.intList.Add(JHPFZJN);
            sdata.intList.Add(ZJNYQDJ);
            sdata.intList.Add(JHPFBD1);
            sdata.intList.Add(JHPFBD2);
            sdata.intList.Add(JHJNLX);

            sdata.intList.Add(JHFX1);
            sdata.intList.Add(JHFX2);

            // String indices: MS is 0, the first group takes 1 to 5 ending with EventList1, and
            // the second group takes 6 to 10 ending with EventList2.
            sdata.stringList.Add(MS);
            sdata.stringList.Add(JHSM1);
            sdata.stringList.Add(JH1SHSX);
            sdata.stringList.Add(JH1JNLX);
            sdata.stringList.Add(JH1SHLX);
            sdata.stringList.Add(EventList1);
            sdata.stringList.Add(JHSM2);
            sdata.stringList.Add(JH2SHSX);
            sdata.stringList.Add(JH2JNLX);
            sdata.stringList.Add(JH2SHLX);
            sdata.stringList.Add(EventList2);

            return sdata;
        }

        public override void setData(SerializableTableNode sdata)
        {
            // Reads must match the indices above; a node with fewer than 13 ints or 11 strings
            // throws.
            ID = sdata.intList[0];
            ZY = sdata.intList[1];
            YQSLDDJ = sdata.intList[2];
            LX = sdata.intList[3];
            SFKF = sdata.intList[4];
            SJJB = sdata.intList[5];
            JHPFZJN = sdata.intList[6];
            ZJNYQDJ = sdata.intList[7];
            JHPFBD1 = sdata.intList[8];
            JHPFBD2 = sdata.intList[9];
            JHJNLX = sdata.intList[10];
            JHFX1 = sdata.intList[11];
            JHFX2 = sdata.intList[12];

            MS = sdata.stringList[0];
            JHSM1 = sdata.stringList[1];
            JH1SHSX = sdata.stringList[2];
            JH1JNLX = sdata.stringList[3];
            JH1SHLX = sdata.stringList[4];
            EventList1 = sdata.stringList[5];
            JHSM2 = sdata.stringList[6];
            JH2SHSX = sdata.stringList[7];
            JH2JNLX = sdata.stringList[8];
            JH2SHLX = sdata.stringList[9];
            EventList2 = sdata.stringList[10];


        }
    }
}
