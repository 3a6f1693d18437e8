/*
 * Checks the field: the menu spinner, walking the route with its stored progress, the branch
 * choice, saving, continuing and the way back to the title, then the save file on its own.
 * Commands drive the scene through Play, and the data and game managers are read between steps.
 * The last cases call SaveManager directly to write a file and load it back.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FieldTests : SceneTest
{
	static SaveManager Save { get { return Manager.GetComponent<SaveManager>(); } }

	[Fact]
	public void TheSpinnerTurnsAroundItsItemsAndOnlyTheCentredOneActs()
	{
		ToMenu();
		Play("down");
		// The menu spinner is a ring of six items: "down" from Go centres Status, two "up" reach
		// the test battle, and four more wrap round to Status.
		Assert.Equal("ステータス", Centred());
		Play("up", "up");
		Assert.Equal("テストバトル", Centred());
		Play("up", "up", "up", "up");
		Assert.Equal("ステータス", Centred());
		Play("down", "down");
		Assert.Equal("セーブ", Centred());
		Assert.Contains("\"セーブしますか？\"", Play("b"));
		Assert.Equal(EVENTSTATE.CONFIRM, Game.EventState);
	}

	[Fact]
	public void ASpinnerOfTwoButtonsDrawsItsFrame()
	{
		// Sets the title's spinner to two buttons before the menu is reached; the screen must then
		// show the spinner's frame and back.
		GameObject.Find("Title").GetComponent<MenuManager>().StartSpinnerManager.GetComponent<SpinnerManager>().ButtonLisCount = 2;
		string screen = ToMenu();
		Assert.Contains("spinner_frame", screen);
		Assert.Contains("spinner_back", screen);
	}

	[Fact]
	public void GoWalksTheRouteAndTheStoryOfThePointReachedShows()
	{
		ToMenu();
		// A single "b" runs the whole walk: the player stands at (0, 0, 20), point 2 is current,
		// only 3 remains, and the point's story shows.
		Host.Do("b");
		Assert.Equal("(0, 0, 20)", GameObject.Find("Player").transform.position.ToString());
		Assert.Equal(2, Data.NowDestinationPointIndex);
		Assert.Equal(new List<int> { 3 }, Data.RemainDetinationPoints);
		Assert.Contains("\"腸に着いた。 / この先で悪玉菌が / 暴れているらしい。 / 急ごう！\"", Host.Screen());
	}

	[Fact]
	public void TheRouteDataFollowsThePlayerWhileWalking()
	{
		ToMenu();
		// Releasing b and waiting 25 frames stops mid-walk with index 1 and points 1 and 2 left;
		// 40 frames later the point is reached and its text is on.
		Input.SetKeyUp("b");
		Play("wait 25");
		Assert.Equal(EVENTSTATE.WALK, Game.EventState);
		Assert.Equal(1, Data.NowDestinationPointIndex);
		Assert.Equal(new List<int> { 1, 2 }, Data.RemainDetinationPoints);
		Assert.Equal(0f, Data.Rotation);
		Play("wait 40");
		Assert.Equal(new List<int> { 3 }, Data.RemainDetinationPoints);
		Assert.Equal(EVENTSTATE.TEXTON, Game.EventState);
	}

	[Theory]
	[InlineData("m", "(20, 0, 20)", true)]
	[InlineData("n", "(10, 0, 30)", false)]
	public void TheBranchQuestionStaysAndTheChoiceWalksTheTrueOrDummyRoute(string choice, string end, bool trueRoute)
	{
		ToMenu();
		// The route to the branch; the question stays on screen with its choice buttons until a
		// choice is made.
		string screen = Play("b", "a", "b", "a", "a");
		Assert.Contains("どちらに進む？", screen);
		Assert.Contains("choice_left", screen);
		// "m" takes the true route to (20, 0, 20) and sets the story flag; "n" takes the dummy
		// route to (10, 0, 30) and leaves it false.
		Play(choice);
		Assert.Equal(trueRoute, Game.storyLineFlag);
		Assert.Equal(end, GameObject.Find("Player").transform.position.ToString());
		Assert.DoesNotContain("どちらに進む？", Host.Screen());
	}

	[Fact]
	public void SaveWritesTheFileOnYesAndNothingOnNo()
	{
		ToMenu();
		// Three downs centre Save; "m" answers no and writes nothing, while "n" answers yes.
		Play("down", "down", "down", "b", "m");
		Assert.False(File.Exists(SaveFolder + "/MainSavedata"));
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
		string screen = Play("b", "n");
		Assert.True(File.Exists(SaveFolder + "/MainSavedata"));
		Assert.Contains("セーブしました。", screen);
	}

	[Fact]
	public void ContinueBringsBackTheSavedGame()
	{
		ToMenu();
		Play("b", "a");
		Data.ExperiencePoint = 120;
		Data.BacteriaB[1] = 2;
		// Saves these changes with yes and closes the message; the fresh scene must restore them
		// through Continue.
		Play("down", "down", "down", "b", "n", "a");
		Host.NewScene(SaveFolder);
		Assert.Equal(GAMESTATE.TITLE, Game.GameState);
		Assert.DoesNotContain("腸に着いた。", Host.Screen());
		Assert.Contains("腸に着いた。", Play("s"));
		Assert.Contains("\"すすむ\"", Play("a"));
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
		Assert.Equal(120, Data.ExperiencePoint);
		Assert.Equal(2, Data.BacteriaB[1]);
		Assert.Equal(2, Data.NowDestinationPointIndex);
		Assert.Equal(new List<int> { 3 }, Data.RemainDetinationPoints);
		Assert.Equal("(0, 0, 20)", GameObject.Find("Player").transform.position.ToString());
		// The next Go leads on to the branch question, so the route resumes from the saved point.
		Assert.Contains("どちらに進む？", Play("b"));
	}

	[Fact]
	public void BackToTitleAsksFirst()
	{
		ToMenu();
		// "escape" asks first, and "m" declines and keeps the menu; the title item, four down from
		// Go, leaves for the title once confirmed with "n".
		Assert.Contains("タイトルに戻りますか？", Play("escape"));
		Play("m");
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
		Play("down", "down", "down", "down", "b");
		Assert.Equal(EVENTSTATE.CONFIRM, Game.EventState);
		string screen = Play("n");
		Assert.Equal(GAMESTATE.TITLE, Game.GameState);
		Assert.Contains("button_new_game", screen);
		Assert.DoesNotContain("spinner", screen);
	}

	[Fact]
	public void TheSaveFileKeepsEveryField()
	{
		DataManager d = Data;
		// 5000000000 is beyond the int range, so the point total must survive the file as a long.
		d.BacteriaNum = 2; d.ExperiencePoint = 5000000000; d.NowDestinationPointIndex = 3; d.Rotation = 90;
		d.BacteriaA = new List<int> { 1, 2, 0 }; d.BacteriaD = new List<int> { 0, 0, 2 };
		d.Encounted[4] = true; d.RemainDetinationPoints = new List<int> { 4, 5 };
		Game.StoryState = STORYSTATE.Main; d.BattleNum = 7; d.MediSuccesNum = 3; d.AttackNum = 9; d.ClearFlag = true;
		Assert.True(Save.MainDataSave());
		// Every field is reset before loading, so each assertion shows a value read from the file.
		d.BacteriaNum = 0; d.ExperiencePoint = 0; d.NowDestinationPointIndex = 0; d.Rotation = 0;
		d.BacteriaA = new List<int>(); d.BacteriaD = new List<int>(); d.Encounted[4] = false; d.RemainDetinationPoints = new List<int>();
		Game.StoryState = STORYSTATE.START; d.BattleNum = 0; d.MediSuccesNum = 0; d.AttackNum = 0; d.ClearFlag = false;
		Assert.True(Save.LoadMainReStart());
		Assert.Equal(2, d.BacteriaNum); Assert.Equal(5000000000, d.ExperiencePoint); Assert.Equal(3, d.NowDestinationPointIndex);
		Assert.Equal(90f, d.Rotation); Assert.Equal(new List<int> { 1, 2, 0 }, d.BacteriaA); Assert.Equal(new List<int> { 0, 0, 2 }, d.BacteriaD);
		// The encounter list keeps its 19 entries.
		Assert.True(d.Encounted[4]); Assert.Equal(19, d.Encounted.Count); Assert.Equal(new List<int> { 4, 5 }, d.RemainDetinationPoints);
		Assert.Equal(STORYSTATE.Main, Game.StoryState); Assert.Equal(7, d.BattleNum); Assert.Equal(3, d.MediSuccesNum);
		Assert.Equal(9, d.AttackNum); Assert.True(d.ClearFlag);
	}

	[Theory]
	[InlineData(5, 0, 0)]
	[InlineData(-1, 0, 0)]
	[InlineData(0, -1, 0)]
	[InlineData(0, 0, -1)]
	public void BadSaveDataIsRefused(int bacteriaNum, long exp, int level)
	{
		// Each case puts one value out of range: 5 or -1 bacteria, negative experience or a
		// negative level, and loading refuses the file.
		Data.BacteriaNum = bacteriaNum;
		Data.ExperiencePoint = exp;
		Data.BacteriaC[2] = level;
		Save.MainDataSave();
		Assert.False(Save.LoadMainReStart());
	}
}
