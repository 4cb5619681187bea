/*
 * Holds the string key of each game table and the order in which tables are loaded. Each constant
 * is the key for its table in the JSON data and header objects, in the serialized file's entries,
 * and in the switch in TableData.createTable, so a key must be identical in all of them. list
 * drives every load and export loop.
 */
using System.Collections.Generic;

namespace hotfix
{
    //所有表格的名字。
    public class TableNames
    {
        /// <summary>
        /// The values are opaque keys compared as exact strings; changing one means every data
        /// source must use the new key too.
        /// </summary>
        public const string Table_Buff = "536e1a5d9f4fe868e6ea5ff628f51f25";
        public const string Table_Bullet = "7533f96ec01fd81438833f71539c7d4e";
        public const string Table_Effect = "a62d22910732d5343689f5117999abfa";
        public const string Table_Equip = "e21cb1601ae1eb900b5812547b58810f";
        public const string Table_EquipMF = "1045a403f546d8977149b9b4830f19ae";
        public const string Table_EquipLF = "a2416f5b5729d5c6a44ad4b05602a3d5";
        public const string Table_EquipXG = "3fbe793e86e6d23dbf57bc9768c53c44";
        public const string Table_Event = "a4ecfc70574394990cf17bd83df499f7";
        public const string Table_Item = "7d74f3b92b19da5e606d737d339a9679";
        public const string Table_Jew = "fd467836ca78a883b3e03cae571e280f0";
        public const string Table_Lvup = "ba39f029ebc2dcce0e1cff79a327991f";
        public const string Table_Map = "46f3ea056caa3126b91f3f70beea068c";
        public const string Table_MapTile = "0946bbc8df4109385ef59613cee31bf2";
        public const string Table_Monster = "243a3afa44aed85d504dbd53fd9804e9";
        public const string Table_MonsterFactory = "9b19a8dc64681417da50f527eb4b792e";
        public const string Table_Obstacle = "fe29c1262b319e6d200d32384ae636c7";
        public const string Table_ObstacleMonster = "f2f0e9457355f24c0910c8fc6e9117d5";
        public const string Table_Player = "636da1d35e805b00eae0fcd8333f9234";
        public const string Table_RewardConfig = "ab1673def9b35510ae5e3434becbee9e";
        public const string Table_Skill1 = "2ea92115ce8aa874eb6374a5f62c5b48";
        public const string Table_Skill2 = "2b02a863ead7fbb7359296ef97815082";
        public const string Table_AddPower = "4d93f2d2ed25b113722024365b8dd953";
        public const string Table_NewPlayerReward = "912d08d0d03077d090083400d8870731";
        public const string Table_Employ = "113985d3ae8da82c68f1cc0dbf2cfc7e";
        public const string Table_Evolution = "42f0d762a8587dbb364ddde4f6a4fc6d";
        /// <summary>
        /// Loaders and exportTableData walk only the names in list below, in its order, so a new
        /// table needs a constant here, an entry in list and a case in createTable.
        /// </summary>
        public const string Table_EXlvlup = "f62979b20edeaecd2c8f91938afd4836";

        //按读入顺序排列的表格名字。
        public static List<string> list = new List<string>()
        {
            Table_Buff,
            Table_Bullet,
            Table_Effect,
            Table_Equip,
            Table_EquipMF,
            Table_EquipLF,
            Table_EquipXG,
            Table_Event,
            Table_Item,
            Table_Lvup,
            Table_Map,
            Table_MapTile,
            Table_Monster,
            Table_MonsterFactory,
            Table_Obstacle,
            Table_ObstacleMonster,
            Table_Player,
            Table_RewardConfig,
            Table_Skill1,
            Table_Skill2,
            Table_AddPower,
            Table_NewPlayerReward,
            Table_Employ,
            Table_Evolution,
            Table_EXlvlup
        };
    }
}
