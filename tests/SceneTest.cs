using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test on a fresh scene built by the example, with its own save folder.</summary>
public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// A new GUID per test, so no test reads another's save files.
	/// </summary>
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "bacteria-test-" + Guid.NewGuid().ToString("N"));

	protected SceneTest(int seed = 0)
	{
		// Every test starts on its own new scene, so tests share nothing through static objects.
		Host.NewScene(SaveFolder, seed);
	}

	public void Dispose()
	{
		// Recursive, so the save files go with the folder.
		Directory.Delete(SaveFolder, true);
	}

	protected static GameObject Manager { get { return GameObject.Find("GameManager"); } }
	protected static GameManager Game { get { return Manager.GetComponent<GameManager>(); } }
	protected static DataManager Data { get { return Manager.GetComponent<DataManager>(); } }

	/// <summary>A new game through the prologue, to the field menu with Go in the centre.</summary>
	protected static string ToMenu() { return Play("q", "a", "a"); }

	/// <summary>The label of the active spinner's centred item.</summary>
	protected static string Centred()
	{
		SpinnerManager spinner = Game.NowSpinnerManager.GetComponent<SpinnerManager>();
		// Slot 2 of the view list is the centred one.
		return spinner.ViewList[2].GetComponent<SpinnerChild>().BUTTON_NAME;
	}

	/// <summary>Taps the middle of the frontmost label with this text that is drawn whole.</summary>
	protected static string TapOn(string label)
	{
		// Alpha 1 skips labels still fading. The last match is the frontmost.
		GUI.Draw d = Engine.DrawList.Last(x => x.text == label && x.alpha == 1);
		// The centre is cut to whole pixels.
		return Play("tap " + (int)d.rect.center.x + " " + (int)d.rect.center.y);
	}

	/// <summary>Plays the commands through the example player and returns the last screen.</summary>
	protected static string Play(params string[] commands)
	{
		// The command is passed as the message, so a refused command is named in the failure.
		foreach (string command in commands) Assert.True(Host.Do(command), command);
		return Host.Screen();
	}
}
