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
		text.delay = 0.05f;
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
		manager.Child = L(Item<Button>("すすむ"), Item<Button>("ステータス"), Item<Button>("図鑑"),
			Item<Button>("セーブ"), Item<Button>("タイトルへ"), Item<Button>("テストバトル"));
		return spinner;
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
		GameObject[] points = new GameObject[3];
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = new GameObject("Point" + i);
			points[i].AddComponent<DestinationInfo>();
			points[i].AddComponent<Collider>();
		}
		points[1].transform.position = new Vector3(0, 0, 10);
		points[2].transform.position = new Vector3(0, 0, 20);
		DestinationPoint start = points[0].AddComponent<DestinationPoint>();
		start.TrueDestinationPoints = L(points[1], points[2]);
		start.DummyDestinationPoints = L(points[1], points[2]);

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
}
