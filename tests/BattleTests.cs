/*
 * Drives a fresh scene into battles with menu commands and taps, then checks the screen, the game
 * and event states and the battle log, which the screen shows with its lines joined by " / ". Most
 * cases follow one path: the prologue, the field menu, Go, the texts at the event point, then
 * battle input. Later cases call the unit, log and battle components directly. They check damage,
 * weakness lookup, HP bounds, counting, and when a battle is won or lost. Every lookup is static
 * and finds the scene's components by name, so each case depends on the scene the base constructor
 * has just built.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests : SceneTest
{
	static BattleManager Battle { get { return Manager.GetComponent<BattleManager>(); } }
	/// <summary>The screen, where the battle log's label shows its lines joined by " / ".</summary>
	static string Log { get { return Host.Screen(); } }

	/// <summary>Walks to the event battle point and reads its texts: the battle with Salmonella begins.</summary>
	static string ToEventBattle() { ToMenu(); return Play("b", "a", "b", "a", "m", "a"); }

	[Fact]
	public void TheEventBattleStartsAfterItsTextsAndUnitsActBySpeed()
	{
		ToMenu();
		// Up to "m" the route reaches the event point and shows its texts while the state stays
		// MENU; the next "a" closes them and the battle begins.
		Assert.Contains("サルモネラ菌だ！", Play("b", "a", "b", "a", "m"));
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
		string screen = Play("a");
		Assert.Equal(GAMESTATE.BATTLE, Game.GameState);
		Assert.Contains("unit_サルモネラ菌", screen);
		Assert.Contains("unit_ビフィズス菌", screen);
		// Battle switches the music and sets the camera mask to 2; the result screen later uses
		// 32.
		Assert.Contains("music: BattleMusic\ncamera mask: 2\n", screen);
		Assert.Equal("ペニシリン", Centred());
		// The spinner opens with penicillin centred; "down" centres the new quinolone and "b" uses
		// it, which the log shows as 60 damage and super effective.
		Play("down", "b");
		string log = Log;
		Assert.Contains("ニューキノロン</color>を使った！", log);
		Assert.Contains("<color=#ff0000ff>60</color>のダメージ！ / 効果は抜群だ！", log);
		// Compares positions in the joined log, so the ally's attack must be written before the
		// enemy's.
		Assert.True(log.IndexOf("ビフィズス菌</color>の攻撃！") < log.IndexOf("サルモネラ菌</color>の攻撃！"));
		Assert.Contains("サルモネラ菌</color>は<color=#ff0000ff>18</color>", log);
		Assert.Contains("ビフィズス菌</color>は<color=#ff0000ff>26</color>", log);
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
	}

	[Fact]
	public void AnIneffectiveMedicineHurtsByOneAndTheRecoveryHeals()
	{
		ToEventBattle();
		// Penicillin, centred first, is not effective here, so the log shows only one point of
		// damage.
		Play("b");
		Assert.Contains("<color=#ff0000ff>1</color>のダメージ！ / 効果はいまひとつのようだ…", Log);
		// Two downs from penicillin centre the recovery medicine, which heals the ally by 30.
		Play("down", "down", "b");
		Assert.Contains("回復薬</color>を使った！ / <color=#aaaa00ff>ビフィズス菌</color>の体力が<color=#00aa50ff>30</color>回復した！", Log);
	}

	[Fact]
	public void TheBackSubMenuUsesItsMedicineAndReturns()
	{
		ToEventBattle();
		// The fourth item opens a sub-spinner in BATTLE_SPINNER with tetracycline centred; using
		// it returns to BATTLE, and the main spinner again centres penicillin.
		Play("down", "down", "down", "b");
		Assert.Equal(GAMESTATE.BATTLE_SPINNER, Game.GameState);
		Assert.Equal("テトラサイクリン", Centred());
		Play("b");
		Assert.Equal(GAMESTATE.BATTLE, Game.GameState);
		Assert.Contains("テトラサイクリン</color>を使った！", Log);
		Assert.Equal("ペニシリン", Centred());
	}

	[Fact]
	public void TapTargetsAUnitAndASecondTapOnAnEnemyOpensItsGuidePage()
	{
		ToEventBattle();
		// A tap on the enemy moves the target mark to (187, 159); a second tap on the targeted
		// enemy opens its guide page with the symptoms still covered.
		Assert.Contains("target_mark (187,159", Play("tap 240 213"));
		string screen = Play("tap 240 213");
		Assert.Equal(EVENTSTATE.GUIDEDETAIL, Game.EventState);
		Assert.Contains("\"Salmonella\"", screen);
		Assert.Contains("guide_symptoms_cover", screen);
		Play("a");
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
		// After "a" closes the page, a tap lower down moves the mark to another unit at (187,
		// 402).
		Assert.Contains("target_mark (187,402", Play("tap 240 456"));
	}

	[Fact]
	public void ARandomBattleStartsByChance()
	{
		// Seed 3 makes the chance roll on the "n" route meet shigella.
		Host.NewScene(SaveFolder + "/seeded", 3);
		ToMenu();
		Assert.Contains("赤痢菌が現れた！", Play("b", "a", "b", "a", "n"));
		Assert.Contains("unit_赤痢菌", Play("a"));
		Assert.Equal(GAMESTATE.BATTLE, Game.GameState);
	}

	[Fact]
	public void TheTestBattleItemStartsABattle()
	{
		ToMenu();
		// From Go, "up" centres the test battle item, which starts a battle against cholera with
		// no texts.
		string screen = Play("up", "b");
		Assert.Equal(GAMESTATE.BATTLE, Game.GameState);
		Assert.Contains("unit_コレラ菌", screen);
	}

	[Fact]
	public void AUnitFallenBeforeTheTurnsAttackerSkipsNoOneElse()
	{
		ToMenu();
		// Edits the shigella prefab itself, setting its HP to 5 and putting it first in the enemy
		// list, ahead of cholera.
		GameObject shigella = Manager.GetComponent<CharacerManager>().EnemyPrefabList[(int)ENEMY_TYPE.Shigella];
		shigella.GetComponent<CharacterBase>().HP = 5;
		Battle.EnemyList.Insert(0, shigella);
		// The tap targets the shigella, "b" attacks it, and the wait lets the turn run; cholera
		// must still act after the shigella falls.
		Play("up", "b", "tap 187 213");
		Play("b", "wait 150");
		string log = Log;
		Assert.True(log.IndexOf("ビフィズス菌</color>の攻撃！") < log.IndexOf("赤痢菌</color>は倒れた"));
		Assert.Contains("コレラ菌</color>の攻撃！", log);
	}

	[Fact]
	public void BattleHelpsShowTheBriefingTheHelpAndTheLog()
	{
		ToEventBattle();
		// In battle, "up" centres the help item, which shows the briefing again; "escape" then
		// shows the help page, and each "a" closes one of them.
		Assert.Contains("サルモネラ菌だ！", Play("up", "b"));
		Assert.Equal(GAMESTATE.BATTLE, Game.GameState);
		Play("a");
		Assert.Contains("効かない薬は1しか効かない。", Play("escape"));
		Play("a");
		Assert.Equal(GAMESTATE.BATTLE, Game.GameState);
		// Taps at the top toggle the log box: at y 0 the event state is LOG, and back at -707 it
		// is NOEVENT.
		Assert.Contains("log_box (24,0 ", Play("tap 240 50"));
		Assert.Equal(EVENTSTATE.LOG, Game.EventState);
		Assert.Contains("log_box (24,-707 ", Play("tap 240 50"));
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
	}

	[Fact]
	public void WinningShowsTheResultAddsTheExpAndTheAfterTexts()
	{
		ToMenu();
		Play("b", "a", "b", "a", "m");
		// Set after the texts but before the battle begins; the result line still lists the bonus
		// as 200.
		Battle.CollectBounus = 300;
		Play("a");
		string screen = Play("down", "b", "b");
		Assert.Equal(GAMESTATE.BATTLE_RESULT, Game.GameState);
		Assert.Contains("music: ResultMusic\ncamera mask: 32\n", screen);
		// 150 from the battle plus the 200 bonus, cut by 0% for hints, gives 350, which is added
		// to the saved points.
		Assert.Contains("\"獲得経験値：150 / ボーナス：200 / ヒント使用：0% / 合計：350 exp\"", screen);
		Assert.Equal(350, Data.ExperiencePoint);
		Assert.Equal(2, Data.MediSuccesNum);
		Assert.Contains("サルモネラ菌を倒した！", Play("a"));
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
		Assert.Contains("\"すすむ\"", Play("a"));
		Assert.Equal(STORYSTATE.North, Game.StoryState);
	}

	[Fact]
	public void LosingAllBacteriaIsGameOverAndABackToTheTitle()
	{
		ToEventBattle();
		// Three ineffective uses and a wait of 100 frames let the enemy win.
		string screen = Play("b", "b", "b", "wait 100");
		Assert.Equal(GAMESTATE.GAMEOVER, Game.GameState);
		Assert.Contains("game_over", screen);
		Play("a");
		Assert.Equal(GAMESTATE.TITLE, Game.GameState);
	}

	[Fact]
	public void DamageIsAtLeastOneAndWeaknessesAreLookedUp()
	{
		CharacerManager c = Manager.GetComponent<CharacerManager>();
		// With the first argument larger the result is -1, and 10 against 30 gives -26; damage is
		// returned as a negative number.
		Assert.Equal(-1, c.CalDamage(50, 10, 0));
		Assert.Equal(-26, c.CalDamage(10, 30, 0));
		List<MEDICINE> weak = new List<MEDICINE> { MEDICINE.penicillin, MEDICINE.tetracycline };
		// Returns 1 when the medicine is in the weakness list and -1 when it is not.
		Assert.Equal(1, c.WeekToleranceCheker(weak, MEDICINE.tetracycline));
		Assert.Equal(-1, c.WeekToleranceCheker(weak, MEDICINE.TIG));
	}

	[Fact]
	public void EffectsKeepHPBetweenZeroAndMax()
	{
		CharacterBase unit = ((GameObject)Object.Instantiate(Battle.GBacteriaPrefabList[0])).GetComponent<CharacterBase>();
		unit.SetParameterByLevel(0);
		unit.initialize();
		// Registers TIG with -500 damage, so one use drains far more HP than the unit has.
		unit.CanEffectMedicine.Add(MEDICINE.TIG);
		unit.MedicineDamege.Add(-500);
		Assert.Equal(30, unit.EffectThis(0, MEDICINE.RECOVERY));
		Assert.True(unit.CanAttack());
		Assert.Equal(-500, unit.EffectThis(0, MEDICINE.TIG));
		Assert.False(unit.CanAttack());
		// A single 30-point recovery restores attacking only if the -500 left HP at zero, not far
		// below it.
		unit.EffectThis(0, MEDICINE.RECOVERY);
		Assert.True(unit.CanAttack());
	}

	[Fact]
	public void TheLogCountsAttacksAndRewardsStrongOnes()
	{
		BattleLogManager log = GameObject.Find("SubManager").GetComponent<BattleLogManager>();
		// Two player attacks and one DAMAGE entry give a bonus of 100 and one success, and only
		// the player attacks are counted as attacks.
		log.LogSet(UNITACTION.PLAYER_ATTACK, MEDICINE.penicillin, "悪玉菌", -26, true);
		log.LogSet(UNITACTION.PLAYER_ATTACK, MEDICINE.penicillin, "悪玉菌", -25, true);
		log.LogSet(UNITACTION.DAMAGE, MEDICINE.BACTERIA, "悪玉菌", -30, true);
		Assert.Equal(100, Battle.CollectBounus);
		Assert.Equal(1, Data.MediSuccesNum);
		Assert.Equal(2, Data.AttackNum);
	}

	[Fact]
	public void TheBattleIsWonOrLostOnlyOnceTheFallenHaveFaded()
	{
		GameObject unit = Battle.GBacteriaPrefabList[0];
		Battle.EnemyList.Clear();
		Battle.GBacteriaList = new List<GameObject> { unit };
		Assert.True(Battle.isYouWin());
		Assert.False(Battle.isYouLoose());
		Battle.GBacteriaList.Clear();
		Assert.True(Battle.isYouLoose());
		// DeadManList is private, so reflection fills it; while it holds a unit, neither a win nor
		// a loss is reported.
		Battle.GetType().GetField("DeadManList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.SetValue(Battle, new List<GameObject> { unit });
		Assert.False(Battle.isYouLoose());
		Assert.False(Battle.isYouWin());
	}
}
