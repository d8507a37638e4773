using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in, PlayerPrefs and the account session are shared by every test.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts with an empty scene and PlayerPrefs, and reads what the scripts log.</summary>
public abstract class EngineTest : IDisposable
{
	private readonly StringWriter log = new StringWriter ();
	private readonly TextWriter synchronizedLog;
	private readonly TextWriter console = Console.Out;

	protected EngineTest ()
	{
		Engine.Clear ();
		PlayerPrefs.DeleteAll ();
		synchronizedLog = TextWriter.Synchronized (log);
		Console.SetOut (synchronizedLog);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}

	// What the scripts have logged; the account classes log from other threads.
	protected string Log ()
	{
		lock (synchronizedLog) return log.ToString ();
	}

	protected static void Frames (int count)
	{
		for (int i = 0; i < count; i++) Engine.Step ();
	}

	/// <summary>Steps up to count frames, sleep ms apart (for callbacks from the network), until the condition holds.</summary>
	protected static void Until (Func<bool> condition, int count = 1000, int sleep = 5)
	{
		for (int i = 0; i < count && !condition (); i++)
		{
			Engine.Step ();
			Thread.Sleep (sleep);
		}
		Assert.True (condition ());
	}

	/// <summary>Runs a click, then steps until the log has the marker after it; gives the log since the click.</summary>
	protected string Press (Action click, string marker)
	{
		int start = Log ().Length;
		click ();
		Until (() => Log ().IndexOf (marker, start) >= 0);
		return Log ().Substring (start);
	}
}
