/*
 * Loads rows of JSON game tables into typed row objects and keeps them in a static registry keyed
 * by table name. TableBase.format copies one JSON row into the matching public fields by
 * reflection, using a header array that gives the field name for each column position. getData and
 * setData convert a row to and from a SerializableTableNode for the serialized path. TableData
 * drives loading: for each name in TableNames.list it asks createTable for the row class, fills
 * each row with format or setData, and stores the rows in a TableDataNode. Lookups scan that
 * shared list by table name and then by ID, so tables must be loaded before getTableList or
 * getTableData are called.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using System.Collections;

namespace hotfix{

    //表格基类（各个具体的表格类都继承自它。）

    //这个类的作用是，把Json表格的数据存储到这个类里面。形成程序可以访问的一个表格类。

    public class TableBase
    {

        /// <summary>
        /// The raw JSON row this object was built from; format stores it even when it then rejects
        /// the row because the column counts differ.
        /// </summary>
        public JsonData data;

        /// <summary>
        /// Row key used by TableData.getTableData. format fills it like any other int field when
        /// the header has a column named ID, and it is the first int in every subclass's serialized
        /// node.
        /// </summary>
        public int ID;

        //把Json表格数据data 存储到这个表格类实例对象里。
        //head是表头，head的作用是，把json字段名字和TableBase类中的字段名字关联起来。
        public virtual void format(JsonData data, JsonData head)
        {
            this.data = data;
            // A row whose column count differs from the header count keeps all fields at their
            // defaults and raises no error; for example, a header of 5 names and a row of 4 values
            // sets nothing.
            if (data.Count != head.Count) return;

            Type type = this.GetType();
            // GetFields returns the public fields of the runtime subclass, including the inherited
            // ID and data, so a subclass only has to declare public fields named like its headers.
            FieldInfo[] finfos = type.GetFields();


            string headStr;
            // Columns are matched by position: head[i] names the field and data[i] holds its
            // value. For example, head ["ID","Name"] with row [7,"Fire"] sets ID to 7 and Name to
            // "Fire".
            for (int i = 0; i < head.Count; i++)
            {
                headStr = head[i].ToString();

                //搜索一下，当前对象，有没有表头对应的字段。
                //找到表头对应的字段后，会设置当前对象对应的字段的值。把json对应的值写入对象的对应字段的值。
                //无法赋值到字段，那些表头多余的数据，被忽略了。
                for (int j = 0; j < finfos.Length; j++)
                {
                    // Null cells are skipped, so the field keeps its default of 0 or null. A
                    // header with no field of that name is ignored.
                    if (finfos[j].Name == headStr && data[i] != null)
                    {

                        //把json 数据赋值到 字段成员变量上。
                        //字段是什么类型，就需要使用对应的类型转换方法。
                        //设置到相应的字段后，就自动的被保存到了当前这个对象中。

                        if (finfos[j].FieldType == typeof(int))
                        {
                            // The value goes through ToString before parsing, so a JSON number 12
                            // and a string "12" both give 12. Text that is not an integer, or is
                            // out of int range, throws from Convert.ToInt32.
                            finfos[j].SetValue(this, Convert.ToInt32(data[i].ToString()));
                        }
                        else if (finfos[j].FieldType == typeof(double))
                        {
                            finfos[j].SetValue(this, Convert.ToDouble(data[i].ToString()));
                        }
                        else if (finfos[j].FieldType == typeof(float))
                        {
                            // float.Parse also uses the current culture, with the same effect on
                            // decimal separators.
                            finfos[j].SetValue(this, float.Parse(data[i].ToString()));
                        }
                        else if (finfos[j].FieldType == typeof(string))
                        {
                            finfos[j].SetValue(this, data[i].ToString());
                        }
                        else
                        {
                            // A header that matches a field of any other type, including the
                            // JsonData field data, stops the whole load with this exception.
                            throw new Exception("表格数据中有无效类型（非 int string double float)");
                        }
                    }
                }



            }
        }

        //把从Json表格中读入到各个表格类型对象中的数据，转存为可以被序列化的数据类型。
        public virtual SerializableTableNode getData()
        {
            // The base row has no fields of its own to save, so it returns null; each subclass
            // overrides this and setData with a matching positional layout.
            return null;
        }

        //把使用 SerializableTableNode 存储的数据，赋值到 表格类实例对象中。
        public virtual void setData(SerializableTableNode sdata)
        {

        }

    }



    //表格的总数据体。
    //Json表格数据被读入后，内部的组织和管理结构。
    public class TableData {

        /// <summary>
        /// Shared by every loader and lookup; each entry is one table, and lookups return the first
        /// entry whose name matches.
        /// </summary>
        static List<TableDataNode> tables = new List<TableDataNode>();

        //一次性读入 整个 表格 数据。
        public static void addAllTableDatas(JsonData data, JsonData head)
        {
            string tablename;
            // Synchronous version that loads every table in one call. Unlike the coroutine
            // versions, it does not clear tables first, so loading twice leaves two entries per
            // name and lookups keep using the first.
            for (int i = 0; i < TableNames.list.Count; i++)
            {
                tablename = TableNames.list[i];
                // data and head are JSON objects keyed by table name: each entry of data is an
                // array of rows, and each entry of head is that table's header array.
                JsonData d1 = data[tablename];
                JsonData d2 = head[tablename];
                addTableDatas(tablename, d1, d2);
            }
        }

        /// <summary>
        /// Coroutine version of the JSON load. It clears the registry, then loads one table per
        /// resumption, so a long load is spread over frames while info reports progress.
        /// </summary>
        public static System.Collections.IEnumerator addAllTableDatasAsync(JsonData data, JsonData head ,Action<int> callback ,LoadInfo info)
        {
            tables.Clear();
            info.max = TableNames.list.Count;
            // info.state is 1 while loading and 2 when done; index is 1-based, so after the third
            // table index is 3 out of max.
            info.state = 1;
            for (int i=0;i< TableNames.list.Count; i++)
            {
                string tablename = TableNames.list[i];
                JsonData d1 = data[tablename];
                JsonData d2 = head[tablename];
                info.index = i + 1;
                info.tablename = tablename;
                TableData.addTableDatas(tablename,d1,d2);
                // Yielding null resumes on the next frame when this runs as a Unity coroutine, and
                // progress for the current table is visible during that pause.
                yield return null;
            }

            info.state = 2;
            // 0 is the success code passed to the caller's callback; it is only reached if no
            // table threw.
            callback(0);
        }

        /// <summary>
        /// Same flow as addAllTableDatasAsync, but it reads from an already deserialized
        /// SerializableTableAll and matches each name in TableNames.list to an entry by key.
        /// </summary>
        public static System.Collections.IEnumerator addAllTableDatasAsync2(SerializableTableAll alltable,Action<int> callback, LoadInfo info)
        {
            tables.Clear();
            info.max = TableNames.list.Count;
            info.state = 1;
            for (int i = 0; i < TableNames.list.Count; i++)
            {
                string tablename = TableNames.list[i];
                SerializableTable tdata = null;
                // Linear search for the entry whose key equals the name; the first match wins.
                for (int j=0;j< alltable.tablelist.Count; j++)
                {
                    if (alltable.tablelist[j].key == tablename)
                    {
                        tdata = alltable.tablelist[j];
                        break;
                    }
                }
                
                info.index = i + 1;
                info.tablename = tablename;

                // A name with no entry in the file gets no TableDataNode, so getTableList later
                // returns null for it.
                if (tdata != null)
                {
                    TableData.addTableDatas2(tablename, tdata);
                }

                yield return null;
                tdata = null;
            }
            info.state = 2;
            callback(0);
        }


        //读入一个表格 对整个表格数据结构的更新
        public static void addTableDatas(string tablename, JsonData data , JsonData head)
        {
            TableDataNode node = new TableDataNode();
            node.name = tablename;
            node.data = new List<TableBase>();
            // The node is registered before its rows are built, so if a row throws, a partly
            // filled table stays in the registry.
            tables.Add(node);

            //一个一个的入栈；
            for (int i = 0; i < data.Count; i++)
            {
                
                // Each row gets its own instance from createTable, and every row of the table
                // shares the same head.
                TableBase tb = createTable(tablename);
                tb.format(data[i], head);

                node.data.Add(tb);

            }

        }


        //从序列化的表格类数据结构恢复出Json数据表的类数据结构。也就是 把序列化的类格式 反过来 生成我们需要的格式。
        public static void addTableDatas2(string tablename,SerializableTable tdata)
        {
            // Mirror of addTableDatas for the serialized path: each row's setData reads its fields
            // back from the positional lists that getData wrote.
            TableDataNode node = new TableDataNode();
            node.name = tablename;
            node.data = new List<TableBase>();
            tables.Add(node);

            //一个一个的入栈；
            for (int i = 0; i < tdata.nodelist.Count; i++)
            {

                TableBase tb = createTable(tablename);

                tb.setData(tdata.nodelist[i]);

                node.data.Add(tb);

            }
        }

        //根据表格名字，获取整张表格的表格类 对象集合。
        public static List<TableBase> getTableList(string tablename)
        {
            // Returns the stored list itself, so changes the caller makes are seen by every later
            // lookup. Null means the name was never loaded.
            for (int i=0;i< tables.Count; i++)
            {
                if (tables[i].name == tablename)
                    return tables[i].data;
            }

            return null;
        }

        //根据表格名字和表格ID，获取一个具体的表格类对象。（一行数据）
        public static TableBase getTableData(string tablename, int key)
        {
            // Two linear scans: first for the table by name, then for the row by ID. For example,
            // getTableData(TableNames.Table_Buff, 3) returns the first Buff row whose ID is 3, or
            // null if the table or the ID is absent.
            TableDataNode list=null;
            for (int i=0;i< tables.Count; i++)
            {
                if (tables[i].name == tablename) {
                    list = tables[i];
                    break; 
                }
            }
            if (list == null) return null;
            for (int i=0;i< list.data.Count; i++)
            {
                if (list.data[i].ID == key)
                {
                    return list.data[i];
                }
            }
            return null;
        }
        
        //根据表格名字，创建具体的表格类。
        public static TableBase createTable(string tablename)
        {
            TableBase tb;

            //构造没一个表格的表格类实例。
            switch (tablename)
            {
                case TableNames.Table_Buff:
                    tb = new Table_Buff();
                    break;
                case TableNames.Table_Bullet:
                    tb = new Table_Bullet();
                    break;
                case TableNames.Table_Effect:
                    tb = new Table_Effect();
                    break;
                case TableNames.Table_Equip:
                    tb = new Table_Equip();
                    break;
                case TableNames.Table_EquipMF:
                    tb = new Table_Equip();
                    break;
                case TableNames.Table_EquipLF:
                    tb = new Table_Equip();
                    break;
                case TableNames.Table_EquipXG:
                    tb = new Table_EquipXG();
                    break;
                case TableNames.Table_Event:
                    tb = new Table_Event();
                    break;
                case TableNames.Table_Item:
                    tb = new Table_Item();
                    break;
                case TableNames.Table_Lvup:
                    tb = new Table_Lvup();
                    break;
                case TableNames.Table_Map:
                    tb = new Table_Map();
                    break;
                case TableNames.Table_MapTile:
                    tb = new Table_MapTile();
                    break;
                case TableNames.Table_Monster:
                    tb = new Table_Monster();
                    break;
                case TableNames.Table_MonsterFactory:
                    tb = new Table_MonsterFactory();
                    break;
                case TableNames.Table_Obstacle:
                    tb = new Table_Obstacle();
                    break;
                case TableNames.Table_ObstacleMonster:
                    tb = new Table_ObstacleMonster();
                    break;
                case TableNames.Table_Player:
                    tb = new Table_Player();
                    break;
                case TableNames.Table_RewardConfig:
                    tb = new Table_RewardConfig();
                    break;
                case TableNames.Table_Skill1:
                    tb = new Table_Skill1();
                    break;
                case TableNames.Table_Skill2:
                    tb = new Table_Skill2();
                    break;
                case TableNames.Table_AddPower:
                    tb = new Table_AddPower();
                    break;
                case TableNames.Table_NewPlayerReward:
                    tb = new Table_NewPlayerReward();
                    break;
                case TableNames.Table_Employ:
                    tb = new Table_Employ();
                    break;
                case TableNames.Table_Evolution:
                    tb = new Table_Evolution();
                    break;
                case TableNames.Table_EXlvlup:
                    tb = new Table_EXlvlup();
                    break;
                default:
                    tb = new TableBase();
                    break;

            }
            return tb;
        }



    }

    //一个表格中  格子数据的集合。
    public class TableDataNode
    {
        /// <summary>
        /// One loaded table: its name key and its rows in file order.
        /// </summary>
        public string name;
        public List<TableBase> data;
    }

}
