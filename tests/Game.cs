using System;
using System.IO;
using GameServer;
using HotBag;
using UnityEngine;
using Xunit;

/// <summary>
/// The game as a player meets it, inside an Isolated test body: the server stand-in on a free
/// loopback port, the client started as host starts it, clicks and typing, and frames stepped
/// until the server has answered.
/// </summary>
public class Game
{
	public Server server;
	public GameObject ui;

	/// <summary>dataPath: the folder of the local files, new and empty when null.</summary>
	public Game(int channel = 0, Server server = null, string dataPath = null)
	{
		this.server = server ?? new Server();
		int port = this.server.Port > 0 ? this.server.Port : this.server.Start();
		GameCommon.url = GameCommon.res = "http://127.0.0.1:" + port + "/";
		GameCommon.channel = channel;
		HotBagConfig.DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N")) + "/";
		ui = Program.Boot();
		Idle();
	}

	/// <summary>Steps frames until no request is in flight, then a few more.</summary>
	public void Idle(int frames = 10)
	{
		Engine.Step(1);
		Assert.True(Engine.RunUntil(() => !Engine.Busy, 2000), "the server did not answer");
		Engine.Step(frames);
	}

	public void Click(string name)
	{
		Assert.True(Engine.Click(name), "no active button " + name + " in\n" + Screen);
		Idle();
	}

	public void Type(string name, string text)
	{
		Assert.True(Engine.Type(name, text), "no active input " + name);
	}

	/// <summary>Whether a node of that name is active.</summary>
	public bool Shows(string name)
	{
		return Engine.Find(name) != null;
	}

	/// <summary>The text of the first active node of that name.</summary>
	public string Text(string name)
	{
		return Engine.Find(name).GetComponent<UnityEngine.UI.Text>().text;
	}

	public string Screen
	{
		get { return Engine.Dump(ui); }
	}

	public bool IsOpen(string view)
	{
		hotfix.ViewBase v = hotfix.FView.getView(view);
		return v != null && v.isOpen;
	}

	/// <summary>Logs in by uid on channel 0 and waits for the home screen.</summary>
	public void Login(string uid = "player1")
	{
		Type("InputField1", uid);
		Click("Button1");
		Assert.True(Engine.RunUntil(() => IsOpen("Ctrl_Home"), 600), "home did not open:\n" + Screen);
		Idle();
	}
}
