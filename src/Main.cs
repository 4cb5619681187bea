/*
 * Boots the hotfix layer and then drives it. start attaches the view, scene and sound systems to
 * the host's roots, points Http and table loading at their sources, registers the screen
 * controllers and opens the login screen. update forwards frame time to views, messages and sound;
 * fixedUpdate forwards physics time to views only.
 */
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// The hotfix entry class that ILManager calls: start once, then update each frame and
	/// fixedUpdate each physics step.
	/// </summary>
	public class Main
	{
		public static void start()
		{
			// The roots are set before any controller is registered or opened.
			FView.setRoot(ILManager.Instance.uiRoot);
			FScene.setRoot(ILManager.Instance.sceneRoot);
			FSound.init(ILManager.Instance.soundRoot);
			Http.init(GameCommon.url);
			TableLoading.init(GameCommon.res);

			FView.register(new Ctrl_Login());
			FView.register(new Ctrl_Black());
			FView.register(new Ctrl_Home());
			FView.register(new Ctrl_Job());
			FView.register(new Ctrl_Hero());
			FView.register(new Ctrl_JobInfo());
			FView.register(new Ctrl_Equip());
			FView.register(new Ctrl_EquipCK());
			FView.register(new Ctrl_EquipContrast());
			FView.register(new Ctrl_EquipPropertyDir());
			FView.register(new Ctrl_Tooltip());
			FView.register(new Ctrl_Employ());
			FView.register(new Ctrl_EmployGet());
			FView.register(new Ctrl_News());
			FView.register(new Ctrl_NewsServerClose());
			FView.register(new Ctrl_AddTili());
			FView.register(new Ctrl_Loading());
			FView.register(new Ctrl_GameSetting());
			FView.register(new Ctrl_ServerClose());
			FView.register(new Ctrl_Level());
			FView.register(new Ctrl_LevelInfo());
			FView.register(new Ctrl_Battle());
			FView.register(new Ctrl_Yaogan());
			FView.register(new Ctrl_Kaiju());
			FView.register(new Ctrl_SuperSkill());
			FView.register(new Ctrl_Lose());
			FView.register(new Ctrl_Win());
			FView.register(new Ctrl_Lvup());
			FView.register(new Ctrl_MagicBox());
			FView.register(new Ctrl_GoldBox());
			FView.register(new Ctrl_Pause());
			FView.register(new Ctrl_HeroLvUp());
			FView.register(new Ctrl_LevelGet());
			FView.register(new Ctrl_SaveDataTip());

			// Ctrl_Login is registered above, so opening it by name here finds it.
			FView.open("Ctrl_Login");
		}

		public static void update(float deltaTime)
		{
			FView.run(deltaTime);
			MsgManager.run(deltaTime);
			FSound.run(deltaTime);
		}

		public static void fixedUpdate(float deltaTime)
		{
			// Messages and sound advance only in update; physics steps reach the views alone.
			FView.fixedrun(deltaTime);
		}
	}
}
