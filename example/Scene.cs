// The scene a Unity scene file would hold, built in code (see ../shared/SCENE.md): the named
// objects the scripts look up, the prefabs, and the values the code needs. Art is blank, named textures.
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
	static readonly List<AudioSource> music = new List<AudioSource>();

	public static List<AudioSource> Music() { return music; }

	static Texture2D Tex(string name) { return new Texture2D(name); }
	static TextAsset Txt(string name) { return (TextAsset)Resources.Load("text/" + name); }
	static List<T> L<T>(params T[] items) { return new List<T>(items); }

	static readonly List<EVENTSTATE> Busy = L(EVENTSTATE.SCENE_MOVE, EVENTSTATE.TEXTON, EVENTSTATE.CONFIRM, EVENTSTATE.WALK,
		EVENTSTATE.BATTLE_EFFECT, EVENTSTATE.GUIDEDETAIL, EVENTSTATE.LOG);

	public static void Build()
	{
		music.Clear();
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
		for (int i = 0; i <= (int)ENEMY_TYPE.Clostridium_botulinum; i++) data.Encounted.Add(false);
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
		audio.titleMusic = Music("TitleMusic");
		audio.battleMusic = Music("BattleMusic");
		audio.playMusic = Music("PlayMusic");
		audio.resultMusic = Music("ResultMusic");

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		CameraManager masks = camera.AddComponent<CameraManager>();
		masks.TitleMask = 1;
		masks.BattleMask = 2;
		masks.GuideMask = 4;
		masks.GameOverMask = 8;
		masks.DefaultMask = 16;
		masks.BResultMask = 32;

		GameObject sub = new GameObject("SubManager");
		BackTitleManager back = sub.AddComponent<BackTitleManager>();
		back.GameOverTex = Tex("game_over");
		back.BackGraundTex = Tex("game_over_back");
		back.BLANK_PER = 10;
		back.InterbalTime = 1;
		back.Message = new[] { "タイトルに戻りますか？", "セーブしていない進行は失われます。" };
		Confirm<BackTitleConfirm>(sub);

		BuildTitle();
		BuildMap();
	}

	static AudioSource Music(string name)
	{
		AudioSource source = new GameObject(name).AddComponent<AudioSource>();
		music.Add(source);
		return source;
	}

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
	}

	static GameObject StartSpinner()
	{
		GameObject spinner = GameObject.Prefab("StartSpinner");
		SpinnerManager manager = spinner.AddComponent<SpinnerManager>();
		spinner.AddComponent<DrawFrame>().frame = Tex("spinner_frame");
		manager.BLANK_PER = 20;
		manager.BACKSCALE = 6;
		manager.CantBackFlag = true;
		manager.Wall = RECTPOS.CENTERCENTER;
		manager.ButtonLisCount = 5;
		manager.NameBox = Tex("spinner_name_box");
		manager.BackGraund = Tex("spinner_back");
		manager.TextColor = Color.white;
		manager.ViewOnState = L(GAMESTATE.MENU);
		manager.FuncOffState = Busy;
		manager.DeathState = L(GAMESTATE.TITLE);
		GameObject save = Item<SaveButton>("セーブ");
		save.GetComponent<SaveButton>().Message = "セーブしますか？";
		SaveConfirm saved = Confirm<SaveConfirm>(save);
		saved.FakeTex = Tex("blank");
		saved.afterPopUpMessage = Txt("saved");
		saved.afterPopUpMessageBad = Txt("not_saved");
		manager.Child = L(Item<ButtonGo>("すすむ"), Item<Button>("ステータス"), Item<Button>("図鑑"),
			save, Item<ButtonTitleBack>("タイトルへ"), Item<Button>("テストバトル"));
		return spinner;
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
		GameObject item = GameObject.Prefab(name);
		SpinnerChild child = item.AddComponent<SpinnerChild>();
		item.AddComponent<T>();
		child.BUTTON_NAME = name;
		child.BLANK_PER = 10;
		child.SCALE_HEIGHT = 5;
		child.bottom = Tex("item");
		child.top = Tex("item_pushed");
		child.OffColor = Tex("item_off");
		child.TextColor = Color.white;
		child.FuncOffDiv = 0.9f;
		child.ViewOnState = L(GAMESTATE.MENU);
		child.FuncOffState = Busy;
		return item;
	}

	static void BuildMap()
	{
		GameObject[] points = new GameObject[6];
		Vector3[] places = { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(0, 0, 20), new Vector3(10, 0, 20),
			new Vector3(20, 0, 20), new Vector3(10, 0, 30) };
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = new GameObject("Point" + i);
			points[i].transform.position = places[i];
			points[i].AddComponent<DestinationInfo>();
			points[i].AddComponent<Collider>().radius = 1;
		}
		Route(points[0], L(points[1], points[2]), L(points[1], points[2]));
		Story(points[2], "story", TEXTMODE.UP);
		Route(points[2], L(points[3]), L(points[3]));

		TextAwaker question = Story(points[3], "branch", TEXTMODE.LOW);
		question.isBranch = true;
		SelectDirection branch = points[3].AddComponent<SelectDirection>();
		branch.ButtonNames = L(Tex("choice_left"), Tex("choice_right"));
		branch.top = Tex("choice_pushed");
		branch.trueRoot = RECTPOS.LEFT;
		branch.BLANK_PER = 20;
		branch.ButtonDepth = -5;
		branch.ViewOnState = L(GAMESTATE.MENU);
		branch.FuncOffState = L(EVENTSTATE.SCENE_MOVE, EVENTSTATE.CONFIRM, EVENTSTATE.WALK);
		Route(points[3], L(points[4]), L(points[5]));
		points[3].AddComponent<ButtonGo>();
		Route(points[5], L(points[3]), L(points[3]));

		GameObject player = new GameObject("Player");
		PlayerController walker = player.AddComponent<PlayerController>();
		walker.speed = 0.5f;
		walker.RotateSpeed = 5;
		walker.div = 0.3f;
		walker.DestinatPoint = L(points[1], points[2]);
		player.AddComponent<Collider>();

		GameObject field = new GameObject("DestinationPoints");
		field.AddComponent<FieldManager>().DestinationPoints = L(points);
	}

	static void Route(GameObject point, List<GameObject> trueRoute, List<GameObject> dummyRoute)
	{
		DestinationPoint next = point.AddComponent<DestinationPoint>();
		next.TrueDestinationPoints = trueRoute;
		next.DummyDestinationPoints = dummyRoute;
	}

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
