/*
 * Two tools built on the row types and the loaded tables. createTableGetSetData reflects over a
 * row type's public fields and logs C# source text for its getData and setData bodies, grouped
 * into int, float and string lists so that the indices line up. exportTableData walks
 * TableNames.list, takes each loaded table from TableData, and collects every row's getData result
 * into a SerializableTableAll, the same type addAllTableDatasAsync2 reads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace hotfix {
    public class TableLogic {

        public static void createTableGetSetData(TableBase table)
        {

            string text1 = "";
            string text2 = "";

            Type type2 = table.GetType();
            FieldInfo[] finfos = type2.GetFields();

            Debug.Log(type2.Name);

            List<string> intS = new List<string>();
            List<string> floatS = new List<string>();
            List<string> stringS = new List<string>();
            // Fields of other types, such as double or the inherited JsonData data, are left out
            // of the generated code. ID is included because GetFields also returns inherited
            // public fields.
            for (int i = 0; i < finfos.Length; i++)
            {
                if (finfos[i].FieldType == typeof(int))
                {
                    intS.Add (finfos[i].Name);
                }else if (finfos[i].FieldType == typeof(float))
                {
                    floatS.Add( finfos[i].Name);
                }else if (finfos[i].FieldType == typeof(string))
                {
                    stringS.Add(finfos[i].Name);
                }
            }

            // text2 is the getData body and text1 the setData body. Each field's index is its
            // position within its type group; for example, int fields ID and Gold give "ID =
            // sdata.intList[0];" and "Gold = sdata.intList[1];".
            for (int i = 0; i < intS.Count; i++)
            {
                text2+= "sdata.intList.Add(" + intS[i] + ");\n";
            }
            text2 +=  "\n" ;

            for (int i = 0; i < floatS.Count; i++)
            {
                text2 += "sdata.floatList.Add(" + floatS[i] + ");\n";
            }
            text2 += "\n";

            for (int i = 0; i < stringS.Count; i++)
            {
                text2 += "sdata.stringList.Add(" + stringS[i] + ");\n";
            }


            for (int i = 0; i < intS.Count; i++)
            {
                text1 += intS[i] + " = sdata.intList["+i.ToString()+"];\n";
            }
            text1 += "\n";

            for (int i = 0; i < floatS.Count; i++)
            {
                text1 += floatS[i] + " = sdata.floatList[" + i.ToString() + "];\n";
            }
            text1 += "\n";

            for (int i = 0; i < stringS.Count; i++)
            {
                text1 += stringS[i] + " = sdata.stringList[" + i.ToString() + "];\n";
            }

            // The text is only written to the Unity log; nothing is compiled or saved.
            Debug.Log(text2);
            Debug.Log(text1);
        }



        public static SerializableTableAll exportTableData()
        {
            SerializableTableAll saveT = new SerializableTableAll();
            string tablename;
            for (int i=0;i< TableNames.list.Count; i++)
            {
                tablename = TableNames.list[i];

                SerializableTable saveTable = new SerializableTable();
                saveTable.key = tablename;

                // Every listed table must already be loaded, since a null list here throws at
                // list.Count.
                List<TableBase> list = TableData.getTableList(tablename);
                for (int j = 0; j < list.Count; j++)
                {
                    // A row whose class does not override getData adds a null node.
                    saveTable.nodelist.Add(list[j].getData());
                }

                saveT.tablelist.Add(saveTable);
            }
            return saveT;
        }


    }
}
