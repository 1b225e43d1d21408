using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the game through the host, with its own save folder.</summary>
public sealed class Play : IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public readonly StringWriter Out = new StringWriter();

	public Play()
	{
		Engine.Reset();
		Engine.Verbose = false;
		Engine.DataPath = data;
		PlayerPrefs.Reload();
		Commands.Start();
	}

	public Play Do(params string[] lines)
	{
		foreach (string l in lines) Commands.Execute(l, Out);
		return this;
	}

	public string Screen()
	{
		StringWriter w = new StringWriter();
		Commands.Show(w);
		return w.ToString();
	}

	public static GameObject Obj(string path) { return Commands.Find(path); }

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
