/*
 * Pages through a list of tutorial images with back and next buttons, showing a counter such as
 * "2/5" below the image. tutorialIndex is the shared state: the buttons and the N/M keys move it,
 * and DrawTex reads it to pick the image and the button art. Pressing back on the first page
 * switches the game to BeforeState instead of moving the index.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager : BaseButton {
		public Texture2D NextTex;
		public Texture2D BackTex;
		public Texture2D NextTopTex;
		public Texture2D BackTopTex;
		public Texture2D NumberBackTex;

		public List<Texture2D> Tutorials = new List<Texture2D> ();

		/// <summary>
		/// State restored when back is pressed on the first page.
		/// </summary>
		public GAMESTATE BeforeState;

		public float BLANK_PER;
		public float BUTTON_SCALE;

		private Rect nextDrawRect;
		
		private Rect tutorialDrawRect;
		private Rect numberWriteRect;

		public Color TextColor;

		private GUIStyle myCustomStyle = new GUIStyle ();
		
		/// <summary>
		/// Image height divided by its width.
		/// </summary>
		public float TutorialPer;
		private int tutorialIndex;

		private bool pushNextFlag;

		void Start ()
		{
				initialize ();
		}
		void Update ()
		{
				InUpdate ();
		}
		void OnGUI ()
		{
				InGUI ();
		}

		public override void initialize ()
		{
				base.initialize ();
				tutorialIndex = 0;

		// Height left for the image after one button height and two blank margins. Example: a
		// 720x1280 screen with BUTTON_SCALE 5 and BLANK_PER 20 gives 1280-144-72 = 1064. With
		// TutorialPer 1.5 the image is about 709 wide, so it fits and is centred at x about 5; an
		// image wider than the screen takes full width instead.
		float hight = Screen.height - Screen.width / BUTTON_SCALE - Screen.width / BLANK_PER * 2;
				if (hight / TutorialPer < Screen.width) {
						tutorialDrawRect = new Rect ((Screen.width - hight / TutorialPer) / 2, 0, hight / TutorialPer, hight);
				} else {
						tutorialDrawRect = new Rect (0, 0, Screen.width, Screen.width * TutorialPer);
				}

				// The counter band fills everything below the image, and both buttons are
				// vertically centred in it.
				numberWriteRect = new Rect (0, tutorialDrawRect.yMax, Screen.width, Screen.height - tutorialDrawRect.height);

				bottomDrawRect = new Rect(Screen.width/BLANK_PER,numberWriteRect.center.y - Screen.width/BUTTON_SCALE/2,Screen.width/BUTTON_SCALE,Screen.width/BUTTON_SCALE);

		// Mirrors the back button, with its right edge inset width/BLANK_PER from the screen's
		// right.
		nextDrawRect = new Rect (Screen.width * (1 - 1 / BLANK_PER) - bottomDrawRect.width, bottomDrawRect.y, bottomDrawRect.width, bottomDrawRect.height);

				myCustomStyle.font = gameManager.GetComponent<TextManager>().MainFont;
				myCustomStyle.fontSize = (int)(numberWriteRect.height / 3);
				myCustomStyle.normal.textColor = TextColor;
				
				myCustomStyle.alignment = TextAnchor.MiddleCenter;
		}

		public override void TouchAction ()
		{
				if (Input.GetKeyUp (KeyCode.N)) {
						BackButtonAction ();
				}
				if (Input.GetKeyUp (KeyCode.M)) {
						NextButtonAction();	
				}

				// Both buttons share one fingerID, so a press counts only if it begins and ends on
				// the same button with the same finger; that finger sliding off both buttons
				// clears both pressed flags.
				for (int i=0; i<Input.touchCount; i++) {
						Touch touch = Input.GetTouch (i);
						
						Vector2 pos = touch.position;
						pos.y = Screen.height - pos.y;
			if (isPush (pos)) {
					if (touch.phase == TouchPhase.Began) {
							pushFlag = true;
							fingerID = touch.fingerId;
					}
					if (touch.phase == TouchPhase.Ended && pushFlag && fingerID == touch.fingerId) {
							pushFlag = false;
							BackButtonAction ();
					}
			} else if (isInRectangle (pos, nextDrawRect)) {
								if (touch.phase == TouchPhase.Began) {
										pushNextFlag = true;
										fingerID = touch.fingerId;
								}
								if (touch.phase == TouchPhase.Ended && pushNextFlag && fingerID == touch.fingerId) {
										pushNextFlag = false;
										NextButtonAction ();

								}			
						} else if (fingerID == touch.fingerId) {
					pushNextFlag = false;
					pushFlag = false;
			}
				}
				
		}
		
		public override void DrawTex (bool onoff)
		{
				// Tutorials must be non-empty, since index 0 is drawn on the first page.
				GUI.DrawTexture (tutorialDrawRect, Tutorials [tutorialIndex]);
				GUI.DrawTexture (numberWriteRect, NumberBackTex);

				string str = (tutorialIndex + 1) + "/" + Tutorials.Count;
				GUI.Label (numberWriteRect, str, myCustomStyle);

		// On the first page the back button shows the BackTex art, since pressing it leaves the
		// tutorial.
		if (tutorialIndex != 0) {
						if (pushFlag) {
								GUI.DrawTexture (bottomDrawRect, top);
						} else {
								GUI.DrawTexture (bottomDrawRect, bottom);
						}
				} else {
						if (pushFlag) {
								GUI.DrawTexture (bottomDrawRect, BackTopTex);
						} else {
								GUI.DrawTexture (bottomDrawRect, BackTex);
						}
				}

		// Next is hidden on the last page, and a press there does nothing.
		if (tutorialIndex < Tutorials.Count - 1) {
						if (pushNextFlag) {
								GUI.DrawTexture (nextDrawRect, NextTopTex);
						} else {
								GUI.DrawTexture (nextDrawRect, NextTex);
						}
				}
		}
		private void NextButtonAction()
		{
				if (tutorialIndex < Tutorials.Count - 1) {
						tutorialIndex++;
				}
		}
		private void BackButtonAction()
		{
		if (tutorialIndex <= 0) {
						gameManager.GetComponent<GameManager> ().GameStateMachine (BeforeState);
				} else {
						tutorialIndex--;
				}
		}


}
