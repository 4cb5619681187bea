using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads the hotfix assembly by name and drives its entry class hotfix.Main: start once, then
/// update each frame and fixedUpdate each physics step. Hotfix code runs its coroutines here.
/// </summary>
public class ILManager : MonoBehaviour
{
	public static ILManager Instance;

	public GameObject uiRoot;
	public GameObject sceneRoot;
	public GameObject soundRoot;

	private Action<float> update;
	private Action<float> fixedUpdate;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Type main = Assembly.Load("hotfix").GetType("hotfix.Main");
		update = (Action<float>)Delegate.CreateDelegate(typeof(Action<float>), main.GetMethod("update"));
		fixedUpdate = (Action<float>)Delegate.CreateDelegate(typeof(Action<float>), main.GetMethod("fixedUpdate"));
		((Action)Delegate.CreateDelegate(typeof(Action), main.GetMethod("start")))();
	}

	/// <summary>The screens run in real time, also while the battle is paused.</summary>
	void Update()
	{
		update(Time.unscaledDeltaTime);
	}

	void FixedUpdate()
	{
		fixedUpdate(Time.fixedDeltaTime);
	}

	public void DoCoroutine(IEnumerator routine)
	{
		StartCoroutine(routine);
	}
}
