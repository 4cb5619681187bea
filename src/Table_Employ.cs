/*
 * Row type whose public fields format sets by header name. getData packs ID, Gold and EquipNeed
 * into intList 0 to 2 and Name, Icon and Describe into stringList 0 to 2, and setData unpacks them
 * in the same order.
 */
namespace hotfix
{
    // 招募雇佣表
    public class Table_Employ : TableBase
    {
        public string Name;
        public string Icon;
        public string Describe;
        public int Gold;
        public int EquipNeed; //所需装备



        public override SerializableTableNode getData()
        {
            SerializableTableNode sdata = new SerializableTableNode();
            sdata.intList.Add(ID);
            sdata.intList.Add(Gold);
            sdata.intList.Add(EquipNeed);


            sdata.stringList.Add(Name);
            sdata.stringList.Add(Icon);
            sdata.stringList.Add(Describe);
            return sdata;
        }

        /// <summary>
        /// A node with fewer than 3 ints or 3 strings throws, since List indexing checks bounds.
        /// </summary>
        public override void setData(SerializableTableNode sdata)
        {
            ID = sdata.intList[0];
            Gold = sdata.intList[1];
            EquipNeed = sdata.intList[2];

            Name = sdata.stringList[0];
            Icon = sdata.stringList[1];
            Describe = sdata.stringList[2];
        }

    }
}
