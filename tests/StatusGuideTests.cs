/*
 * Checks the status screen's upgrades, the guide's detail pages, and how covers opened in battle
 * cut that battle's experience. Upgrades and pages are driven by commands, with the DataManager
 * edited between steps to set experience or levels. The last case calls GuideDetailManager
 * directly to see how enemies take their groups in its detail list.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StatusGuideTests : SceneTest
{
	static GuideDetailManager Detail { get { return Manager.GetComponent<GuideDetailManager>(); } }

	[Fact]
	public void TheNumberOfBacteriaRisesForItsCostAndAddsAnItem()
	{
		ToMenu();
		Data.ExperiencePoint = 350;
		// In status, "c" asks to spend 300; "m" declines and changes nothing, while "n" pays,
		// leaving 50 and adding a third item.
		string screen = Play("down", "b");
		Assert.Equal(GAMESTATE.STATUS, Game.GameState);
		Assert.Contains("\"350exp\"", screen);
		Assert.Equal(2, Game.NowSpinnerManager.GetComponent<StatusSpinnerManager>().Child.Count);
		Assert.Contains("\"300expを使って / 強化しますか？\"", Play("c"));
		Play("m");
		Assert.Equal(0, Data.BacteriaNum);
		Assert.Equal(350, Data.ExperiencePoint);
		Play("c", "n");
		Assert.Equal(1, Data.BacteriaNum);
		Assert.Equal(50, Data.ExperiencePoint);
		Assert.Equal(3, Game.NowSpinnerManager.GetComponent<StatusSpinnerManager>().Child.Count);
		Play("k");
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
	}

	[Fact]
	public void ABacteriumsStatRisesAndIsRefusedWhenExpIsShortOrAtTheTop()
	{
		ToMenu();
		Data.ExperiencePoint = 150;
		Play("down", "b", "down");
		Assert.Equal("ビフィズス菌", Centred());
		Assert.Contains("\"ぼうぎょ\"", Play("b"));
		// A stat rise costs 100: 150 falls to 50 and the first attack level becomes 1; with 50
		// left the next "c" opens nothing.
		Play("c", "n");
		Assert.Equal(new List<int> { 1, 0, 0 }, Data.BacteriaA);
		Assert.Equal(50, Data.ExperiencePoint);
		Play("c");
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
		Data.ExperiencePoint = 1000;
		Data.BacteriaA[0] = 2;
		// At level 2 the stat shows Max Level even with 1000 exp.
		Assert.Contains("\"Max Level!!\"", Play("c"));
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
		Assert.Contains("\"ビフィズス菌\"", Play("k"));
	}

	[Fact]
	public void TheGuideOpensTheDetailOfAnEnemyMetOnly()
	{
		ToMenu();
		Data.Encounted[(int)ENEMY_TYPE.Salmonella] = true;
		// Two downs centre the guide; salmonella is marked as met, so its detail opens, while
		// shigella, not met, opens nothing.
		Play("down", "down", "b");
		Assert.Equal(GAMESTATE.GUIDE, Game.GameState);
		Assert.Equal("サルモネラ菌", Centred());
		string screen = TapOn("詳細");
		Assert.Equal(EVENTSTATE.GUIDEDETAIL, Game.EventState);
		Assert.Contains("\"発熱、腹痛、下痢 / 嘔吐 / 食後半日から2日で発症\"", screen);
		Assert.Contains("\"ニューキノロン系の抗菌薬 / ホスホマイシン / 水分の補給\"", screen);
		Assert.Contains("\"鶏卵や食肉から感染する。 / 加熱が予防になる。\"", screen);
		Play("a");
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
		Play("down");
		Assert.Equal("赤痢菌", Centred());
		TapOn("詳細");
		Assert.Equal(EVENTSTATE.NOEVENT, Game.EventState);
		Play("k");
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
	}

	[Fact]
	public void ACoverOpenedInBattleCutsTheBattlesExp()
	{
		ToMenu();
		Play("b", "a", "b", "a", "m", "a", "tap 240 213", "tap 240 213");
		// The second tap opens the enemy's page; a tap on the symptoms cover asks to cut the
		// experience by 10%, and "n" opens it.
		Assert.Contains("\"この情報を開示すると / 経験値が10％減ります。 / よろしいですか？\"", Play("tap 240 282"));
		string screen = Play("n");
		Assert.Contains("\"発熱、腹痛、下痢 / 嘔吐 / 食後半日から2日で発症\"", screen);
		Assert.Contains("guide_remedy_cover", screen);
		// The list holds four entries per enemy: its type, then three cover flags, with 0 for the
		// opened symptoms and 1 for the covers still shut.
		Assert.Equal(new List<int> { (int)ENEMY_TYPE.Salmonella, 0, 1, 1, 50 }, Detail.BattleEnemyDetailList.GetRange(0, 5));
		// 350 from the battle and the bonus, cut by 10%, gives 315.
		Assert.Contains("\"獲得経験値：150 / ボーナス：200 / ヒント使用：10% / 合計：315 exp\"", Play("a", "down", "b", "b"));
		Assert.Equal(315, Data.ExperiencePoint);
	}

	[Fact]
	public void TheExpCutIsAtMostTheWholeBattle()
	{
		ToMenu();
		Play("b", "a", "b", "a", "m", "a");
		// A cut of 150% is held at 100%, so no experience is added.
		Detail.BattleExp = 1.5f;
		Assert.Contains("ヒント使用：100%", Play("down", "b", "b"));
		Assert.Equal(0, Data.ExperiencePoint);
	}

	[Fact]
	public void ANewEnemyTakesAnEmptyGroupAndAKnownOneItsOwn()
	{
		GameObject shigella = Manager.GetComponent<CharacerManager>().EnemyPrefabList[(int)ENEMY_TYPE.Shigella];
		GameObject cholera = Manager.GetComponent<CharacerManager>().EnemyPrefabList[(int)ENEMY_TYPE.Vibrio_cholerae];
		Detail.SetEnemyDetailFlagList(shigella);
		// Clearing a flag in shigella's group shows that a known enemy keeps its group: cholera
		// takes the next group at 4, and shigella is found again at 0 with that flag still 0.
		Detail.BattleEnemyDetailList[2] = 0;
		Detail.SetEnemyDetailFlagList(cholera);
		Assert.Equal(4, Detail.ReferredEnemyIndex);
		Detail.SetEnemyDetailFlagList(shigella);
		Assert.Equal(0, Detail.ReferredEnemyIndex);
		Assert.Equal(new List<int> { (int)ENEMY_TYPE.Shigella, 1, 0, 1, (int)ENEMY_TYPE.Vibrio_cholerae, 1, 1, 1, 50 },
			Detail.BattleEnemyDetailList.GetRange(0, 9));
	}
}
