// The scene a Unity scene file would hold, built in code: the named
// objects the scripts look up, the prefabs, and the values the code needs. Art is blank, named textures.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds every object of a scene from static helpers. Build is the only entry and must run after
/// Engine.Reset has emptied the engine, as Host.NewScene does. The helpers only create objects and
/// set fields, so what the objects do with those values happens later, when the engine runs their
/// messages frame by frame.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Every AudioSource made through Music(name), in creation order. Host.Screen reads it to print
	/// which tracks are playing. Because the list is static, Build clears it first; otherwise
	/// sources from an earlier scene would stay listed after Engine.Reset dropped their objects.
	/// </summary>
	static readonly List<AudioSource> music = new List<AudioSource>();

	/// <summary>
	/// Hands out the live list, not a copy, so a caller that adds to or removes from it changes
	/// what Host.Screen reports.
	/// </summary>
	public static List<AudioSource> Music() { return music; }

	/// <summary>
	/// Each call makes a new texture object, so two calls with the same name give distinct objects
	/// with equal names. Only the name shows up in Host.Screen's output.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(name); }
	static TextAsset Txt(string name) { return (TextAsset)Resources.Load("text/" + name); }
	/// <summary>
	/// Because of params, passing an array gives a list of its elements. BuildMap relies on this to
	/// hand FieldManager all its points, and an empty params array gives an empty list.
	/// </summary>
	static List<T> L<T>(params T[] items) { return new List<T>(items); }

	/// <summary>
	/// The event states handed to most components as FuncOffState. The same list object is given to
	/// every one of them, so changing it through one component changes it for all.
	/// </summary>
	static readonly List<EVENTSTATE> Busy = L(EVENTSTATE.SCENE_MOVE, EVENTSTATE.TEXTON, EVENTSTATE.CONFIRM, EVENTSTATE.WALK,
		EVENTSTATE.BATTLE_EFFECT, EVENTSTATE.GUIDEDETAIL, EVENTSTATE.LOG);

	/// <summary>
	/// The order matters. The music list is cleared first. The GameManager components come next so
	/// that BuildBattle can add to that object and set its BattleSpinnerManager. The camera and
	/// SubManager follow, then the map, and then the title.
	/// </summary>
	public static void Build()
	{
		music.Clear();
		// Host.Do finds this object by the name "GameManager" to reach NowSpinnerManager, so
		// renaming it breaks the up and down commands.
		GameObject gm = new GameObject("GameManager");
		GameManager game = gm.AddComponent<GameManager>();
		game.storyLineFlag = true;
		SceneManager fade = gm.AddComponent<SceneManager>();
		fade.FrameSpeed = 0.05f;
		fade.blackPixel = Tex("black");
		fade.whitePixel = Tex("white");
		fade.Depth = -20;
		DataManager data = gm.AddComponent<DataManager>();
		data.BacteriaA = L(0, 0, 0);
		data.BacteriaB = L(0, 0, 0);
		data.BacteriaC = L(0, 0, 0);
		data.BacteriaD = L(0, 0, 0);
		// Adds one false for each ENEMY_TYPE value from 0 through Clostridium_botulinum, so the
		// list can be indexed by any of those values cast to int. BuildBattle sizes
		// EnemyPrefabList the same way.
		for (int i = 0; i <= (int)ENEMY_TYPE.Clostridium_botulinum; i++) data.Encounted.Add(false);
		// These are the same numbers as the two points BuildMap gives the Player as its first
		// destinations and as point 0's routes.
		data.RemainDetinationPoints = L(1, 2);
		gm.AddComponent<SaveManager>();
		TextManager text = gm.AddComponent<TextManager>();
		text.TextBox = Tex("text_box");
		text.NameBox = Tex("name_box");
		text.BackBlack = Tex("back_black");
		text.BLANK_PER = 20;
		text.NAMESCALE_X = 3;
		text.NAMESCALE_Y = 3;
		text.TextColor = Color.white;
		text.NameColor = Color.white;
		text.delay = 0.02f;
		AudioManager audio = gm.AddComponent<AudioManager>();
		// Each track is its own named object. Its name is what Host.Screen prints after "music:".
		audio.titleMusic = Music("TitleMusic");
		audio.battleMusic = Music("BattleMusic");
		audio.playMusic = Music("PlayMusic");
		audio.resultMusic = Music("ResultMusic");

		BuildBattle(gm);

		// Host.Screen prints Camera.main.cullingMask. The six masks set below are distinct single
		// bits (1 through 32), so a printed value tells which masks are combined; for example, 20
		// is GuideMask plus DefaultMask.
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		CameraManager masks = camera.AddComponent<CameraManager>();
		masks.TitleMask = 1;
		masks.BattleMask = 2;
		masks.GuideMask = 4;
		masks.GameOverMask = 8;
		masks.DefaultMask = 16;
		masks.BResultMask = 32;

		// Holds the back-to-title screen, its yes/no pop-up and the battle log, all on one object.
		GameObject sub = new GameObject("SubManager");
		BackTitleManager back = sub.AddComponent<BackTitleManager>();
		back.GameOverTex = Tex("game_over");
		back.BackGraundTex = Tex("game_over_back");
		back.BLANK_PER = 10;
		back.InterbalTime = 1;
		back.Message = new[] { "タイトルに戻りますか？", "セーブしていない進行は失われます。" };
		Confirm<BackTitleConfirm>(sub);
		BattleLogManager log = sub.AddComponent<BattleLogManager>();
		log.TextBox = Tex("log_box");
		log.hide = Tex("log_hide");
		log.BLANK_PER = 20;
		log.NAMESCALE_X = 3;
		log.NAMESCALE_Y = 3;
		log.TextColor = Color.white;
		log.LogAttack = Txt("log_attack");
		log.LogDamage = Txt("log_damage");
		log.LogRecovery = Txt("log_recovery");
		log.LogPlayerAttack = Txt("log_player_attack");
		log.LogDeath = Txt("log_death");

		// A standalone object whose help text, pictures, boxes and colours are all set in one
		// SetValues call.
		InBattleAwaker help = new GameObject("InBattleAwaker").AddComponent<InBattleAwaker>();
		help.SetValues(Txt("battle_help"), TEXTMODE.MID, L(Tex("picture_help")), Tex("name_box"), Tex("text_box"), Color.white, Color.white);

		// The map first: FieldManager's Start stands the player on the new game's point before the title
		// loads the save, and Continue then takes the player to the saved point.
		BuildMap();
		BuildTitle();
	}

	/// <summary>
	/// Creates a new source on every call, even for a name already used, and registers it in the
	/// static list.
	/// </summary>
	static AudioSource Music(string name)
	{
		AudioSource source = new GameObject(name).AddComponent<AudioSource>();
		music.Add(source);
		return source;
	}

	/// <summary>
	/// The prologue object is made before the title menu because the menu keeps a reference to it,
	/// and the prologue hands control to the MENU state when it ends. The title's three buttons are
	/// shown only in TITLE.
	/// </summary>
	static void BuildTitle()
	{
		GameObject prologue = new GameObject("Prologue");
		TextAwaker story = prologue.AddComponent<TextAwaker>();
		story.Text = L(Txt("prologue"));
		story.Mode = L(TEXTMODE.UP);
		story.AfterState = L(GAMESTATE.MENU);
		story.TexList = L(Tex("picture_body"), Tex("picture_bad_bacteria"));

		MenuManager menu = new GameObject("Title").AddComponent<MenuManager>();
		menu.ButtonNames = L(Tex("button_new_game"), Tex("button_continue"), Tex("button_tutorial"));
		menu.bottom = Tex("title_logo");
		menu.top = Tex("button_pushed");
		menu.BLANK_PER = 10;
		menu.MENU_BLANK = 5;
		menu.ViewOnState = L(GAMESTATE.TITLE);
		menu.FuncOffState = Busy;
		menu.prologue = prologue;
		// Builds the main in-game spinner now and stores the returned object on the title menu.
		menu.StartSpinnerManager = StartSpinner();

		TutorialManager tutorial = new GameObject("Tutorial").AddComponent<TutorialManager>();
		tutorial.Tutorials = L(Tex("tutorial_1"), Tex("tutorial_2"), Tex("tutorial_3"));
		tutorial.NextTex = Tex("tutorial_next");
		tutorial.NextTopTex = Tex("tutorial_next_pushed");
		tutorial.BackTex = Tex("tutorial_to_title");
		tutorial.BackTopTex = Tex("tutorial_to_title_pushed");
		tutorial.bottom = Tex("tutorial_back");
		tutorial.top = Tex("tutorial_back_pushed");
		tutorial.NumberBackTex = Tex("tutorial_number_back");
		tutorial.BeforeState = GAMESTATE.TITLE;
		tutorial.BLANK_PER = 20;
		tutorial.BUTTON_SCALE = 5;
		tutorial.TutorialPer = 1.5f;
		tutorial.TextColor = Color.white;
		tutorial.ViewOnState = L(GAMESTATE.TUTORIAL);
		tutorial.FuncOffState = Busy;

		// ClearButtons and a ButtonGuide that switches to GUIDE share one object.
		GameObject clear = new GameObject("ClearButtons");
		ClearButtons scores = clear.AddComponent<ClearButtons>();
		clear.AddComponent<ButtonGuide>().state = GAMESTATE.GUIDE;
		scores.BLANKPER = 20;
		scores.BUTTONSIZE = 5;
		scores.bottom = Tex("clear_guide");
		scores.top = Tex("clear_guide_pushed");
		scores.logBottom = Tex("clear_log");
		scores.logTop = Tex("clear_log_pushed");
		scores.LogAsset = Txt("score_log");
		scores.TextBox = Tex("text_box");
		scores.NameBox = Tex("blank");
		scores.NameColor = scores.TextColor = Color.white;
		scores.ViewOnState = L(GAMESTATE.TITLE);
		scores.FuncOffState = Busy;

		GameObject end = new GameObject("Endroll");
		Endroll roll = end.AddComponent<Endroll>();
		roll.StaffRollText = Txt("staff_roll");
		roll.AfterText = Txt("ending");
		roll.TweetConfirmText = Txt("tweet_confirm");
		roll.BackTex = Tex("endroll_back");
		roll.ICERTex = Tex("picture_ending");
		roll.MaxLLength = 20;
		roll.ICER_BLANK = 4;
		roll.Speed = 10;
		roll.IcerTime = 50;
		roll.TextColor = Color.white;
		roll.BigColor = new Color(1, 0.8f, 0.2f);
		// Confirm returns the typed component, which lets this line set the tweet's text pieces
		// straight away.
		Confirm<LastTweetConfirm>(end).TweetJapanese = L("善玉菌の冒険をクリア！", "正答率", "%　経験値", "　バトル数", "　スコア", "　#善玉菌");

		OfsetChanger water = new GameObject("Water").AddComponent<OfsetChanger>();
		water.ObjMaterial = new Material();
		water.Speed = new Vector2(0.3f, 0.1f);
		water.ChengeParName = string.Empty;
	}

	/// <summary>
	/// The main menu spinner is shown in MENU and cannot be backed out of. Its items, in order, are
	/// go, status, guide, save, back to title, and a test-battle item. Host's up and down commands
	/// watch whichever item is third in the spinner's ViewList.
	/// </summary>
	static GameObject StartSpinner()
	{
		GameObject spinner = GameObject.Prefab("StartSpinner");
		SpinnerManager manager = spinner.AddComponent<SpinnerManager>();
		Menu(manager, GAMESTATE.MENU, "spinner");
		manager.CantBackFlag = true;
		manager.DeathState = L(GAMESTATE.TITLE, GAMESTATE.ENDROLL);
		// The save item's message and its SaveConfirm pop-up sit on the same object as the button.
		GameObject save = Item<SaveButton>("セーブ");
		save.GetComponent<SaveButton>().Message = "セーブしますか？";
		SaveConfirm saved = Confirm<SaveConfirm>(save);
		saved.FakeTex = Tex("blank");
		saved.afterPopUpMessage = Txt("saved");
		saved.afterPopUpMessageBad = Txt("not_saved");
		GameObject guide = Item<ButtonGuide>("図鑑");
		guide.GetComponent<ButtonGuide>().state = GAMESTATE.GUIDE;
		manager.Child = L(Item<ButtonGo>("すすむ"), StatusItem(), guide,
			save, Item<ButtonTitleBack>("タイトルへ"), SubMenu<ButtonTempBattle>("テストバトル", GAMESTATE.BATTLE));
		return spinner;
	}

	/// <summary>An item that opens a spinner of its own (ButtonChangeState or a subclass) in the given state.</summary>
	static GameObject SubMenu<T>(string name, GAMESTATE state, params GameObject[] items) where T : ButtonChangeState
	{
		// Item sets the item's SpinnerChild to MENU and adds T. The item's own SpinnerManager, set
		// up below, is shown in the given state.
		GameObject item = Item<T>(name);
		item.GetComponent<T>().state = state;
		SpinnerManager menu = item.AddComponent<SpinnerManager>();
		Menu(menu, state, "spinner");
		// This must come after Menu, which has just set ViewOnState. With no items, for example
		// the test-battle entry, the sub-spinner is left with an empty ViewOnState, and the item
		// only switches state.
		if (items.Length == 0) menu.ViewOnState.Clear();
		menu.Child = L(items);
		return item;
	}

	/// <summary>
	/// Creates a battle command item. Back selects where it appears: true puts it in the medicine
	/// sub-spinner (BATTLE_SPINNER), and false puts it in the main battle spinner (BATTLE). Either
	/// way it replaces the MENU state that Item gave it.
	/// </summary>
	static GameObject Command(string name, UNITACTION command, MEDICINE medicine, bool back)
	{
		GameObject item = Item<ButtonBattleComand>(name);
		ButtonBattleComand acts = item.GetComponent<ButtonBattleComand>();
		acts.Command = command;
		acts.UseMedicine = medicine;
		acts.Back = back;
		item.GetComponent<SpinnerChild>().ViewOnState = L(back ? GAMESTATE.BATTLE_SPINNER : GAMESTATE.BATTLE);
		return item;
	}

	/// <summary>
	/// Builds the battle spinner, the character data, the BattleManager, the guide detail screen
	/// and the guide spinner. The guide spinner comes last because its items are made from the
	/// finished enemy prefab list.
	/// </summary>
	static void BuildBattle(GameObject gm)
	{
		GameObject spinner = GameObject.Prefab("BattleSpinner");
		SpinnerManager manager = spinner.AddComponent<SpinnerManager>();
		Menu(manager, GAMESTATE.BATTLE, "spinner");
		manager.CantBackFlag = true;
		GameObject more = SubMenu<ButtonChangeState>("ほかの薬", GAMESTATE.BATTLE_SPINNER,
			Command("テトラサイクリン", UNITACTION.PLAYER_ATTACK, MEDICINE.tetracycline, true),
			Command("ホスホマイシン", UNITACTION.PLAYER_ATTACK, MEDICINE.phosphomycin, true),
			Command("マクロライド", UNITACTION.PLAYER_ATTACK, MEDICINE.macrolide, true));
		// Item made this entry a MENU item. Setting BATTLE lets the sub-spinner's opener appear
		// among the battle commands.
		more.GetComponent<SpinnerChild>().ViewOnState = L(GAMESTATE.BATTLE);
		GameObject briefing = Item<ButtonBattleBeforeText>("作戦を読み返す");
		briefing.GetComponent<SpinnerChild>().ViewOnState = L(GAMESTATE.BATTLE);
		manager.Child = L(Command("ペニシリン", UNITACTION.PLAYER_ATTACK, MEDICINE.penicillin, false),
			Command("ニューキノロン", UNITACTION.PLAYER_ATTACK, MEDICINE.new_quinolone, false),
			Command("回復薬", UNITACTION.RECOVERY, MEDICINE.RECOVERY, false), more, briefing);
		gm.GetComponent<GameManager>().BattleSpinnerManager = spinner;

		CharacerManager characters = gm.AddComponent<CharacerManager>();
		characters.MedicineName = L("抗結核薬", "エリスロマイシン", "マクロライド", "ニューキノロン", "ニューキノロン・マクロライド",
			"ペニシリン", "ホスホマイシン", "テトラサイクリン", "ストレプトマイシン", "破傷風免疫グロブリン", "善玉菌", "回復薬", "ニューマクロライド");
		characters.PropertyTex = L(Tex("property_kaze"), Tex("property_none"));
		// Fills every type's slot with null first, so that the three assignments below can index
		// by type. The guide loop skips the slots that stay null.
		for (int i = 0; i <= (int)ENEMY_TYPE.Clostridium_botulinum; i++) characters.EnemyPrefabList.Add(null);
		// The arguments are HP, power, speed, EXP, the medicines and one number per medicine. Here
		// new_quinolone goes with -60 and phosphomycin with -40.
		characters.EnemyPrefabList[(int)ENEMY_TYPE.Salmonella] = Enemy("サルモネラ菌", ENEMY_TYPE.Salmonella, 100, 30, 10, 50,
			L(MEDICINE.new_quinolone, MEDICINE.phosphomycin), L(-60, -40));
		characters.EnemyPrefabList[(int)ENEMY_TYPE.Shigella] = Enemy("赤痢菌", ENEMY_TYPE.Shigella, 60, 20, 20, 30,
			L(MEDICINE.new_quinolone, MEDICINE.tetracycline), L(-40, -40));
		characters.EnemyPrefabList[(int)ENEMY_TYPE.Vibrio_cholerae] = Enemy("コレラ菌", ENEMY_TYPE.Vibrio_cholerae, 80, 25, 12, 40,
			L(MEDICINE.tetracycline), L(-50));

		BattleManager battle = gm.AddComponent<BattleManager>();
		// The four friends are listed in the same order as the bacteria names in StatusItem. Their
		// base speeds are 15, 14, 13 and 12.
		battle.GBacteriaPrefabList = L(Friend("ビフィズス菌", 15), Friend("乳酸菌", 14), Friend("納豆菌", 13), Friend("麹菌", 12));
		// Uses the very prefab object stored in the character list, not a copy.
		battle.EnemyList = L(characters.EnemyPrefabList[(int)ENEMY_TYPE.Vibrio_cholerae]);
		battle.BattleResultTxt = Txt("battle_result");
		battle.BattleResultTexLis = L(Tex("picture_result"));
		battle.BattleResultBackTex = Tex("result_box");
		battle.BattleResultNameTex = Tex("result_name_box");
		battle.BattleResultColor = Color.white;
		battle.EnemyOfficialName = "悪玉菌";
		battle.FriendOfficialName = "善玉菌";

		GuideDetailManager detail = gm.AddComponent<GuideDetailManager>();
		detail.BackGroundTexture = Tex("guide_back");
		detail.EnemyNameTexture = Tex("guide_name_box");
		detail.BackButtonTexture = Tex("guide_close");
		detail.SymptomsTexture = Tex("guide_symptoms_box");
		detail.RemedyTexture = Tex("guide_remedy_box");
		detail.BacteriumInfoTexture = Tex("guide_details_box");
		detail.SymptomsCoverTexture = Tex("guide_symptoms_cover");
		detail.RemedyCoverTexture = Tex("guide_remedy_cover");
		detail.BacteriumInfoCoverTexture = Tex("guide_details_cover");
		detail.ExpandButtonTexture = Tex("guide_expand");
		detail.ContractButtonTexture = Tex("guide_contract");
		detail.GuideDetailDepth = -8;
		detail.AliceLine = 0.5f;
		detail.EnemyTextureLeft = detail.EnemyTextureTop = 0.1f;
		detail.Alice_EnemyName = detail.EnemyNameRight = 0.05f;
		// Chained assignment gives all four fields 0.05.
		detail.Bob_Symptoms = detail.SymptomsLeft = detail.SymptomsRigth = detail.Symptoms_Cathy = 0.05f;
		detail.Cathy_Remedy = detail.RemedyLeft = detail.RemedyRight = detail.Remedy_Daniell = 0.05f;
		detail.Daniell_BacteriumInfo = detail.BacteriumInfoLeft = detail.BacteriumInfoRight = detail.BacteriumInfo_Emily = 0.05f;
		detail.Emily_BackButton = detail.BackButtonBottom = 0.1f;
		detail.BackButtonLeft = 0.05f;
		// Twelve entries, each 50.
		for (int i = 0; i < 12; i++) detail.BattleEnemyDetailList.Add(50);
		Confirm<GuideConfirm>(gm);

		GuideSpinnerManager book = gm.AddComponent<GuideSpinnerManager>();
		Menu(book, GAMESTATE.GUIDE, "menu");
		book.DefaultTxt = Txt("guide_default");
		book.ConfirmTxt = Txt("guide_default");
		book.ExplaneColor = Color.white;
		book.expOfsetPer = new Vector2(10, 10);
		// Walks the list in ENEMY_TYPE order, so guide items come in that order, one for each type
		// that has a prefab.
		foreach (GameObject enemy in characters.EnemyPrefabList)
			if (enemy != null) book.Child.Add(GuideItem(enemy));
	}

	/// <summary>
	/// Shared setup for a battle unit. Its picture is named "unit_" plus the unit's name. Units are
	/// shown in both BATTLE and BATTLE_SPINNER, so they stay drawn while the medicine sub-spinner
	/// is open.
	/// </summary>
	static CharacterBase Unit(string name, bool enemy)
	{
		GameObject unit = GameObject.Prefab(name);
		CharacterBase c = unit.AddComponent<CharacterBase>();
		c.Name = name;
		c.isEnemy = enemy;
		c.bottom = Tex("unit_" + name);
		c.HPFrame = Tex("hp_frame");
		c.HPgage = Tex("hp_gage");
		c.HPgageUnder = Tex("hp_gage_under");
		c.CheckMark = Tex("target_mark");
		c.BLANK_PER = 20;
		c.ViewOnState = L(GAMESTATE.BATTLE, GAMESTATE.BATTLE_SPINNER);
		c.FuncOffState = Busy;
		return c;
	}

	/// <summary>
	/// Every enemy gets DEFFENCE 5. Data asset names are built from the enum name; for Salmonella
	/// they are "enemy_Salmonella", "enemy_Salmonella_a" and "enemy_Salmonella_b".
	/// </summary>
	static GameObject Enemy(string name, ENEMY_TYPE type, int hp, int power, int speed, int exp, List<MEDICINE> weak, List<int> damage)
	{
		CharacterBase c = Unit(name, true);
		c.CharaType = type;
		c.HP = hp;
		c.POWER = power;
		c.SPEED = speed;
		c.DEFFENCE = 5;
		c.EXP = exp;
		c.CanEffectMedicine = weak;
		c.MedicineDamege = damage;
		EnemyData data = c.gameObject.AddComponent<EnemyData>();
		data.ENEMY_NAME = name;
		data.EnemyDataDetail = Txt("enemy_" + type);
		data.EnemyTextureDataA = Tex("enemy_" + type + "_a");
		data.EnemyTextureDataB = Tex("enemy_" + type + "_b");
		return c.gameObject;
	}

	/// <summary>
	/// Each stat list has three entries, one step apart.
	/// </summary>
	static GameObject Friend(string name, int speed)
	{
		CharacterBase c = Unit(name, false);
		c.HPList = L(60, 80, 100);
		c.DEFFENCEList = L(10, 14, 18);
		c.SP_DEFFENCEList = L(10, 14, 18);
		c.POWERList = L(20, 28, 36);
		c.SP_POWERList = L(20, 28, 36);
		// For example, a base speed of 15 gives 15, 20 and 25.
		c.SPEEDList = L(speed, speed + 5, speed + 10);
		c.CanEffectMedicine = L(MEDICINE.RECOVERY);
		c.MedicineDamege = L(30);
		return c.gameObject;
	}

	/// <summary>The settings every spinner shares, shown in the given state; its art is named from `art`.</summary>
	static void Menu(SpinnerManager menu, GAMESTATE state, string art)
	{
		menu.BLANK_PER = 20;
		menu.BACKSCALE = 6;
		menu.Wall = RECTPOS.CENTERCENTER;
		// Five visible items. The centre of five is index 2, which is the item Host's up and down
		// commands watch for a change.
		menu.ButtonLisCount = 5;
		menu.BackGraund = Tex(art + "_back");
		menu.NameBox = Tex(art + "_name_box");
		menu.bottom = Tex("back_button");
		menu.top = Tex("back_button_pushed");
		menu.TextColor = Color.white;
		menu.ViewOnState = L(state);
		menu.FuncOffState = Busy;
		menu.gameObject.AddComponent<DrawFrame>().frame = Tex(art + "_frame");
	}

	/// <summary>
	/// The status item switches to STATUS and opens its own spinner. The first entry is the number
	/// of friends, with costs 300, 600 and 900. Each friend after it has defence, power and speed
	/// sub-entries, each with costs 100 and 200.
	/// </summary>
	static GameObject StatusItem()
	{
		GameObject item = Item<ButtonChangeState>("ステータス");
		item.GetComponent<ButtonChangeState>().state = GAMESTATE.STATUS;
		StatusSpinnerManager status = item.AddComponent<StatusSpinnerManager>();
		Menu(status, GAMESTATE.STATUS, "menu");
		status.ExplaneTex = Tex("explain_box");
		status.ExplaneColor = Color.white;
		status.expOfsetPer = new Vector2(10, 10);
		status.DefaultTxt = Txt("status_default");
		status.ConfirmTxt = Txt("status_confirm");
		Confirm<StatusConfirm>(item);
		status.Child.Add(Status("なかまの数", StatusType.NUMBER, MyCharaTag.NONE, 4, L(300, 600, 900)));
		string[] names = { "ビフィズス菌", "乳酸菌", "納豆菌", "麹菌" };
		for (int i = 0; i < names.Length; i++)
		{
			// (MyCharaTag)i gives the values 0 through 3 in the order of names.
			GameObject bacterium = Status(names[i], StatusType.DEFFENCE, (MyCharaTag)i, 3, L(100, 200));
			bacterium.GetComponent<StatusChild>().MonsterStatus = L(Status("ぼうぎょ", StatusType.DEFFENCE, MyCharaTag.NONE, 3, L(100, 200)),
				Status("こうげき", StatusType.POWER, MyCharaTag.NONE, 3, L(100, 200)), Status("すばやさ", StatusType.SPEED, MyCharaTag.NONE, 3, L(100, 200)));
			status.Child.Add(bacterium);
		}
		return item;
	}

	/// <summary>
	/// The explanation text is named from the enum; StatusType.POWER, for example, loads
	/// "status_POWER".
	/// </summary>
	static GameObject Status(string name, StatusType type, MyCharaTag tag, int stars, List<int> costs)
	{
		StatusChild child = Child<StatusChild>(name, "status_item", GAMESTATE.STATUS);
		child.UseExpTex = Tex("status_use");
		child.OffUseTex = Tex("status_use_off");
		child.StarTex = Tex("star");
		child.NoStarTex = Tex("no_star");
		child.NameColor = Color.white;
		child.SpinnerType = type;
		child.SpinnerTag = tag;
		child.StarNum = stars;
		child.ExpList = costs;
		child.ExplanationTxt = Txt("status_" + type);
		return child.gameObject;
	}

	/// <summary>
	/// Named after the enemy object, and takes its type from the enemy's CharacterBase. A Button is
	/// added here because Child does not add one.
	/// </summary>
	static GameObject GuideItem(GameObject enemy)
	{
		GuideChild child = Child<GuideChild>(enemy.name, "guide_item", GAMESTATE.GUIDE);
		child.gameObject.AddComponent<Button>();
		child.EnemyPrefab = enemy;
		child.Etype = enemy.GetComponent<CharacterBase>().CharaType;
		child.EnemyTexFrame = Tex("guide_picture_frame");
		child.UseDrawTexture = Tex("guide_detail_button");
		child.UseDrawPushedTexture = Tex("guide_detail_button_pushed");
		child.TexCover = Tex("guide_picture_cover");
		child.UseCover = Tex("guide_detail_cover");
		child.NameColor = Color.white;
		return child.gameObject;
	}

	/// <summary>A yes / no pop-up on the object, with its textures.</summary>
	static T Confirm<T>(GameObject g) where T : ConfirmPopUp
	{
		T confirm = g.AddComponent<T>();
		confirm.confirmTex = Tex("confirm_box");
		confirm.confirmYesTex = Tex("confirm_yes");
		confirm.confirmNoTex = Tex("confirm_no");
		confirm.PushTopY = Tex("confirm_yes_pushed");
		confirm.PushTopN = Tex("confirm_no_pushed");
		confirm.Back = Tex("confirm_back");
		confirm.TextColor = Color.white;
		return confirm;
	}

	/// <summary>A spinner item: SpinnerChild and the Button that acts for it.</summary>
	static GameObject Item<T>(string name) where T : Button
	{
		GameObject item = Child<SpinnerChild>(name, "item", GAMESTATE.MENU).gameObject;
		item.AddComponent<T>();
		return item;
	}

	/// <summary>A spinner item prefab of the given kind, shown in the given state, drawn with art named from `art`.</summary>
	static T Child<T>(string name, string art, GAMESTATE state) where T : SpinnerChild
	{
		T child = GameObject.Prefab(name).AddComponent<T>();
		child.BUTTON_NAME = name;
		child.BLANK_PER = 10;
		child.SCALE_HEIGHT = 5;
		child.bottom = Tex(art);
		child.top = Tex(art + "_pushed");
		child.OffColor = Tex(art + "_off");
		child.TextColor = Color.white;
		child.FuncOffDiv = 0.9f;
		child.ViewOnState = L(state);
		child.FuncOffState = Busy;
		return child;
	}

	static void BuildMap()
	{
		// The clear data (SaveManager.SaveClearData) stands the player on point 54, the goal of the whole
		// game's map; this small map has the goal there too, and unused points between.
		GameObject[] points = new GameObject[55];
		// Only points 0 to 6 get these places. Every later point goes to (i*10, 0, -100); Point20,
		// for example, lands at (200, 0, -100). Neighbouring spare points are then 10 apart, more
		// than the 2 that two radius-1 colliders need to touch, so they never trigger on each
		// other.
		Vector3[] places = { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(0, 0, 20), new Vector3(10, 0, 20),
			new Vector3(20, 0, 20), new Vector3(10, 0, 30), new Vector3(30, 0, 20) };
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = new GameObject("Point" + i);
			points[i].transform.position = i < places.Length ? places[i] : new Vector3(i * 10, 0, -100);
			points[i].AddComponent<DestinationInfo>();
			points[i].AddComponent<Collider>().radius = 1;
		}
		// Point 0 offers the same two points on both routes, so the route chosen there makes no
		// difference.
		Route(points[0], L(points[1], points[2]), L(points[1], points[2]));
		Story(points[2], "story", TEXTMODE.UP);
		Route(points[2], L(points[3]), L(points[3]));

		// Point 3 is the fork. Its question text is marked as a branch, its two buttons are left
		// and right with LEFT as the true route, the true route leads to the boss at point 4, and
		// the other route leads to point 5, which leads back to 3.
		TextAwaker question = Story(points[3], "branch", TEXTMODE.LOW);
		question.isBranch = true;
		SelectDirection branch = points[3].AddComponent<SelectDirection>();
		branch.ButtonNames = L(Tex("choice_left"), Tex("choice_right"));
		branch.top = Tex("choice_pushed");
		branch.trueRoot = RECTPOS.LEFT;
		branch.BLANK_PER = 20;
		branch.ButtonDepth = -5;
		branch.ViewOnState = L(GAMESTATE.MENU);
		// A shorter list than Busy, and a separate object from it.
		branch.FuncOffState = L(EVENTSTATE.SCENE_MOVE, EVENTSTATE.CONFIRM, EVENTSTATE.WALK);
		Route(points[3], L(points[4]), L(points[5]));
		points[3].AddComponent<ButtonGo>();
		Route(points[5], L(points[3]), L(points[3]));

		EventBattleAwaker boss = points[4].AddComponent<EventBattleAwaker>();
		// The boss fight is Salmonella with a bonus of 100 EXP. After the win its text plays and
		// play returns to MENU. The point then routes to 6, whose story ends in ENDROLL.
		Battle(boss, "battle_before", ENEMY_TYPE.Salmonella, 100);
		boss.FriendWeakMediLis = L(MEDICINE.new_quinolone);
		boss.FriendWeakDamageLis = L(-5);
		boss.AfterText = L(Txt("battle_after"));
		boss.AfterMode = L(TEXTMODE.UP);
		boss.AfterAfterState = L(GAMESTATE.MENU);
		boss.AfterStoryState = STORYSTATE.North;
		Route(points[4], L(points[6]), L(points[6]));
		Story(points[6], "last", TEXTMODE.UP).AfterState = L(GAMESTATE.ENDROLL);
		// The loop had put point 54 at (540, 0, -100). Here it moves to (40, 0, 20), 10 units past
		// point 6, and it routes only to itself.
		points[54].transform.position = new Vector3(40, 0, 20);
		Route(points[54], L(points[54]), L(points[54]));

		// The random fight is Shigella with a bonus of 20. Point 5 holds a list with this one
		// awaker.
		GameObject wild = GameObject.Prefab("RandomBattle");
		Battle(wild.AddComponent<ButtleAwaker>(), "random_before", ENEMY_TYPE.Shigella, 20);
		RandomBattleAwaker chance = points[5].AddComponent<RandomBattleAwaker>();
		chance.BattleAwakers = L(wild);
		chance.NoBattleNum = 1;

		// Host.Screen finds this object by the name "Player". Its collider is what lets the engine
		// send trigger messages between it and the points.
		GameObject player = new GameObject("Player");
		PlayerController walker = player.AddComponent<PlayerController>();
		walker.speed = 0.5f;
		walker.RotateSpeed = 5;
		walker.div = 0.3f;
		walker.DestinatPoint = L(points[1], points[2]);
		player.AddComponent<Collider>();

		GameObject field = new GameObject("DestinationPoints");
		// L(points) passes the array as params, so the list's index i is the object "Point" + i.
		field.AddComponent<FieldManager>().DestinationPoints = L(points);
	}

	/// <summary>
	/// Adds a DestinationPoint with the two lists as given; the same list object can be passed for
	/// both.
	/// </summary>
	static void Route(GameObject point, List<GameObject> trueRoute, List<GameObject> dummyRoute)
	{
		DestinationPoint next = point.AddComponent<DestinationPoint>();
		next.TrueDestinationPoints = trueRoute;
		next.DummyDestinationPoints = dummyRoute;
	}

	static void Battle(ButtleAwaker awaker, string text, ENEMY_TYPE enemy, int bonus)
	{
		// The text and the picture share a stem; "battle_before", for example, loads
		// Txt("battle_before") and Tex("picture_battle_before").
		awaker.Text = L(Txt(text));
		awaker.Mode = L(TEXTMODE.UP);
		awaker.AfterState = L(GAMESTATE.BATTLE);
		awaker.TexList = L(Tex("picture_" + text));
		awaker.EnemyList = L(enemy);
		awaker.BounusEXP = bonus;
	}

	/// <summary>
	/// Defaults AfterState to MENU. The caller gets the component back and can overwrite it, as
	/// point 6 does with ENDROLL.
	/// </summary>
	static TextAwaker Story(GameObject point, string text, TEXTMODE mode)
	{
		TextAwaker story = point.AddComponent<TextAwaker>();
		story.Text = L(Txt(text));
		story.Mode = L(mode);
		story.AfterState = L(GAMESTATE.MENU);
		story.TexList = L(Tex("picture_" + text));
		return story;
	}
}
