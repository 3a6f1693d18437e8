/*
 * Plays the game to its end and checks the staff roll, the ending picture, the share prompt, the
 * saved clear data and the title after a clear. It then checks the score formula and the scrolling
 * texture offset. Drawn takes the last drawn item whose texture or text starts with a prefix, so
 * its position can be compared across waits.
 */
using UnityEngine;
using Xunit;

public class EndingTests : SceneTest
{
	static GUI.Draw Drawn(string prefix) { return System.Linq.Enumerable.Last(Engine.DrawList, d => (d.texture ?? d.text).StartsWith(prefix)); }

	[Fact]
	public void TheStaffRollScrollsThenTheScoreIsSharedAndTheClearDataSaved()
	{
		ToMenu();
		Play("b", "a", "b", "a", "m", "a", "down", "b", "b", "a", "a");
		Assert.Contains("みんな、ありがとう！", Play("b"));
		Play("a", "wait 40");
		Assert.Equal(GAMESTATE.ENDROLL, Game.GameState);
		// Records the roll text's and the picture's y so that later waits can show each moving to
		// a smaller y; the picture starts to move later.
		float rollY = Drawn("<color=").rect.y;
		float pictureY = Drawn("picture_ending").rect.y;
		Play("wait 50");
		Assert.True(Drawn("<color=").rect.y < rollY);
		Play("wait 150");
		Assert.True(Drawn("picture_ending").rect.y < pictureY);
		Assert.Contains("\"こうして体の中に / 平和が戻った。 / 薬は正しく使おう。 / おしまい\"", Play("wait 300"));
		Assert.Contains("スコアを共有しますか？", Play("a"));
		Assert.Equal(GAMESTATE.LAST, Game.GameState);
		// Sharing starts an Android intent with plain text: 100%, 350 exp and one battle give a
		// score of 850.
		Play("n");
		Assert.Equal("text/plain", AndroidJavaObject.LastStarted.type);
		Assert.Equal("善玉菌の冒険をクリア！正答率100%　経験値350　バトル数1　スコア850　#善玉菌",
			AndroidJavaObject.LastStarted.extras["android.intent.extra.TEXT"]);
		Play("m");
		Assert.Equal(GAMESTATE.TITLE, Game.GameState);
		// Reloading from the same folder shows the clear flag and the experience were saved.
		Host.NewScene(SaveFolder);
		Assert.True(Data.ClearFlag);
		Assert.Equal(350, Data.ExperiencePoint);
	}

	[Fact]
	public void AfterClearingTheTitleShowsTheScoreLogAndTheGuide()
	{
		Data.BattleNum = 4;
		Data.AttackNum = 8;
		Data.MediSuccesNum = 6;
		Data.ExperiencePoint = 1000;
		Assert.DoesNotContain("clear_log", Host.Screen());
		Assert.True(Manager.GetComponent<SaveManager>().ClearDataSave());
		Host.NewScene(SaveFolder);
		Assert.True(Data.ClearFlag);
		string screen = Host.Screen();
		Assert.Contains("clear_guide", screen);
		Assert.Contains("clear_log", screen);
		// 6 successes in 8 attacks is 75%; with 4 battles and 1000 exp the score is 2750.
		Assert.Contains("\"正答率:      75% / 経験値:     1000 / バトル数:        4 / スコア:     2750\"", Play("l"));
		Play("a", "g");
		Assert.Equal(GAMESTATE.GUIDE, Game.GameState);
		Play("k");
		Assert.Equal(GAMESTATE.TITLE, Game.GameState);
	}

	[Fact]
	public void TheScoreIsBattlesAndExpWeightedByTheSuccessRate()
	{
		Data.BattleNum = 3;
		Data.ExperiencePoint = 400;
		// Every asserted score fits 500 per battle plus the experience times the success rate: 3
		// battles and 400 exp give 1500 at 0% and 1600 at 25%.
		Assert.Equal(0f, Data.GetPercent());
		Assert.Equal(1500, Data.GetScore());
		Data.AttackNum = 4;
		Data.MediSuccesNum = 1;
		Assert.Equal(0.25f, Data.GetPercent());
		Assert.Equal(1600, Data.GetScore());
	}

	[Fact]
	public void TheTextureOffsetMovesEachStepAndWraps()
	{
		OfsetChanger water = GameObject.Find("Water").GetComponent<OfsetChanger>();
		Vector2 before = water.ObjMaterial.mainTextureOffset;
		Play("wait 1");
		Vector2 after = water.ObjMaterial.mainTextureOffset;
		// Each step adds 0.3 to x and 0.1 to y; after more steps x stays between -1 and 1.
		Assert.Equal(0.3f, after.x - before.x, 4);
		Assert.Equal(0.1f, after.y - before.y, 4);
		Play("wait 20");
		Assert.InRange(water.ObjMaterial.mainTextureOffset.x, -1f, 1f);
		water.ChengeParName = "_DetailTex";
		Play("wait 1");
		Vector2 named = water.ObjMaterial.GetTextureOffset("_DetailTex");
		// Once a property name is set, that texture's offset moves too, with its x the negative of
		// the main offset's x.
		Assert.Equal(-named.x, water.ObjMaterial.mainTextureOffset.x);
		Assert.NotEqual(0f, named.x);
	}
}
