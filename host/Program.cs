using System;
using System.Globalization;
using System.Threading;
using HotBag;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game: builds the scene, adds ILManager, runs frames, and takes one
/// command a line from stdin: show, scene, export, click NAME, type NAME TEXT, slide NAME VALUE, touch X Y, release, step N, quit.
/// </summary>
public static class Program
{
	static GameObject scene;

	public static GameObject Boot()
	{
		GameObject ui = new GameObject("UIRoot");
		scene = new GameObject("SceneRoot");
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		GameObject sound = new GameObject("Sound");
		GameObject go = new GameObject("ILManager");
		ILManager il = go.AddComponent<ILManager>();
		il.uiRoot = ui;
		il.sceneRoot = scene;
		il.soundRoot = sound;
		return ui;
	}

	public static void Main()
	{
		GameCommon.onmsg = msg => Console.WriteLine("msg: " + msg);
		GameObject ui = Boot();
		Run(30);
		Console.WriteLine(Engine.Dump(ui));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			bool done = true;
			switch (w[0])
			{
				case "quit": return;
				case "show": Console.WriteLine(Engine.Dump(ui)); continue;
				case "scene": ShowScene(); continue;
				case "export": Export(); continue;
				case "click": done = w.Length > 1 && Engine.Click(w[1]); break;
				case "type": done = w.Length > 2 && Engine.Type(w[1], w[2]); break;
				case "slide": done = w.Length > 2 && Engine.Slide(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
				case "touch": Engine.Touch(float.Parse(w[1]), float.Parse(w[2])); break;
				case "release": Engine.Release(); break;
				case "step": Run(w.Length > 1 ? int.Parse(w[1]) : 60); continue;
				default: Console.WriteLine("commands: show, scene, export, click NAME, type NAME TEXT, slide NAME VALUE, touch X Y, release, step N, quit"); continue;
			}
			if (!done) Console.WriteLine("no active " + (w.Length > 1 ? w[1] : "node"));
			Run(30);
			if (Engine.QuitRequested)
			{
				Console.WriteLine("the game quit");
				return;
			}
		}
	}

	/// <summary>Writes the loaded tables to the serialized file that table mode 3 reads.</summary>
	static void Export()
	{
		if (hotfix.TableData.getTableList(hotfix.TableNames.list[0]) == null)
		{
			Console.WriteLine("the tables are not loaded yet: log in first");
			return;
		}
		string path = HotBagConfig.DataPath + hotfix.Common.tableconfig;
		GameSaveData.saveTable(path, hotfix.TableLogic.exportTableData());
		Console.WriteLine("tables written to " + path);
	}

	/// <summary>The battle's objects: each active one under the scene root, with its position.</summary>
	static void ShowScene()
	{
		for (int i = 0; i < scene.transform.childCount; i++)
		{
			GameObject g = scene.transform.GetChild(i).gameObject;
			if (g.activeInHierarchy) Console.WriteLine(g.name + " " + g.transform.position);
		}
	}

	/// <summary>Runs frames at 60 a second, and on until the server has answered.</summary>
	static void Run(int frames)
	{
		for (int i = 0; i < frames || Engine.Busy && i < 600; i++)
		{
			// As Unity does, an error in the game's code is logged and the frames go on.
			try { Engine.Frame(); }
			catch (Exception e) { Console.WriteLine("error: " + e); }
			Thread.Sleep(16);
		}
	}
}
