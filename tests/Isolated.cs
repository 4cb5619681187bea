using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test body in a load context of its own, with fresh copies of the game's assemblies,
/// so each test starts the game from nothing as the program does.
/// </summary>
public class Isolated : AssemblyLoadContext
{
	static readonly string[] fresh = { "Tests", "host", "hotfix", "main", "UnityEngine", "GameServer", "LitJson" };

	protected override Assembly Load(AssemblyName name)
	{
		if (Array.IndexOf(fresh, name.Name) < 0) return null;
		return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
	}

	public static void Run(Action body)
	{
		Assembly tests = new Isolated().LoadFromAssemblyPath(typeof(Isolated).Assembly.Location);
		MethodBase method = tests.ManifestModule.ResolveMethod(body.Method.MetadataToken);
		try
		{
			method.Invoke(null, null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}
}
