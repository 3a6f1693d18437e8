using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test on a fresh scene built by the example, with its own save folder.</summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "bacteria-test-" + Guid.NewGuid().ToString("N"));

	protected SceneTest(int seed = 0)
	{
		Host.NewScene(SaveFolder, seed);
	}

	public void Dispose()
	{
		Directory.Delete(SaveFolder, true);
	}

	protected static GameObject Manager { get { return GameObject.Find("GameManager"); } }
	protected static GameManager Game { get { return Manager.GetComponent<GameManager>(); } }
	protected static DataManager Data { get { return Manager.GetComponent<DataManager>(); } }

	/// <summary>Plays the commands through the example player and returns the last screen.</summary>
	protected static string Play(params string[] commands)
	{
		foreach (string command in commands) Assert.True(Host.Do(command), command);
		return Host.Screen();
	}
}
