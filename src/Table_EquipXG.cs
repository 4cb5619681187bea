/*
 * Row type holding a name and five numbered groups of six fields each: Des, PC, SkillID, MF, V and
 * Count with suffixes 1 to 5. format fills them by header name. getData stores each group's four
 * ints and two strings in turn after ID and Name, and setData reads them back, which gives 21 ints
 * and 11 strings per row.
 */
namespace hotfix
{
    public class Table_EquipXG : TableBase
    {
        /// <summary>
        /// The groups follow one pattern, so a sixth group would need new fields here and a new
        /// block of four ints and two strings at the end of both methods.
        /// </summary>
        public string Name;

        public string Des1;
        public int PC1;
        public int SkillID1;
        public string MF1;
        public int V1;
        public int Count1;

        public string Des2;
        public int PC2;
        public int SkillID2;
        public string MF2;
        public int V2;
        public int Count2;

        public string Des3;
        public int PC3;
        public int SkillID3;
        public string MF3;
        public int V3;
        public int Count3;


        public string Des4;
        public int PC4;
        public int SkillID4;
        public string MF4;
        public int V4;
        public int Count4;


        public string Des5;
        public int PC5;
        public int SkillID5;
        public string MF5;
        public int V5;
        public int Count5;


        //序列化
        public override SerializableTableNode getData()
        {
            SerializableTableNode sdata = new SerializableTableNode();
            // Int layout: ID is at 0, then group n occupies indices 4n-3 to 4n as PC, SkillID, V
            // and Count; for example, group 3 puts PC3 at 9 and Count3 at 12.
            sdata.intList.Add(ID);
            sdata.intList.Add(PC1);
            sdata.intList.Add(SkillID1);
            sdata.intList.Add(V1);
            sdata.intList.Add(Count1);
            sdata.intList.Add(PC2);
            sdata.intList.Add(SkillID2);
            sdata.intList.Add(V2);
            sdata.intList.Add(Count2);
            sdata.intList.Add(PC3);
            sdata.intList.Add(SkillID3);
            sdata.intList.Add(V3);
            sdata.intList.Add(Count3);
            sdata.intList.Add(PC4);
            sdata.intList.Add(SkillID4);
            sdata.intList.Add(V4);
            sdata.intList.Add(Count4);
            sdata.intList.Add(PC5);
            sdata.intList.Add(SkillID5);
            sdata.intList.Add(V5);
            sdata.intList.Add(Count5);

            // String layout: Name is at 0, then group n puts Des at 2n-1 and MF at 2n; for
            // example, group 5 puts Des5 at 9 and MF5 at 10.
            sdata.stringList.Add(Name);
            sdata.stringList.Add(Des1);
            sdata.stringList.Add(MF1);
            sdata.stringList.Add(Des2);
            sdata.stringList.Add(MF2);
            sdata.stringList.Add(Des3);
            sdata.stringList.Add(MF3);
            sdata.stringList.Add(Des4);
            sdata.stringList.Add(MF4);
            sdata.stringList.Add(Des5);
            sdata.stringList.Add(MF5);


            return sdata;
        }

        //反序列化
        public override void setData(SerializableTableNode sdata)
        {
            // Indices must stay in step with getData; a node with fewer than 21 ints or 11 strings
            // throws.
            ID = sdata.intList[0];

            PC1= sdata.intList[1];
            SkillID1 = sdata.intList[2];
            V1 = sdata.intList[3];
            Count1 = sdata.intList[4];
            PC2 = sdata.intList[5];
            SkillID2 = sdata.intList[6];
            V2 = sdata.intList[7];
            Count2 = sdata.intList[8];
            PC3 = sdata.intList[9];
            SkillID3 = sdata.intList[10];
            V3 = sdata.intList[11];
            Count3 = sdata.intList[12];
            PC4 = sdata.intList[13];
            SkillID4 = sdata.intList[14];
            V4 = sdata.intList[15];
            Count4 = sdata.intList[16];
            PC5 = sdata.intList[17];
            SkillID5 = sdata.intList[18];
            V5 = sdata.intList[19];
            Count5 = sdata.intList[20];



            Name = sdata.stringList[0];
            Des1 = sdata.stringList[1];
            MF1 = sdata.stringList[2];
            Des2 = sdata.stringList[3];
            MF2 = sdata.stringList[4];
            Des3 = sdata.stringList[5];
            MF3 = sdata.stringList[6];
            Des4 = sdata.stringList[7];
            MF4 = sdata.stringList[8];
            Des5 = sdata.stringList[9];
            MF5 = sdata.stringList[10];

        }

    }
}
