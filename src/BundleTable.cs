/*
 * Converts rows of several data tables to and from SerializableTableNode, a record with separate
 * int, float and string lists. Each class overrides getData to build a fresh node by appending its
 * fields to the list that matches their type, and setData to copy values back by fixed index. The
 * only link between the two methods is position within each list, so getData's append order and
 * setData's indices must change together. Values are grouped by type, not by declaration order:
 * where a string or float is declared between ints, the next int simply takes the following int
 * index. Inserting a field in the middle of a list shifts each later index, so nodes built with
 * the old layout would load into the wrong fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    using SerializableTableList = List<SerializableTableNode>;
    /// <summary>
    /// Row stored as three ints: intList holds ID at 0, SJSXSLD at 1 and HJ at 2. getData adds
    /// nothing to the float or string lists, and setData does not read them.
    /// </summary>
    public class Table_EXlvlup : TableBase
    {
        public int SJSXSLD;
        public int HJ;
        /// <summary>
        /// Creates a new node on each call, so the returned lists are not shared with any earlier
        /// result. The Add order fixes the indices that setData reads.
        /// </summary>
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(SJSXSLD);
            badata.intList.Add(HJ);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // A node with fewer than three ints makes one of these indexers throw. Entries past
            // index 2 are ignored, so a longer int list loads without error.
            ID = sdata.intList[0];
            SJSXSLD = sdata.intList[1];
            HJ = sdata.intList[2];
        }
    }
    /// <summary>
    /// Item row with twelve ints and four strings, and no floats. The four strings are declared
    /// first, but they go to stringList, so the int list still begins with ID at 0 and Magnet at 1.
    /// </summary>
    public class Table_Item : TableBase
    {
        public string Name;
        public string Description;
        public string Icon;
        public string Sound;
        public int Magnet;
        public int Type;
        public int V1;
        public int V2;
        public int MaxTime;
        public int MaxDistance;
        public int RemoveType;
        public int Effect;
        public int DJS;
        public int AutoPick;
        public int Arrow;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            // Each int's index is its position in this run of Adds. For example, DJS is the tenth
            // Add, so it lands at intList[9], which is the index setData reads it from.
            badata.intList.Add(ID);
            badata.intList.Add(Magnet);
            badata.intList.Add(Type);
            badata.intList.Add(V1);
            badata.intList.Add(V2);
            badata.intList.Add(MaxTime);
            badata.intList.Add(MaxDistance);
            badata.intList.Add(RemoveType);
            badata.intList.Add(Effect);
            badata.intList.Add(DJS);
            badata.intList.Add(AutoPick);
            badata.intList.Add(Arrow);
            // Strings go to a separate list whose numbering starts at 0, so it does not matter
            // that they are appended after the ints. Only the order among the string Adds counts.
            badata.stringList.Add(Name);
            badata.stringList.Add(Description);
            badata.stringList.Add(Icon);
            badata.stringList.Add(Sound);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Requires at least twelve ints and four strings. Ints are assigned first, so a node
            // whose string list is too short still overwrites all twelve int fields before the
            // string indexer throws, leaving the row half updated.
            ID = sdata.intList[0];
            Magnet = sdata.intList[1];
            Type = sdata.intList[2];
            V1 = sdata.intList[3];
            V2 = sdata.intList[4];
            MaxTime = sdata.intList[5];
            MaxDistance = sdata.intList[6];
            RemoveType = sdata.intList[7];
            Effect = sdata.intList[8];
            DJS = sdata.intList[9];
            AutoPick = sdata.intList[10];
            Arrow = sdata.intList[11];
            Name = sdata.stringList[0];
            Description = sdata.stringList[1];
            Icon = sdata.stringList[2];
            Sound = sdata.stringList[3];
        }
    }
    /// <summary>
    /// Row with no fields of its own; the node it builds carries nothing, not even ID.
    /// </summary>
    public class Table_Jew : TableBase
    {
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            // Nothing is added to any list, so passing this node to the setData of any other class
            // in this file fails on its first read, intList[0].
            return badata;
        }

        /// <summary>
        /// Reads nothing from the node and changes nothing, so ID keeps the value it had before the
        /// call.
        /// </summary>
        override public void setData(SerializableTableNode sdata)
        {
        }
    }
    /// <summary>
    /// Same layout as Table_EXlvlup, with ints ID, NeedExp and AllExp at 0 to 2. Because the shapes
    /// match, a node built by either class loads into the other without error, so the node alone
    /// does not show which table it came from.
    /// </summary>
    public class Table_Lvup : TableBase
    {
        public int NeedExp;
        public int AllExp;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(NeedExp);
            badata.intList.Add(AllExp);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Needs at least three ints; no float or string entries are read.
            ID = sdata.intList[0];
            NeedExp = sdata.intList[1];
            AllExp = sdata.intList[2];
        }
    }
    /// <summary>
    /// Map row. The string fields are not packed in declaration order: stringList holds Name, Icon,
    /// Element, BGM, OpenDescribe, DLJCDJ, MapData, Describe, BossIcon at indices 0 to 8. intList holds 16 entries.
    /// </summary>
    public class Table_Map : TableBase
    {
        public string Name;
        public int DTile;
        public string Describe;
        public int MapTime;
        public int AddSkillLv;
        public int AddEquipLv;
        public string Icon;
        public string BossIcon;
        public string Element;
        public int Lv;
        public int BossCount;
        public int MFList;
        public string BGM;
        public int OpenId;
        public int OpenTime;
        public string OpenDescribe;
        public int IsTestMode;
        public int MapType;
        public int MapTili;
        public int MapCount;
        public int JCSLD;
        public int MJSYGBOSS;
        public string DLJCDJ;
        public string MapData;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            // The int order skips the string fields. Name and Describe are strings, so MapTime,
            // the fourth declared field, is stored at intList[2], right after DTile at 1. The
            // float list stays empty.
            badata.intList.Add(ID);
            badata.intList.Add(DTile);
            badata.intList.Add(MapTime);
            badata.intList.Add(AddSkillLv);
            badata.intList.Add(AddEquipLv);
            badata.intList.Add(Lv);
            badata.intList.Add(BossCount);
            badata.intList.Add(MFList);
            // OpenId and OpenTime sit at 8 and 9, right after MFList at 7, even though BGM, a
            // string, is declared between MFList and OpenId.
            badata.intList.Add(OpenId);
            badata.intList.Add(OpenTime);
            badata.intList.Add(IsTestMode);
            badata.intList.Add(MapType);
            badata.intList.Add(MapTili);
            badata.intList.Add(MapCount);
            badata.intList.Add(JCSLD);
            badata.intList.Add(MJSYGBOSS);
            badata.stringList.Add(Name);
            badata.stringList.Add(Icon);
            badata.stringList.Add(Element);
            badata.stringList.Add(BGM);
            badata.stringList.Add(OpenDescribe);
            badata.stringList.Add(DLJCDJ);
            badata.stringList.Add(MapData);
            badata.stringList.Add(Describe);
            badata.stringList.Add(BossIcon);
            return badata;
        }

        /// <summary>
        /// Mirrors getData: ints 0 to 15, then strings 0 to 8. The node must have at least 16 ints
        /// and 9 strings or an indexer throws.
        /// </summary>
        override public void setData(SerializableTableNode sdata)
        {
            // Ints are read before strings. A node with 16 ints but too few strings therefore has
            // all int fields, and any leading strings, already replaced when the indexer throws.
            ID = sdata.intList[0];
            DTile = sdata.intList[1];
            MapTime = sdata.intList[2];
            AddSkillLv = sdata.intList[3];
            AddEquipLv = sdata.intList[4];
            Lv = sdata.intList[5];
            BossCount = sdata.intList[6];
            MFList = sdata.intList[7];
            OpenId = sdata.intList[8];
            OpenTime = sdata.intList[9];
            IsTestMode = sdata.intList[10];
            MapType = sdata.intList[11];
            MapTili = sdata.intList[12];
            MapCount = sdata.intList[13];
            JCSLD = sdata.intList[14];
            MJSYGBOSS = sdata.intList[15];
            Name = sdata.stringList[0];
            Icon = sdata.stringList[1];
            Element = sdata.stringList[2];
            BGM = sdata.stringList[3];
            OpenDescribe = sdata.stringList[4];
            DLJCDJ = sdata.stringList[5];
            MapData = sdata.stringList[6];
            Describe = sdata.stringList[7];
            BossIcon = sdata.stringList[8];
        }
    }
    /// <summary>
    /// Tile row with one int and six strings. intList holds only ID; stringList holds Icon, Top,
    /// Bottom, Left, Right and Obstacles at 0 to 5, which matches declaration order.
    /// </summary>
    public class Table_MapTile : TableBase
    {
        public string Icon;
        public string Top;
        public string Bottom;
        public string Left;
        public string Right;
        public string Obstacles;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.stringList.Add(Icon);
            badata.stringList.Add(Top);
            badata.stringList.Add(Bottom);
            badata.stringList.Add(Left);
            badata.stringList.Add(Right);
            badata.stringList.Add(Obstacles);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Needs one int and six strings. With a short string list, ID and the strings before
            // the missing one are already overwritten when the read fails.
            ID = sdata.intList[0];
            Icon = sdata.stringList[0];
            Top = sdata.stringList[1];
            Bottom = sdata.stringList[2];
            Left = sdata.stringList[3];
            Right = sdata.stringList[4];
            Obstacles = sdata.stringList[5];
        }
    }
    /// <summary>
    /// Monster row with twenty-six ints and six strings, and no floats. Strings declared among the
    /// ints (Role, MoveData, EventList, SayData, DeadSay) are pulled out into stringList, so each
    /// following int moves up to the next free int slot.
    /// </summary>
    public class Table_Monster : TableBase
    {
        public string Name;
        public string Role;
        public int HP;
        public int Atk;
        public int Speed;
        public int AtkGap;
        public int Push;
        public int PushPro;
        public int Impale;
        public int Dodge;
        public int Parry;
        public int Crit;
        public int CritValue;
        public int BuffResist;
        public int BuffTime;
        public int Element0;
        public int Element1;
        public int Element2;
        public int Element3;
        public int Element4;
        public int Element5;
        public int MoveType;
        public string MoveData;
        public int MaxTime;
        public int MaxDistance;
        public int RemoveType;
        public int Effect;
        public string EventList;
        public int MonsterScale;
        public string SayData;
        public string DeadSay;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(HP);
            badata.intList.Add(Atk);
            badata.intList.Add(Speed);
            badata.intList.Add(AtkGap);
            badata.intList.Add(Push);
            badata.intList.Add(PushPro);
            badata.intList.Add(Impale);
            badata.intList.Add(Dodge);
            badata.intList.Add(Parry);
            badata.intList.Add(Crit);
            badata.intList.Add(CritValue);
            badata.intList.Add(BuffResist);
            badata.intList.Add(BuffTime);
            // Element0 to Element5 are consecutive, so Element k is at intList[14 + k]. For
            // example, Element3 is at 17, the index setData reads it from.
            badata.intList.Add(Element0);
            badata.intList.Add(Element1);
            badata.intList.Add(Element2);
            badata.intList.Add(Element3);
            badata.intList.Add(Element4);
            badata.intList.Add(Element5);
            badata.intList.Add(MoveType);
            // MaxTime follows MoveType directly (21 after 20) because MoveData, declared between
            // them, is a string stored at stringList[2].
            badata.intList.Add(MaxTime);
            badata.intList.Add(MaxDistance);
            badata.intList.Add(RemoveType);
            badata.intList.Add(Effect);
            // MonsterScale is appended last, at index 25 after Effect, even though EventList is
            // declared between them.
            badata.intList.Add(MonsterScale);
            badata.stringList.Add(Name);
            badata.stringList.Add(Role);
            badata.stringList.Add(MoveData);
            badata.stringList.Add(EventList);
            badata.stringList.Add(SayData);
            badata.stringList.Add(DeadSay);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Needs at least 26 ints and 6 strings. Table_ObstacleMonster nodes carry only 25
            // ints, so such a node fails here at intList[25], after the first 25 fields are
            // already set.
            ID = sdata.intList[0];
            HP = sdata.intList[1];
            Atk = sdata.intList[2];
            Speed = sdata.intList[3];
            AtkGap = sdata.intList[4];
            Push = sdata.intList[5];
            PushPro = sdata.intList[6];
            Impale = sdata.intList[7];
            Dodge = sdata.intList[8];
            Parry = sdata.intList[9];
            Crit = sdata.intList[10];
            CritValue = sdata.intList[11];
            BuffResist = sdata.intList[12];
            BuffTime = sdata.intList[13];
            Element0 = sdata.intList[14];
            Element1 = sdata.intList[15];
            Element2 = sdata.intList[16];
            Element3 = sdata.intList[17];
            Element4 = sdata.intList[18];
            Element5 = sdata.intList[19];
            MoveType = sdata.intList[20];
            MaxTime = sdata.intList[21];
            MaxDistance = sdata.intList[22];
            RemoveType = sdata.intList[23];
            Effect = sdata.intList[24];
            MonsterScale = sdata.intList[25];
            Name = sdata.stringList[0];
            Role = sdata.stringList[1];
            MoveData = sdata.stringList[2];
            EventList = sdata.stringList[3];
            SayData = sdata.stringList[4];
            DeadSay = sdata.stringList[5];
        }
    }
    /// <summary>
    /// Row with 23 ints, 3 floats and 3 strings. Speed, V1 and V2 are floats and go to floatList 0
    /// to 2; MoveSpeed is a separate int field.
    /// </summary>
    public class Table_MonsterFactory : TableBase
    {
        public string Name;
        public int Time1;
        public int Time2;
        public int MapLevel;
        public int Last;
        public float Speed;
        public int Count;
        public int MaxCount;
        public int Monster;
        public string MLayer;
        public int HP;
        public int Atk;
        public int MoveSpeed;
        public int Push;
        public int PushPro;
        public int Impale;
        public int Dodge;
        public int Parry;
        public int Crit;
        public int CritValue;
        public int BuffResist;
        public int BuffTime;
        public int Model;
        public string Rewards;
        public int MLv;
        public float V1;
        public float V2;
        public int MonsterScale;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(Time1);
            badata.intList.Add(Time2);
            badata.intList.Add(MapLevel);
            badata.intList.Add(Last);
            // Count is at 5, directly after Last at 4, because Speed, declared between them, is a
            // float.
            badata.intList.Add(Count);
            badata.intList.Add(MaxCount);
            badata.intList.Add(Monster);
            badata.intList.Add(HP);
            badata.intList.Add(Atk);
            badata.intList.Add(MoveSpeed);
            badata.intList.Add(Push);
            badata.intList.Add(PushPro);
            badata.intList.Add(Impale);
            badata.intList.Add(Dodge);
            badata.intList.Add(Parry);
            badata.intList.Add(Crit);
            badata.intList.Add(CritValue);
            badata.intList.Add(BuffResist);
            badata.intList.Add(BuffTime);
            badata.intList.Add(Model);
            badata.intList.Add(MLv);
            badata.intList.Add(MonsterScale);
            // Floats get their own list numbered from 0: Speed at 0, V1 at 1 and V2 at 2. Their
            // position relative to the int Adds does not matter.
            badata.floatList.Add(Speed);
            badata.floatList.Add(V1);
            badata.floatList.Add(V2);
            badata.stringList.Add(Name);
            badata.stringList.Add(MLayer);
            badata.stringList.Add(Rewards);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Needs at least 23 ints, 3 floats and 3 strings, read in that order. A short float
            // list throws after every int field has been overwritten.
            ID = sdata.intList[0];
            Time1 = sdata.intList[1];
            Time2 = sdata.intList[2];
            MapLevel = sdata.intList[3];
            Last = sdata.intList[4];
            Count = sdata.intList[5];
            MaxCount = sdata.intList[6];
            Monster = sdata.intList[7];
            HP = sdata.intList[8];
            Atk = sdata.intList[9];
            MoveSpeed = sdata.intList[10];
            Push = sdata.intList[11];
            PushPro = sdata.intList[12];
            Impale = sdata.intList[13];
            Dodge = sdata.intList[14];
            Parry = sdata.intList[15];
            Crit = sdata.intList[16];
            CritValue = sdata.intList[17];
            BuffResist = sdata.intList[18];
            BuffTime = sdata.intList[19];
            Model = sdata.intList[20];
            MLv = sdata.intList[21];
            MonsterScale = sdata.intList[22];
            Speed = sdata.floatList[0];
            V1 = sdata.floatList[1];
            V2 = sdata.floatList[2];
            // Name, MLayer and Rewards are the only strings, at 0 to 2.
            Name = sdata.stringList[0];
            MLayer = sdata.stringList[1];
            Rewards = sdata.stringList[2];
        }
    }
    /// <summary>
    /// Row with five ints (ID, Gold, Equiq, Type, Jindu at 0 to 4) and two strings (Describe and
    /// Param at 0 and 1). Describe is declared first but lives in the string list, so Gold is at
    /// intList[1].
    /// </summary>
    public class Table_NewPlayerReward : TableBase
    {
        public string Describe;
        public int Gold;
        public int Equiq;
        public int Type;
        public int Jindu;
        public string Param;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(Gold);
            badata.intList.Add(Equiq);
            badata.intList.Add(Type);
            badata.intList.Add(Jindu);
            badata.stringList.Add(Describe);
            badata.stringList.Add(Param);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Needs five ints and two strings. The ints are assigned first, so a short string list
            // leaves them already changed.
            ID = sdata.intList[0];
            Gold = sdata.intList[1];
            Equiq = sdata.intList[2];
            Type = sdata.intList[3];
            Jindu = sdata.intList[4];
            Describe = sdata.stringList[0];
            Param = sdata.stringList[1];
        }
    }
    /// <summary>
    /// intList holds ID and Type, and stringList holds Name and Icon, each pair at 0 and 1.
    /// </summary>
    public class Table_Obstacle : TableBase
    {
        public string Name;
        public string Icon;
        public int Type;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(Type);
            badata.stringList.Add(Name);
            badata.stringList.Add(Icon);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // A node with two ints but fewer than two strings sets ID and Type, then throws on the
            // string read.
            ID = sdata.intList[0];
            Type = sdata.intList[1];
            Name = sdata.stringList[0];
            Icon = sdata.stringList[1];
        }
    }
    /// <summary>
    /// The int layout matches the first 25 entries of Table_Monster exactly, from ID at 0 through
    /// Effect at 24. There is no MonsterScale, so this row holds 25 ints, and its six strings hold
    /// different fields from Monster's.
    /// </summary>
    public class Table_ObstacleMonster : TableBase
    {
        public string Name;
        public string Description;
        public string Icon;
        public int HP;
        public int Atk;
        public int Speed;
        public int AtkGap;
        public int Push;
        public int PushPro;
        public int Impale;
        public int Dodge;
        public int Parry;
        public int Crit;
        public int CritValue;
        public int BuffResist;
        public int BuffTime;
        public int Element0;
        public int Element1;
        public int Element2;
        public int Element3;
        public int Element4;
        public int Element5;
        public int MoveType;
        public int MaxTime;
        public int MaxDistance;
        public int RemoveType;
        public int Effect;
        public string EventList;
        public string Rewards;
        public string SRewards;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(HP);
            badata.intList.Add(Atk);
            badata.intList.Add(Speed);
            badata.intList.Add(AtkGap);
            badata.intList.Add(Push);
            badata.intList.Add(PushPro);
            badata.intList.Add(Impale);
            badata.intList.Add(Dodge);
            badata.intList.Add(Parry);
            badata.intList.Add(Crit);
            badata.intList.Add(CritValue);
            badata.intList.Add(BuffResist);
            badata.intList.Add(BuffTime);
            badata.intList.Add(Element0);
            badata.intList.Add(Element1);
            badata.intList.Add(Element2);
            badata.intList.Add(Element3);
            badata.intList.Add(Element4);
            badata.intList.Add(Element5);
            badata.intList.Add(MoveType);
            badata.intList.Add(MaxTime);
            badata.intList.Add(MaxDistance);
            badata.intList.Add(RemoveType);
            badata.intList.Add(Effect);
            // Strings are Name 0, Description 1, Icon 2, EventList 3, Rewards 4 and SRewards 5.
            // EventList sits at 3 in both this table and Table_Monster, but the other positions
            // hold different fields.
            badata.stringList.Add(Name);
            badata.stringList.Add(Description);
            badata.stringList.Add(Icon);
            badata.stringList.Add(EventList);
            badata.stringList.Add(Rewards);
            badata.stringList.Add(SRewards);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Needs at least 25 ints and 6 strings. A Table_Monster node (26 ints, 6 strings) has
            // enough entries and loads without error. Its extra MonsterScale entry is ignored, and
            // Role, MoveData, SayData and DeadSay land in Description, Icon, Rewards and SRewards.
            ID = sdata.intList[0];
            HP = sdata.intList[1];
            Atk = sdata.intList[2];
            Speed = sdata.intList[3];
            AtkGap = sdata.intList[4];
            Push = sdata.intList[5];
            PushPro = sdata.intList[6];
            Impale = sdata.intList[7];
            Dodge = sdata.intList[8];
            Parry = sdata.intList[9];
            Crit = sdata.intList[10];
            CritValue = sdata.intList[11];
            BuffResist = sdata.intList[12];
            BuffTime = sdata.intList[13];
            Element0 = sdata.intList[14];
            Element1 = sdata.intList[15];
            Element2 = sdata.intList[16];
            Element3 = sdata.intList[17];
            Element4 = sdata.intList[18];
            Element5 = sdata.intList[19];
            MoveType = sdata.intList[20];
            MaxTime = sdata.intList[21];
            MaxDistance = sdata.intList[22];
            RemoveType = sdata.intList[23];
            Effect = sdata.intList[24];
            Name = sdata.stringList[0];
            Description = sdata.stringList[1];
            Icon = sdata.stringList[2];
            EventList = sdata.stringList[3];
            Rewards = sdata.stringList[4];
            SRewards = sdata.stringList[5];
        }
    }
    /// <summary>
    /// Player row with 26 ints and 5 strings, and no floats. Skills is a string declared among the
    /// ints, so it goes to stringList[4] and does not take an int slot.
    /// </summary>
    public class Table_Player : TableBase
    {
        public string Name;
        public string Describe;
        public string Icon;
        public string Role;
        public int IsTestMode;
        public int HP;
        public int Regeneration;
        public int DEF;
        public int Speed;
        public string Skills;
        public int ADScale;
        public int ADSpeed;
        public int APScale;
        public int APSpeed;
        public int Hit;
        public int AddBlock;
        public int Crit;
        public int Repel;
        public int Impale;
        public int Spirit;
        public int CritValue;
        public int AddExp;
        public int AddGold;
        public int Lucky;
        public int B_Speed;
        public int B_Count;
        public int B_Time;
        public int B_Scale;
        public int C_Scale;
        public int OpenkPrice;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(IsTestMode);
            badata.intList.Add(HP);
            badata.intList.Add(Regeneration);
            badata.intList.Add(DEF);
            badata.intList.Add(Speed);
            // ADScale is at 6, right after Speed at 5, because Skills, declared between them, is a
            // string.
            badata.intList.Add(ADScale);
            badata.intList.Add(ADSpeed);
            badata.intList.Add(APScale);
            badata.intList.Add(APSpeed);
            badata.intList.Add(Hit);
            badata.intList.Add(AddBlock);
            badata.intList.Add(Crit);
            badata.intList.Add(Repel);
            badata.intList.Add(Impale);
            badata.intList.Add(Spirit);
            badata.intList.Add(CritValue);
            badata.intList.Add(AddExp);
            badata.intList.Add(AddGold);
            badata.intList.Add(Lucky);
            // B_Speed, B_Count, B_Time, B_Scale, C_Scale and OpenkPrice fill 20 to 25. OpenkPrice
            // is the last int, so a node must have 26 ints.
            badata.intList.Add(B_Speed);
            badata.intList.Add(B_Count);
            badata.intList.Add(B_Time);
            badata.intList.Add(B_Scale);
            badata.intList.Add(C_Scale);
            badata.intList.Add(OpenkPrice);
            badata.stringList.Add(Name);
            badata.stringList.Add(Describe);
            badata.stringList.Add(Icon);
            badata.stringList.Add(Role);
            badata.stringList.Add(Skills);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Needs at least 26 ints and 5 strings. A Table_Monster node has enough of both and
            // would load here without error, into unrelated fields.
            ID = sdata.intList[0];
            IsTestMode = sdata.intList[1];
            HP = sdata.intList[2];
            Regeneration = sdata.intList[3];
            DEF = sdata.intList[4];
            Speed = sdata.intList[5];
            ADScale = sdata.intList[6];
            ADSpeed = sdata.intList[7];
            APScale = sdata.intList[8];
            APSpeed = sdata.intList[9];
            Hit = sdata.intList[10];
            AddBlock = sdata.intList[11];
            Crit = sdata.intList[12];
            Repel = sdata.intList[13];
            Impale = sdata.intList[14];
            Spirit = sdata.intList[15];
            CritValue = sdata.intList[16];
            AddExp = sdata.intList[17];
            AddGold = sdata.intList[18];
            Lucky = sdata.intList[19];
            B_Speed = sdata.intList[20];
            B_Count = sdata.intList[21];
            B_Time = sdata.intList[22];
            B_Scale = sdata.intList[23];
            C_Scale = sdata.intList[24];
            OpenkPrice = sdata.intList[25];
            Name = sdata.stringList[0];
            Describe = sdata.stringList[1];
            Icon = sdata.stringList[2];
            Role = sdata.stringList[3];
            Skills = sdata.stringList[4];
        }
    }
    /// <summary>
    /// Row of nine Reward values and nine P values. Reward k is at intList[k] and P k is at
    /// intList[9 + k]; for example, Reward4 is at 4 and P4 at 13. ID is at 0.
    /// </summary>
    public class Table_RewardConfig : TableBase
    {
        public string Name;
        public int Reward1;
        public int Reward2;
        public int Reward3;
        public int Reward4;
        public int Reward5;
        public int Reward6;
        public int Reward7;
        public int Reward8;
        public int Reward9;
        public int P1;
        public int P2;
        public int P3;
        public int P4;
        public int P5;
        public int P6;
        public int P7;
        public int P8;
        public int P9;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(Reward1);
            badata.intList.Add(Reward2);
            badata.intList.Add(Reward3);
            badata.intList.Add(Reward4);
            badata.intList.Add(Reward5);
            badata.intList.Add(Reward6);
            badata.intList.Add(Reward7);
            badata.intList.Add(Reward8);
            badata.intList.Add(Reward9);
            badata.intList.Add(P1);
            badata.intList.Add(P2);
            badata.intList.Add(P3);
            badata.intList.Add(P4);
            badata.intList.Add(P5);
            badata.intList.Add(P6);
            badata.intList.Add(P7);
            badata.intList.Add(P8);
            badata.intList.Add(P9);
            // Name goes to stringList[0]. It is declared first but does not shift the ints,
            // because strings have their own list.
            badata.stringList.Add(Name);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Needs at least 19 ints and one string; P9, at index 18, is the last int read.
            ID = sdata.intList[0];
            Reward1 = sdata.intList[1];
            Reward2 = sdata.intList[2];
            Reward3 = sdata.intList[3];
            Reward4 = sdata.intList[4];
            Reward5 = sdata.intList[5];
            Reward6 = sdata.intList[6];
            Reward7 = sdata.intList[7];
            Reward8 = sdata.intList[8];
            Reward9 = sdata.intList[9];
            P1 = sdata.intList[10];
            P2 = sdata.intList[11];
            P3 = sdata.intList[12];
            P4 = sdata.intList[13];
            P5 = sdata.intList[14];
            P6 = sdata.intList[15];
            P7 = sdata.intList[16];
            P8 = sdata.intList[17];
            P9 = sdata.intList[18];
            Name = sdata.stringList[0];
        }
    }
    /// <summary>
    /// Skill row, the widest here, with 41 ints, 13 floats and 6 strings. AtkGap and Speed are
    /// floats in this class, while Table_Monster stores fields with the same names as ints, so the
    /// same name can sit in different lists in different tables.
    /// </summary>
    public class Table_Skill1 : TableBase
    {
        public string Name;
        public int SkillType;
        public int ArmsType;
        public string Describe;
        public string LvUpDescribe;
        public string Icon;
        public string Sound;
        public int SkillPR;
        public int RolePR;
        public int Lv;
        public int MaxLv;
        public int AtkType;
        public int CodeType;
        public int Bullet;
        public int Count;
        public int CTime;
        public int MaxB_Count;
        public int B_Count;
        public int B_Gap;
        public int F_Gap;
        public int CD;
        public int CDScale;
        public int Atk;
        public int AtkOffset;
        public float AtkGap;
        public float Speed;
        public int Element;
        public int Push;
        public int PushPro;
        public int Impale;
        public int Hp;
        public int Hit;
        public int AddBlock;
        public int Crit;
        public int CritValue;
        public int BulletScale;
        public int Buff;
        public int BuffPro;
        public int BuffTime;
        public int MaxTime;
        public int TimeScale;
        public int MaxDistance;
        public int RemoveType;
        public int Effect;
        public string EventList;
        public int NPNote;
        public float V1;
        public float V2;
        public float V3;
        public float V4;
        public float V5;
        public float V6;
        public float BV1;
        public float BV2;
        public float BV3;
        public float BV4;
        public float BV5;
        public int BackColor;
        public int AddSkill;
        override public SerializableTableNode getData()
        {
            SerializableTableNode badata = new SerializableTableNode();
            badata.intList.Add(ID);
            badata.intList.Add(SkillType);
            badata.intList.Add(ArmsType);
            badata.intList.Add(SkillPR);
            badata.intList.Add(RolePR);
            badata.intList.Add(Lv);
            badata.intList.Add(MaxLv);
            badata.intList.Add(AtkType);
            badata.intList.Add(CodeType);
            badata.intList.Add(Bullet);
            badata.intList.Add(Count);
            badata.intList.Add(CTime);
            badata.intList.Add(MaxB_Count);
            badata.intList.Add(B_Count);
            badata.intList.Add(B_Gap);
            badata.intList.Add(F_Gap);
            badata.intList.Add(CD);
            badata.intList.Add(CDScale);
            badata.intList.Add(Atk);
            badata.intList.Add(AtkOffset);
            // Atk is at 18 and AtkOffset at 19, and Element follows at 20 because AtkGap and
            // Speed, declared between them, are floats.
            badata.intList.Add(Element);
            badata.intList.Add(Push);
            badata.intList.Add(PushPro);
            badata.intList.Add(Impale);
            badata.intList.Add(Hp);
            badata.intList.Add(Hit);
            badata.intList.Add(AddBlock);
            badata.intList.Add(Crit);
            badata.intList.Add(CritValue);
            badata.intList.Add(BulletScale);
            badata.intList.Add(Buff);
            badata.intList.Add(BuffPro);
            badata.intList.Add(BuffTime);
            badata.intList.Add(MaxTime);
            badata.intList.Add(TimeScale);
            badata.intList.Add(MaxDistance);
            badata.intList.Add(RemoveType);
            badata.intList.Add(Effect);
            // NPNote, BackColor and AddSkill are the last three ints, at 38 to 40. V1 to V6 and
            // BV1 to BV5 are declared between NPNote and BackColor, but they are floats.
            badata.intList.Add(NPNote);
            badata.intList.Add(BackColor);
            badata.intList.Add(AddSkill);
            // In the float layout, AtkGap is at 0 and Speed at 1, then V k is at floatList[1 + k]
            // and BV k at floatList[7 + k]. For example, V6 is at 7 and BV1 at 8.
            badata.floatList.Add(AtkGap);
            badata.floatList.Add(Speed);
            badata.floatList.Add(V1);
            badata.floatList.Add(V2);
            badata.floatList.Add(V3);
            badata.floatList.Add(V4);
            badata.floatList.Add(V5);
            badata.floatList.Add(V6);
            badata.floatList.Add(BV1);
            badata.floatList.Add(BV2);
            badata.floatList.Add(BV3);
            badata.floatList.Add(BV4);
            badata.floatList.Add(BV5);
            // Strings are Name 0, Describe 1, LvUpDescribe 2, Icon 3, Sound 4 and EventList 5.
            badata.stringList.Add(Name);
            badata.stringList.Add(Describe);
            badata.stringList.Add(LvUpDescribe);
            badata.stringList.Add(Icon);
            badata.stringList.Add(Sound);
            badata.stringList.Add(EventList);
            return badata;
        }

        override public void setData(SerializableTableNode sdata)
        {
            // Needs at least 41 ints, 13 floats and 6 strings, read in that order. A short list
            // throws only after all fields from the earlier lists are overwritten.
            ID = sdata.intList[0];
            SkillType = sdata.intList[1];
            ArmsType = sdata.intList[2];
            SkillPR = sdata.intList[3];
            RolePR = sdata.intList[4];
            Lv = sdata.intList[5];
            MaxLv = sdata.intList[6];
            AtkType = sdata.intList[7];
            CodeType = sdata.intList[8];
            Bullet = sdata.intList[9];
            Count = sdata.intList[10];
            CTime = sdata.intList[11];
            MaxB_Count = sdata.intList[12];
            B_Count = sdata.intList[13];
            B_Gap = sdata.intList[14];
            F_Gap = sdata.intList[15];
            CD = sdata.intList[16];
            CDScale = sdata.intList[17];
            Atk = sdata.intList[18];
            AtkOffset = sdata.intList[19];
            Element = sdata.intList[20];
            Push = sdata.intList[21];
            PushPro = sdata.intList[22];
            Impale = sdata.intList[23];
            Hp = sdata.intList[24];
            Hit = sdata.intList[25];
            AddBlock = sdata.intList[26];
            Crit = sdata.intList[27];
            CritValue = sdata.intList[28];
            BulletScale = sdata.intList[29];
            Buff = sdata.intList[30];
            BuffPro = sdata.intList[31];
            BuffTime = sdata.intList[32];
            MaxTime = sdata.intList[33];
            TimeScale = sdata.intList[34];
            MaxDistance = sdata.intList[35];
            RemoveType = sdata.intList[36];
            Effect = sdata.intList[37];
            NPNote = sdata.intList[38];
            BackColor = sdata.intList[39];
            AddSkill = sdata.intList[40];
            // Floats are read back at the same offsets getData used, so changing the V or BV run
            // means updating both blocks together.
            AtkGap = sdata.floatList[0];
            Speed = sdata.floatList[1];
            V1 = sdata.floatList[2];
            V2 = sdata.floatList[3];
            V3 = sdata.floatList[4];
            V4 = sdata.floatList[5];
            V5 = sdata.floatList[6];
            V6 = sdata.floatList[7];
            BV1 = sdata.floatList[8];
            BV2 = sdata.floatList[9];
            BV3 = sdata.floatList[10];
            BV4 = sdata.floatList[11];
            BV5 = sdata.floatList[12];
            Name = sdata.stringList[0];
            Describe = sdata.stringList[1];
            LvUpDescribe = sdata.stringList[2];
            Icon = sdata.stringList[3];
            Sound = sdata.stringList[4];
            EventList = sdata.stringList[5];
        }
    }

}
