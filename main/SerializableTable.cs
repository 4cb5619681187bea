using System;
using System.Collections.Generic;

/// <summary>One table row packed by type, in the order each table's getData writes it.</summary>
[Serializable]
public class SerializableTableNode
{
	public List<int> intList = new List<int>();
	public List<float> floatList = new List<float>();
	public List<string> stringList = new List<string>();
}

[Serializable]
public class SerializableTable
{
	public string key;
	public List<SerializableTableNode> nodelist = new List<SerializableTableNode>();
}

[Serializable]
public class SerializableTableAll
{
	public List<SerializableTable> tablelist = new List<SerializableTable>();
}
