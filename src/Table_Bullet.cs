/*
 * Row type loaded by header name through format and saved by getData as 3 ints and 6 strings,
 * which setData reads back from the same positions.
 */
namespace hotfix
{
    public class Table_Bullet : TableBase
    {
        public string Name;
        public string Icon;
        public int MoveType;
        public int Rotation;
        public string BData;
        public string Sound;
        public string hitAni;
        public string removeAni;

        /// <summary>
        /// The order is ID, MoveType, Rotation in intList and Name, Icon, BData, Sound, hitAni,
        /// removeAni in stringList; for example, Sound is string index 3.
        /// </summary>
        public override SerializableTableNode getData()
        {
            SerializableTableNode sdata = new SerializableTableNode();
            sdata.intList.Add(ID);
            sdata.intList.Add(MoveType);
            sdata.intList.Add(Rotation);
            sdata.stringList.Add(Name);
            sdata.stringList.Add(Icon);
            sdata.stringList.Add(BData);
            sdata.stringList.Add(Sound);
            sdata.stringList.Add(hitAni);
            sdata.stringList.Add(removeAni);

            return sdata;
        }

        /// <summary>
        /// A new field must go into both methods at the same position, or every later index shifts
        /// and fields receive each other's values.
        /// </summary>
        public override void setData(SerializableTableNode sdata)
        {
            ID = sdata.intList[0];
            MoveType = sdata.intList[1];
            Rotation = sdata.intList[2];
            Name = sdata.stringList[0];
            Icon = sdata.stringList[1];
            BData = sdata.stringList[2];
            Sound = sdata.stringList[3];
            hitAni = sdata.stringList[4];
            removeAni = sdata.stringList[5];
        }

    }
}
