/*
 * Static audio player that plays every clip as its own AudioSource added to the root set by init;
 * nothing plays before init. At most one looping music node is kept, at volume1. One-shot sounds
 * at volume2 go into soundlist. run, called each frame, destroys the sources that have stopped and
 * clears framelist, which playFrameSound uses to skip a clip already started since the last run. A
 * clip that fails to load is not tracked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace hotfix
{
	/// <summary>
	/// 音乐播放工具类
	/// 支持单独播放音乐、单独播放音效
	/// </summary>
	public class FSound
	{
		static GameObject root = null;

		static float volume1 = 1f;
		static float volume2 = 1f;
		static SoundNode music = null;

		static List<SoundNode> soundlist = new List<SoundNode>();
		static List<SoundNode> framelist = new List<SoundNode> ();

		public static void init(GameObject go)
		{
			FSound.root = go;
		}

		/// <summary>
		/// 每帧执行
		/// 负责定期回收音效节点
		/// </summary>
		/// <param name="deltaTime">Delta time.</param>
		public static void run(float deltaTime)
		{
			// Clearing framelist here marks the frame boundary for the duplicate check in
			// playFrameSound.
			framelist.Clear ();
			// Walking backwards keeps the indices valid while finished nodes are removed.
			for (int i = soundlist.Count - 1; i >= 0; i--) {
				if (!soundlist [i].audioSource.isPlaying) {
					soundlist[i].Destroy ();
					soundlist.RemoveAt (i);
				}

			}
		}

		/// <summary>
		/// Clamps the value to 0..1 (for example, 1.5 becomes 1) and applies it to the current
		/// music at once.
		/// </summary>
		public static void changeVolume1(float value)
		{
			if (value < 0)
				value = 0;
			if (value > 1)
				value = 1;
			
			volume1 = value;
			if (music != null) {
				music.audioSource.volume = value;
			}
		}



		public static void changeVolume2(float value)
		{
			if (value < 0)
				value = 0;
			if (value > 1)
				value = 1;
			// Only sounds started after this call use the new volume; sources already playing keep
			// theirs.
			volume2 = value;
		}

		/// <summary>
		/// 播放bgm
		/// </summary>
		public static void playMusic(string abname, string clipname)
        {
            if (root == null)
                return;
			
			// Empty names leave the current music playing.
			if (abname == "" || clipname == "")
				return;
			
			//判断当前音乐是否与传入的曲目相同
			//相同就不需要重播了
			if (music != null) {
				if (music.abname == abname && music.clipname == clipname)
					return;
				
				// The old track is destroyed even when the new clip then fails to load.
				music.Destroy ();
				music = null;
			}
			
			SoundNode sn = SoundNode.PlayName (abname, clipname, root, true, volume1);
			// If the clip fails to load, music stays null, so a later call with the same names
			// tries again.
			if (sn.audioSource != null) 
			{
				music = sn;
			}
        }

		public static void stopMusic()
		{
			if (music != null) {
				music.Destroy ();
				music = null;
			}
		}

		/// <summary>
		/// 播放音效
		/// </summary>
		public static void playSound(string abname, string clipname)
        {
            if (root == null)
                return;
            SoundNode sn = SoundNode.PlayName(abname, clipname, root, false, volume2);
            if (sn.audioSource != null)
            {
                soundlist.Add (sn);
            }
        }

		/// <summary>
		/// 在同一帧的时候, 播放音效
		/// 会过滤掉重复的音效
		/// </summary>
		public static void playFrameSound(string abname, string clipname)
		{
			// Clips that fail to load are not added to framelist, so a repeat within the same
			// frame tries to load them again.
			if (root == null)
				return;

			for (int i = 0; i < framelist.Count; i++) 
			{
				if (framelist[i].abname == abname && framelist[i].clipname == clipname)
					return;
			}

			SoundNode sn = SoundNode.PlayName(abname, clipname, root, false, volume2);
			if (sn.audioSource != null)
			{
				soundlist.Add (sn);
				framelist.Add (sn);
			}
		}



	}


	class SoundNode
	{
		public AudioSource audioSource = null;
		public string abname;
		public string clipname;

		/// <summary>
		/// Always returns a node. audioSource stays null when no clip loads, and callers use that
		/// to decide whether to keep the node.
		/// </summary>
		public static SoundNode PlayName(string abname, string clipname, GameObject go, bool loop, float volume)
		{
            SoundNode sn = new SoundNode();
            sn.abname = abname;
            sn.clipname = clipname;
			AudioClip ac = Res.getAudio (abname, clipname);
            if (ac != null)
            {
				sn.audioSource = go.AddComponent<AudioSource> ();
				sn.audioSource.loop = loop;
				sn.audioSource.volume = volume;
				sn.audioSource.clip = ac;
                sn.audioSource.Play();
            }
            return sn;
        }

		public void Destroy()
		{
			if (this.audioSource != null) 
			{
				UnityEngine.Object.Destroy (this.audioSource);
			}
		}
			
	}

}
