/*
 * Checks the title: a new game into the prologue, continue without a save, and the tutorial pages.
 * It then checks how music, camera, fades and queued events follow GameManager's two state
 * machines, which the later cases call directly.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : SceneTest
{
	[Fact]
	public void NewGameFadesToThePrologueThenTheMenu()
	{
		string screen = Play("q");
		// Starting a new game writes the initial save file.
		Assert.True(File.Exists(SaveFolder + "/InitialSavedata"));
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
		Assert.Equal(EVENTSTATE.TEXTON, Game.EventState);
		Assert.Contains("\"ここは人の体の中。 / 善玉菌たちが / 平和に暮らしていた。 / しかし……\"", screen);
		Assert.Contains("picture_body", screen);
		screen = Play("a");
		Assert.Contains("悪玉菌が現れた！", screen);
		Assert.Contains("picture_bad_bacteria", screen);
		screen = Play("a");
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
		Assert.DoesNotContain("text_box", screen);
		Assert.Contains("\"すすむ\"", screen);
	}

	[Fact]
	public void ContinueWithoutASaveFileStaysOnTheTitle()
	{
		string screen = Play("s");
		Assert.Equal(GAMESTATE.TITLE, Game.GameState);
		Assert.Contains("button_continue", screen);
	}

	[Fact]
	public void TutorialPagesForwardAndBackToTheTitle()
	{
		Assert.Contains("\"1/3\"", Play("d"));
		Assert.Equal(GAMESTATE.TUTORIAL, Game.GameState);
		// Forward presses stop at the last page, and going back past the first page returns to the
		// title.
		Assert.Contains("\"3/3\"", Play("m", "m", "m"));
		Assert.Contains("\"2/3\"", Play("n"));
		Play("n", "n");
		Assert.Equal(GAMESTATE.TITLE, Game.GameState);
	}

	[Fact]
	public void MusicAndCameraFollowTheState()
	{
		string screen = Host.Screen();
		Assert.Contains("music: TitleMusic\n", screen);
		Assert.Contains("camera mask: 1\n", screen);
		screen = Play("q", "a", "a");
		Assert.Contains("music: PlayMusic\n", screen);
		Assert.Contains("camera mask: 16\n", screen);
		// Set directly, STATUS takes effect after a frame, keeping the music and setting mask 4.
		Game.GameStateMachine(GAMESTATE.STATUS);
		Assert.Contains("music: PlayMusic\n", screen = Play("wait 1"));
		Assert.Contains("camera mask: 4\n", screen);
	}

	[Fact]
	public void FadesRunAndEndWithTheDelayedChange()
	{
		// MENU and BATTLE_RESULT change at once, while TITLE starts a scene move with a white
		// fade.
		Game.GameStateMachine(GAMESTATE.MENU);
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
		Game.GameStateMachine(GAMESTATE.BATTLE_RESULT);
		Assert.Equal(GAMESTATE.BATTLE_RESULT, Game.GameState);
		Game.GameStateMachine(GAMESTATE.TITLE);
		Assert.Equal(EVENTSTATE.SCENE_MOVE, Game.EventState);
		Assert.Contains("white", Play("wait 10"));
		Game.GameState = GAMESTATE.MENU;
		// From MENU to ENDROLL the state holds through a black fade and changes about fifty frames
		// later.
		Game.GameStateMachine(GAMESTATE.ENDROLL);
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
		Assert.Contains("black", Play("wait 10"));
		Assert.Equal(EVENTSTATE.SCENE_MOVE, Game.EventState);
		Play("wait 40");
		Assert.Equal(GAMESTATE.ENDROLL, Game.GameState);
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
	}

	[Fact]
	public void AnEventAskedForDuringAnotherWaitsForItsEnd()
	{
		// WALK asked for during TEXTON waits; it starts on the frame after the text ends.
		Game.EventStateMachine(EVENTSTATE.TEXTON);
		Game.EventStateMachine(EVENTSTATE.WALK);
		Assert.Equal(EVENTSTATE.TEXTON, Game.EventState);
		Game.EventStateMachine(EVENTSTATE.NOEVENT);
		Play("wait 1");
		Assert.Equal(EVENTSTATE.WALK, Game.EventState);
	}
}
