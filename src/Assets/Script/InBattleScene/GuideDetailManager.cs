/*
 * Enemy detail screen: ShowDetail loads an enemy's text and textures, and OnGUI draws a portrait,
 * two name lines, three text panels and a back button, with rects that SetGuideDetailRect derives
 * from the screen size. In GUIDE state all panels show. In BATTLE and BATTLE_SPINNER each panel
 * stays covered until revealed, tracked in BattleEnemyDetailList as four-int records [enemy type,
 * symptoms, remedy, info], where 1 is covered, 0 revealed and 50 marks a free record. TouchAction
 * handles taps and opens the GuideConfirm popup on the same object for covered panels. Moving to
 * the menu resets the list and BattleExp.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideDetailManager : MonoBehaviour
{

		public GameObject ReferredEnemyPrefab;
		public Rect EnemyTextureRect, ExpandedEnemyTextureRect;
		public Rect EnemyNameRect;
		public Rect RemedyRect, SymptomsRect, BacteriumInfoRect;
		public Rect BackButtonRect;
		public Rect BackGroundTextureRect;
		public Rect EnemyTextureExpandButtonRect, EnemyTextureContractButtonRect;
		public Texture2D EnemyTexture;
		public Texture2D EnemyNameTexture;
		public Texture2D RemedyTexture, SymptomsTexture, BacteriumInfoTexture;
		public Texture2D BackButtonTexture;
		public Texture2D BackGroundTexture, ExpandButtonTexture, ContractButtonTexture;
		public Texture2D RemedyCoverTexture, SymptomsCoverTexture, BacteriumInfoCoverTexture;
		public int GuideDetailDepth;
		/// <summary>
		/// Fractions of screen height where the layout bands split. AliceLine is read as set, but
		/// as a fraction of screen width for the portrait column; the other four are recomputed in
		/// SetGuideDetailRect.
		/// </summary>
		public float AliceLine, BobLine, CathyLine, DaniellLine, EmilyLine;
		
		/// <summary>
		/// Margins as fractions of each element's enclosing band. SetGuideDetailRect rewrites some
		/// of the portrait's four: it mirrors one margin and centres the portrait on the other
		/// axis.
		/// </summary>
		public float EnemyTextureLeft, EnemyTexture_Bob, EnemyTextureTop, EnemyTexture_Alice;
		public float Alice_EnemyName, EnemyNameTop, EnemyNameRight, EnemyName_Bob;
		public float Bob_Symptoms, SymptomsLeft, SymptomsRigth, Symptoms_Cathy;
		public float Cathy_Remedy, RemedyLeft, RemedyRight, Remedy_Daniell;
		public float Daniell_BacteriumInfo, BacteriumInfoLeft, BacteriumInfoRight, BacteriumInfo_Emily;
		public float Emily_BackButton, BackButtonLeft, BackButtonRight, BackButtonBottom;

		protected GameObject gameManager;
		protected bool GuideDetailOnFlag;
		/// <summary>
		/// Press flags remember that a Began touch landed on a panel, so that only a matching Ended
		/// acts. ChangeEnemyTextureFlag true means texture B is on screen.
		/// </summary>
		bool PushBackButtonFlag, EnemyTextureExpandFlag, ChangeEnemyTextureFlag = true, PushRemedyFlag, PushSymptomsFlag, PushInfoFlag;
		int EnemyID;
		GUIStyle SymptomsCustomStyle = new GUIStyle ();
		GUIStyle RemedyCustomStyle = new GUIStyle ();
		GUIStyle InfoCustomStyle = new GUIStyle ();
		GUIStyle EnemyNameCustomStyleA = new GUIStyle ();
		GUIStyle EnemyNameCustomStyleB = new GUIStyle ();
	
		GUIStyle CoverTextCustomStyle = new GUIStyle ();
		GUIStyle ItemNameCustomStyle = new GUIStyle ();
		EVENTSTATE PreEventState;
		protected Vector2 InitPos;
		protected int fingerID;
		public string[] TextSetArray;
		public string EnemyNameStrA, EnemyNameStrB, SymptomsStr, RemedyStr, BacteriumInfoStr;
		int index;
		/// <summary>
		/// Four ints per enemy met in battle: type, then the symptoms, remedy and info cover states
		/// (1 covered, 0 revealed). ListInitialize sets every entry to 50, the free marker.
		/// </summary>
		public List<int> BattleEnemyDetailList = new List<int> ();
		/// <summary>
		/// Start of the current enemy's record in BattleEnemyDetailList, set by
		/// SetEnemyDetailFlagList.
		/// </summary>
		public int ReferredEnemyIndex;
		float battleExp;

		public float BattleExp {
				get {
						return battleExp;
				}
				set {
						battleExp = value;
				}
		}
	
		// Use this for initialization
		void Start ()
		{
				initialize ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Touch input runs only while the view is open and the event state is GUIDEDETAIL,
				// so taps are ignored in other states such as CONFIRM.
				if (GuideDetailOnFlag == true && gameManager.GetComponent<GameManager> ().EventState == EVENTSTATE.GUIDEDETAIL) {
						TouchAction ();
				}
				// Runs on every frame while this state pair holds, clearing the reveal records and
				// BattleExp before the next use.
				if (gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.MENU && gameManager.GetComponent<GameManager> ().EventState == EVENTSTATE.SCENE_MOVE) {
						ListInitialize (BattleEnemyDetailList);
						BattleExp = 0.0f;
				}
		}

		void OnGUI ()
		{
				if (GuideDetailOnFlag == true) {
						// The view is also drawn during CONFIRM, so the detail stays visible
						// behind the GuideConfirm popup.
						if (gameManager.GetComponent<GameManager> ().EventState == EVENTSTATE.GUIDEDETAIL || gameManager.GetComponent<GameManager> ().EventState == EVENTSTATE.CONFIRM) {
								DrawTex ();
						}
				}
		}

	
		protected virtual void initialize ()
		{
				// Layout comes from the screen size when this runs; no other method here
				// recomputes the rects.
				gameManager = GameObject.Find ("GameManager");
				
				SetGuideDetailRect ();

				battleExp = 0;
		}
	
		void SetGuideDetailRect ()
		{
			// The top band's height in pixels equals the portrait column's width. At 1080x1920
			// with AliceLine 0.5, BobLine = 540/1920 = 0.28125.
			BobLine = Screen.width * AliceLine / Screen.height;
			// Screen.height cancels out, so each band is a share of the space below BobLine: 15%
			// symptoms, 15% remedy and 60% info, leaving 10% for the back button. With BobLine
			// 0.28125 the lines come to 0.38906, 0.49688 and 0.92813.
			CathyLine = BobLine + Screen.height * (1.0f - BobLine) * 0.15f / Screen.height;
			DaniellLine = CathyLine + Screen.height * (1.0f - BobLine) * 0.15f / Screen.height;
			EmilyLine = DaniellLine + Screen.height * (1.0f - BobLine) * 0.6f / Screen.height;

			BackGroundTextureRect = new Rect (0, 0, Screen.width, Screen.height);
		
			// Both sides are the top band's pixel width and height, which BobLine's definition
			// makes equal. The first branch sizes the square portrait from the width, the second
			// from the height; each centres it on the other axis.
			if (Screen.width * AliceLine <= Screen.height * BobLine) {
							EnemyTexture_Alice = EnemyTextureLeft;
					// Width keeps EnemyTextureLeft on both sides. With a 540 px column and Left
					// 0.1 the portrait is 432 px, the top margin comes out as (540-432)/1080 =
					// 0.1, and the portrait sits at (54, 54).
					EnemyTextureRect.width = Screen.width * AliceLine * (1.0f - EnemyTexture_Alice - EnemyTextureLeft);
							EnemyTextureRect.height = EnemyTextureRect.width;
							EnemyTextureTop = (Screen.height * BobLine - EnemyTextureRect.height) / (2.0f * (Screen.height * BobLine));
							EnemyTexture_Bob = EnemyTextureTop;
							EnemyTextureRect.x = Screen.width * AliceLine * EnemyTextureLeft;
							EnemyTextureRect.y = Screen.height * BobLine * EnemyTextureTop;

					} else {
							EnemyTexture_Bob = EnemyTextureTop;
							EnemyTextureRect.height = Screen.height * BobLine * (1.0f - EnemyTexture_Bob - EnemyTextureTop);
							EnemyTextureRect.width = EnemyTextureRect.height;
							EnemyTextureLeft = (Screen.width * AliceLine - EnemyTextureRect.width) / (2.0f * (Screen.width * AliceLine));
							EnemyTexture_Alice = EnemyTextureLeft;
							EnemyTextureRect.x = Screen.width * AliceLine * EnemyTextureLeft;
							EnemyTextureRect.y = Screen.height * BobLine * EnemyTextureTop;
						
					}

			// A square as wide as the screen, centred vertically (the offset uses integer
			// division), shown over everything while expanded.
			ExpandedEnemyTextureRect = new Rect (0, (Screen.height - Screen.width) / 2, Screen.width, Screen.width);
			// The expand and contract buttons take the bottom-right fifth of the portrait and of
			// the expanded square.
			EnemyTextureExpandButtonRect = new Rect (EnemyTextureRect.x + EnemyTextureRect.width - EnemyTextureRect.width / 5.0f, EnemyTextureRect.y + EnemyTextureRect.height - EnemyTextureRect.height / 5.0f, EnemyTextureRect.width / 5.0f, EnemyTextureRect.height / 5.0f);
			EnemyTextureContractButtonRect = new Rect (ExpandedEnemyTextureRect.x + ExpandedEnemyTextureRect.width - ExpandedEnemyTextureRect.width / 5.0f, ExpandedEnemyTextureRect.y + ExpandedEnemyTextureRect.height - ExpandedEnemyTextureRect.height / 5.0f, ExpandedEnemyTextureRect.width / 5.0f, ExpandedEnemyTextureRect.height / 5.0f);
		
			// The name area sits right of the portrait column and shares the portrait's top and
			// height.
			EnemyNameRect = new Rect (Screen.width * AliceLine + Screen.width * (1.0f - AliceLine) * Alice_EnemyName, EnemyTextureRect.y, Screen.width * (1.0f - AliceLine) * (1.0f - Alice_EnemyName - EnemyNameRight), EnemyTextureRect.height);
			// Each panel spans its band with fractional margins. For example, the symptoms top is
			// the BobLine band start plus Bob_Symptoms of the band height.
			SymptomsRect = new Rect (Screen.width * SymptomsLeft, Screen.height * BobLine + Screen.height * (CathyLine - BobLine) * Bob_Symptoms, Screen.width * (1.0f - SymptomsLeft - SymptomsRigth), Screen.height * (CathyLine - BobLine) * (1.0f - Bob_Symptoms - Symptoms_Cathy));
			RemedyRect = new Rect (Screen.width * RemedyLeft, Screen.height * CathyLine + Screen.height * (DaniellLine - CathyLine) * Cathy_Remedy, Screen.width * (1.0f - RemedyLeft - RemedyRight), Screen.height * (DaniellLine - CathyLine) * (1.0f - Cathy_Remedy - Remedy_Daniell));
			BacteriumInfoRect = new Rect (BacteriumInfoLeft * Screen.width, Screen.height * DaniellLine + Screen.height * (EmilyLine - DaniellLine) * Daniell_BacteriumInfo, Screen.width * (1.0f - BacteriumInfoLeft - BacteriumInfoRight), Screen.height * (EmilyLine - DaniellLine) * (1.0f - Daniell_BacteriumInfo - BacteriumInfo_Emily));
			// The width uses the band height, just as the height does, so the back button is
			// square.
			BackButtonRect = new Rect (Screen.width * BackButtonLeft, Screen.height * EmilyLine + Screen.height * (1.0f - EmilyLine) * Emily_BackButton, Screen.height * (1.0f - EmilyLine) * (1.0f - Emily_BackButton - BackButtonBottom), Screen.height * (1.0f - EmilyLine) * (1.0f - Emily_BackButton - BackButtonBottom));
		}
		public void DrawTex ()					//テクスチャ表示ロジック
		{
		// Later draw calls paint over earlier ones, so the background comes first and the expanded
		// overlay last.
		GUI.depth = GuideDetailDepth;
				GUI.DrawTexture (BackGroundTextureRect, BackGroundTexture);
				GUI.DrawTexture (EnemyNameRect, EnemyNameTexture);
				GUI.DrawTexture (BackButtonRect, BackButtonTexture);
		// The name area splits into two half-height labels, one for each name line.
		GUI.Label (new Rect(EnemyNameRect.x,EnemyNameRect.y , EnemyNameRect.width , EnemyNameRect.height / 2), EnemyNameStrA, EnemyNameCustomStyleA);
		GUI.Label (new Rect(EnemyNameRect.x,EnemyNameRect.y + EnemyNameRect.height / 2.0f, EnemyNameRect.width , EnemyNameRect.height / 2.0f), EnemyNameStrB, EnemyNameCustomStyleB);

				// Heading and body labels share a rect; the body style is offset down so the text
				// sits under the heading.
				if (gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.GUIDE) {
						GUI.DrawTexture (SymptomsRect, SymptomsTexture);
						GUI.DrawTexture (RemedyRect, RemedyTexture);
						GUI.DrawTexture (BacteriumInfoRect, BacteriumInfoTexture);
						GUI.Label (SymptomsRect, "＜症状＞", ItemNameCustomStyle);
						GUI.Label (RemedyRect, "＜療法＞", ItemNameCustomStyle);
						GUI.Label (BacteriumInfoRect, "＜詳細＞", ItemNameCustomStyle);
						GUI.Label (SymptomsRect, SymptomsStr, SymptomsCustomStyle);
						GUI.Label (RemedyRect, RemedyStr, RemedyCustomStyle);
						GUI.Label (BacteriumInfoRect, BacteriumInfoStr, InfoCustomStyle);
				}

				if (gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE ||
		    gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE_SPINNER
		    ) {
						// Each cover check reads the current enemy's record. Values other than 1
						// or 0, such as the free marker 50, draw neither a cover nor text.
						if (BattleEnemyDetailList [ReferredEnemyIndex + 1] == 1) {
								GUI.DrawTexture (SymptomsRect, SymptomsCoverTexture);
								GUI.Label (SymptomsRect, "症状", CoverTextCustomStyle);
						} else if (BattleEnemyDetailList [ReferredEnemyIndex + 1] == 0) {
								GUI.DrawTexture (SymptomsRect, SymptomsTexture);
								GUI.Label (SymptomsRect, "＜症状＞", ItemNameCustomStyle);
								GUI.Label (SymptomsRect, SymptomsStr, SymptomsCustomStyle);
						}

						if (BattleEnemyDetailList [ReferredEnemyIndex + 2] == 1) {
								GUI.DrawTexture (RemedyRect, RemedyCoverTexture);
								GUI.Label (RemedyRect, "療法", CoverTextCustomStyle);
						} else if (BattleEnemyDetailList [ReferredEnemyIndex + 2] == 0) {
								GUI.DrawTexture (RemedyRect, RemedyTexture);
								GUI.Label (RemedyRect, "＜療法＞", ItemNameCustomStyle);

								GUI.Label (RemedyRect, RemedyStr, RemedyCustomStyle);
						}

						if (BattleEnemyDetailList [ReferredEnemyIndex + 3] == 1) {

								GUI.DrawTexture (BacteriumInfoRect, BacteriumInfoCoverTexture);
								GUI.Label (BacteriumInfoRect, "詳細", CoverTextCustomStyle);
						} else if (BattleEnemyDetailList [ReferredEnemyIndex + 3] == 0) {
								GUI.DrawTexture (BacteriumInfoRect, BacteriumInfoTexture);
								GUI.Label (BacteriumInfoRect, "＜詳細＞", ItemNameCustomStyle);
								GUI.Label (BacteriumInfoRect, BacteriumInfoStr, InfoCustomStyle);
						}


				}
				GUI.DrawTexture (EnemyTextureRect, EnemyTexture);
				GUI.DrawTexture (EnemyTextureExpandButtonRect, ExpandButtonTexture);
				// While expanded, the background is repainted over the whole screen before the
				// large portrait, hiding the detail beneath it.
				if (EnemyTextureExpandFlag == true) {
						GUI.DrawTexture (BackGroundTextureRect, BackGroundTexture);
						GUI.DrawTexture (ExpandedEnemyTextureRect, EnemyTexture);
						GUI.DrawTexture (EnemyTextureContractButtonRect, ContractButtonTexture);
				}
		
		}

		public virtual void TouchAction ()		//タッチ操作ロジック
		{
		// The A key closes the view just as the back button does.
		if (Input.GetKeyUp (KeyCode.A)) {
			CloseDetail ();
		}
				for (int i = 0; i < Input.touchCount; i++) {
						Touch temporaryTouch = Input.GetTouch (i);
			Vector2 point = temporaryTouch.position;
			// Touch positions count up from the bottom while GUI rects count down from the top, so
			// y is flipped before the hit tests.
			point.y = Screen.height - point.y;
						// Press pattern: a Began inside the area records fingerID, and an Ended
						// inside with the same finger acts. All areas share fingerID, so a newer
						// Began elsewhere replaces it.
						if (isInRectangle (point, BackButtonRect) == true && EnemyTextureExpandFlag != true) {
								if (temporaryTouch.phase == TouchPhase.Began) {
										PushBackButtonFlag = true;
										fingerID = temporaryTouch.fingerId;
					InitPos = point;
								}
				if (temporaryTouch.phase == TouchPhase.Ended && PushBackButtonFlag == true && fingerID == temporaryTouch.fingerId) {
										PushBackButtonFlag = false;
										CloseDetail ();
				}
						} 

						if (isInRectangle (point, SymptomsRect) == true && EnemyTextureExpandFlag != true) {
				// Panels react to taps only in battle states; in GUIDE state they are plain text.
				if (gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE ||
			    gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE_SPINNER
			    ) {
												if (temporaryTouch.phase == TouchPhase.Began) {
						fingerID = temporaryTouch.fingerId;
						InitPos = point;
														PushSymptomsFlag = true;
												} else if (PushSymptomsFlag == true && temporaryTouch.phase == TouchPhase.Ended && BattleEnemyDetailList [ReferredEnemyIndex + 1] == 1 && fingerID == temporaryTouch.fingerId) {
														// Only a covered panel (1) gets here. The event
														// state is set to NOEVENT, then the popup opens
														// through the GuideConfirm on this same GameObject.
														// The 10 is only the displayed percent; GuideConfirm
														// sets the 0.1 it adds for panel 1 separately.
														Debug.Log (gameManager.GetComponent<GameManager> ().EventState);
														gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.NOEVENT);
														GetComponent<GuideConfirm> ().PopUp (10, 1, ReferredEnemyIndex);

														PushSymptomsFlag = false;
														
												}
						}
						}


						if (isInRectangle (point, RemedyRect) == true && EnemyTextureExpandFlag != true) {
				if(
			    gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE ||
			    gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE_SPINNER
			    ){
					if (temporaryTouch.phase == TouchPhase.Began) {
						fingerID = temporaryTouch.fingerId;
						InitPos = point;
						PushRemedyFlag = true;
						} else if (PushRemedyFlag == true && temporaryTouch.phase == TouchPhase.Ended && BattleEnemyDetailList [ReferredEnemyIndex + 2] == 1 && fingerID == temporaryTouch.fingerId) {
						gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.NOEVENT);
						// Panel 2 shows 50 percent, paired with the 0.5 that GuideConfirm adds for
						// it.
						GetComponent<GuideConfirm> ().PopUp (50, 2, ReferredEnemyIndex);

							PushRemedyFlag = false;		
						}
								}
						}

						if (isInRectangle (point, BacteriumInfoRect) == true && EnemyTextureExpandFlag != true) {
				if (gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE ||
			    gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE_SPINNER
			    ) {
					if (temporaryTouch.phase == TouchPhase.Began) {
						fingerID = temporaryTouch.fingerId;
						InitPos = point;
						PushInfoFlag = true;
						} else if (PushInfoFlag == true && temporaryTouch.phase == TouchPhase.Ended && BattleEnemyDetailList [ReferredEnemyIndex + 3] == 1 && fingerID == temporaryTouch.fingerId) {
						gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.NOEVENT);
						GetComponent<GuideConfirm> ().PopUp (10, 3, ReferredEnemyIndex);

							PushInfoFlag = false;
		
								}
								
						}
						
						}
						// The expand button is excluded so that pressing it does not also swap the
						// texture.
						if (isInRectangle (point, EnemyTextureRect) == true && isInRectangle (point, EnemyTextureExpandButtonRect) == false && EnemyTextureExpandFlag != true) {
								if (temporaryTouch.phase == TouchPhase.Began) {
					fingerID = temporaryTouch.fingerId;
					InitPos = point;
								}
				if (temporaryTouch.phase == TouchPhase.Ended && fingerID == temporaryTouch.fingerId) {
										// ShowDetail starts on texture B with this flag true, so
										// successive taps show A, B, A and so on.
										if (ChangeEnemyTextureFlag == true) {
												ChangeEnemyTextureFlag = false;
						EnemyTexture = ReferredEnemyPrefab.GetComponent<EnemyData> ().EnemyTextureDataA;
										} else {

												ChangeEnemyTextureFlag = true;
						EnemyTexture = ReferredEnemyPrefab.GetComponent<EnemyData> ().EnemyTextureDataB;
										}
				}
						}
						// Only the contract button responds while expanded; every other area
						// checks that the view is not expanded.
						if (isInRectangle (point, EnemyTextureContractButtonRect) == true && EnemyTextureExpandFlag == true) {
								if (temporaryTouch.phase == TouchPhase.Began) {
					fingerID = temporaryTouch.fingerId;
					InitPos = point;
								}
				if (temporaryTouch.phase == TouchPhase.Ended && fingerID == temporaryTouch.fingerId) {
										EnemyTextureExpandFlag = false;
				}
						}

						if (isInRectangle (point, EnemyTextureExpandButtonRect) == true && EnemyTextureExpandFlag != true) {
								if (temporaryTouch.phase == TouchPhase.Began) {
										fingerID = temporaryTouch.fingerId;
										InitPos = point;
								}
				if (temporaryTouch.phase == TouchPhase.Ended && fingerID == temporaryTouch.fingerId) {
						EnemyTextureExpandFlag = true;
				}
						}
				}
						

		}

		/// <summary>
		/// Fills texts and styles, resets to texture B and sets the event state directly. In battle
		/// it then finds or claims the enemy's record, before GuideDetailOnFlag turns on drawing
		/// and input.
		/// </summary>
		public void ShowDetail (GameObject EnemyPrefab)
		{
		ReferredEnemyPrefab = EnemyPrefab;
		SetEnemyDataItem (ReferredEnemyPrefab);
		EnemyTexture = ReferredEnemyPrefab.GetComponent<EnemyData>().EnemyTextureDataB;
		ChangeEnemyTextureFlag = true;
				gameManager.GetComponent<GameManager> ().EventState = EVENTSTATE.GUIDEDETAIL;
				if (gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE ||
		    gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE_SPINNER


		    ) {
						SetEnemyDetailFlagList (EnemyPrefab);
				}
		GuideDetailOnFlag = true;
		}

		public void SetEnemyDetailFlagList (GameObject TouchedEnemy)
		{ 
				// Scans records in steps of four, so Count must be a multiple of four for i + 3 to
				// stay in range. A free record (key 50) is claimed with all covers set to 1, or a
				// record with the same type is reused, whichever comes first. If neither is found,
				// ReferredEnemyIndex keeps its old value. For example, starting from eight 50s,
				// type 3 gives [3,1,1,1,50,50,50,50] at index 0.
				for (int i = 0; i < BattleEnemyDetailList.Count; i+=4) {
						if (BattleEnemyDetailList [i] == 50) {

								BattleEnemyDetailList [i] = (int)TouchedEnemy.GetComponent<CharacterBase> ().CharaType;
								BattleEnemyDetailList [i + 1] = 1;
								BattleEnemyDetailList [i + 2] = 1;
								BattleEnemyDetailList [i + 3] = 1;
								ReferredEnemyIndex = i;
								break;
				} else if (BattleEnemyDetailList [i] == (int)TouchedEnemy.GetComponent<CharacterBase> ().CharaType) {
								ReferredEnemyIndex = i;
								break;
						}
				}
		}


		
		public void SetEnemyDataItem (GameObject EnemyPrefab)
		{
				TextSetArray = EnemyPrefab.GetComponent<EnemyData> ().EnemyDataDetail.text.Split ("\n" [0]);
				index = 0;
				EnemyNameStrA = TextSetArray [index];
				index++;
				EnemyNameStrB = TextSetArray [index];
				index++;
				SymptomsStr = TextSetArray [index];
				index++;
				SymptomsStr = SymptomsStr + "\n" + TextSetArray [index];
				index++;
				SymptomsStr = SymptomsStr + "\n" + TextSetArray [index];
				index++;
				RemedyStr = TextSetArray [index];
				index++;
				RemedyStr = RemedyStr + "\n" + TextSetArray [index];
				index++;
				RemedyStr = RemedyStr + "\n" + TextSetArray [index];
				index++;
				BacteriumInfoStr = TextSetArray [index];
				while (index < TextSetArray.Length - 1) {
						index++;
						BacteriumInfoStr = BacteriumInfoStr + "\n" + TextSetArray [index];
				}

		

				// Styles depend on the rect sizes and the text manager's font, so each ShowDetail
				// rebuilds them.
				SetCustomStyle ();
		}

		public void SetCustomStyle ()
		{
		EnemyNameCustomStyleA.font = gameManager.GetComponent<TextManager> ().MainFont;
		EnemyNameCustomStyleA.alignment = TextAnchor.LowerCenter;
		// The (int) cast applies to the width before the arithmetic, so sizes use integer
		// division. A 440 px name area gives 40 for the first line and 880/30 = 29 for the second.
		EnemyNameCustomStyleA.fontSize = (int)EnemyNameRect.width / 11;
		EnemyNameCustomStyleA.normal.textColor = Color.white;

		EnemyNameCustomStyleB.font = gameManager.GetComponent<TextManager> ().MainFont;
		EnemyNameCustomStyleB.alignment = TextAnchor.MiddleCenter;
		EnemyNameCustomStyleB.fontSize = (int)EnemyNameRect.width * 2 / 30;
		EnemyNameCustomStyleB.normal.textColor = Color.white;

		SymptomsCustomStyle.font = gameManager.GetComponent<TextManager> ().MainFont;
		SymptomsCustomStyle.alignment = TextAnchor.UpperLeft;
		SymptomsCustomStyle.fontSize = (int)SymptomsRect.width / 28;
		// The vertical offset equals the heading font size (SymptomsRect.width / 28), pushing the
		// body text one line below the heading label drawn in the same rect. The remedy and info
		// styles reuse this same offset.
		SymptomsCustomStyle.contentOffset = new Vector2 (SymptomsRect.width / 70.0f, (int)SymptomsRect.width / 28);
		SymptomsCustomStyle.normal.textColor = Color.white;
		RemedyCustomStyle.font = gameManager.GetComponent<TextManager> ().MainFont;		RemedyCustomStyle.alignment = TextAnchor.UpperLeft;
		RemedyCustomStyle.fontSize = (int)RemedyRect.width / 28;		RemedyCustomStyle.contentOffset = new Vector2 (RemedyRect.width / 70.0f, (int)SymptomsRect.width / 28);
		RemedyCustomStyle.normal.textColor = Color.white;		InfoCustomStyle.font = gameManager.GetComponent<TextManager> ().MainFont;		InfoCustomStyle.alignment = TextAnchor.UpperLeft;
		InfoCustomStyle.fontSize = (int)BacteriumInfoRect.width / 20;		InfoCustomStyle.contentOffset = new Vector2 (BacteriumInfoRect.width / 30.0f, (int)SymptomsRect.width / 28);
		InfoCustomStyle.normal.textColor = Color.white;
		// The cover label size is half the remedy panel's height.
		CoverTextCustomStyle.font = gameManager.GetComponent<TextManager> ().MainFont;		CoverTextCustomStyle.fontSize = (int)RemedyRect.height / 2;
		CoverTextCustomStyle.alignment = TextAnchor.MiddleCenter;		CoverTextCustomStyle.normal.textColor = Color.white;
		ItemNameCustomStyle.font = gameManager.GetComponent<TextManager> ().MainFont;		ItemNameCustomStyle.fontSize = (int)SymptomsRect.width / 28;
		ItemNameCustomStyle.alignment = TextAnchor.UpperLeft;		ItemNameCustomStyle.normal.textColor = Color.white;
		}

		/// <summary>
		/// Edges count as inside; rects are in GUI coordinates, with the origin at the top left.
		/// </summary>
		public bool isInRectangle (Vector2 pos, Rect rectan)
		{
				if (rectan.x <= pos.x && pos.x <= (rectan.x + rectan.width) && rectan.y <= pos.y && pos.y <= (rectan.y + rectan.height)) {
						return true;
				} else {
						return false;
				}
		}

		/// <summary>
		/// Leaves the event state at NOEVENT; drawing and touch handling stop with the flag.
		/// </summary>
		public void CloseDetail ()
		{
				GuideDetailOnFlag = false;
				gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.NOEVENT);
		}
	
		/// <summary>
		/// Sets every entry to 50, the free-record marker that SetEnemyDetailFlagList looks for.
		/// </summary>
		public void ListInitialize (List<int> List)
		{
				for (int i = 0; i < List.Count; i++) {
						List [i] = 50;
				}
		}

	
}
