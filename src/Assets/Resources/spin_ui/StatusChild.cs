/*
 * Draws one row of a status list that StatusSpinnerManager controls. A row with an empty
 * MonsterStatus is a leaf: it shows a name, StarNum stars for the level and an experience bar that
 * asks the manager to confirm a level-up. A row with entries opens them through CopyAndStart
 * instead. FixedUpdate reads the level from DataManager into nowStage and rebuilds the cost text,
 * and ResizeBottomRect places the name, stars and bar inside the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatusChild : SpinnerChild
{
	public Color NameColor;	// 名前の部分のカラー
	public Texture2D StarTex;	// レベル星印です
	public Texture2D NoStarTex;	// 非レベル星印です
	public Texture2D UseExpTex; // 名前の下のレベルアップに使う経験値を示すテクスチャ
	public Texture2D OffUseTex; // ↑と同じ
	public int StarNum;	// 星の数
	public List<GameObject> MonsterStatus = new List<GameObject>();	// ステータスを上げるディケタ用の子
	public List<int> ExpList = new List<int>(); // 次のレベルに上げるのに必要な経験値
	public TextAsset ExplanationTxt; // 説明文
	private string useExpStirng;	// レベルに使う経験値の降臨の表記
	/// <summary>
	/// Stars 0 through nowStage are drawn filled, so level 0 shows one filled star.
	/// </summary>
	private int nowStage;	// 今どこのステージか
	public StatusType SpinnerType;	// 一項目のステータスタイプ
	public MyCharaTag SpinnerTag;	// 一項目のディケタのキャラクター（菌ID)
	private List<Rect> starDrawRects = new List<Rect>();	//	星の描画箇所群
	private Rect nameDrawRect;	// 名前の描画箇所
	private Rect useDrawRect;		// 経験値の描画箇所
	private bool pushUseFlag;	// 経験値の部分が押されているか
	private GUIStyle myUseExpStyle = new GUIStyle();	// 名前の下の経験値を書いてるとこの休止

	void Start ()
	{
		initialize ();
	}

	void Update ()
	{
		InUpdate ();
	}

	void FixedUpdate ()
	{
		GetOwnStage ();
	}

	void OnGUI() 
	{
		if (onFlag) {
			InGUI ();
		}
	}

	public override void TouchAction()
	{
		for(int i = 0; i < Input.touchCount; i++){
			Touch touch = Input.GetTouch(i);
			Vector2 tempPos = touch.position;	tempPos.y = Screen.height - tempPos.y;

			// For a leaf, touches on the experience bar are kept apart from the row press; for a
			// category row, the whole button is one press target.
			if(!CheckThisChild () && isPush(tempPos) || CheckThisChild () && !isInRectangle(tempPos, useDrawRect) && isPush(tempPos)){

				if (touch.phase == TouchPhase.Began) {
					pushFlag = true;	fingerID = touch.fingerId;
					InitPos = tempPos;
				}
				if (touch.phase == TouchPhase.Ended && pushFlag && fingerID == touch.fingerId) {
					pushFlag = false; 
					ButtonAction();
					if(audio != null){
						if(audio.isPlaying) audio.Stop();
						audio.Play();
					}
				}
			}
			else {
				// A press on the bar fires ConfirmButtonAction on release by the same finger,
				// which acts only for a leaf.
				if(isInRectangle(tempPos, useDrawRect)){
					
					if (touch.phase == TouchPhase.Began) {
						pushUseFlag = true;	fingerID = touch.fingerId;
						InitPos = tempPos;
					}
					if (touch.phase == TouchPhase.Ended && pushUseFlag && fingerID == touch.fingerId) {
						pushUseFlag = false; 
						ConfirmButtonAction();
						if(audio != null){
							if(audio.isPlaying) audio.Stop();
							audio.Play();
						}
					}
				}
				else{
					if(fingerID == touch.fingerId) {
						pushUseFlag = false; pushFlag = false;
					}
				}
			}
			if (touch.phase == TouchPhase.Moved){
				// Moving more than half the button height from the touch start cancels both
				// presses, so a scroll drag does not count as a tap.
				if ((InitPos-tempPos).magnitude > bottomDrawRect.height /2){
					pushFlag = false; pushUseFlag = false;
				}
			}
		}
	}

	public override void DrawTex (bool onoff)
	{	
		GUI.depth = ButtonDepth;
		if (funcOffFlag) {
			GUI.depth = ButtonDepth;
			GUI.color = new Color(0.8f, 0.8f, 0.8f, 0.5f);
		}
		else{
			// Enabled rows draw one depth level in front of their slot depth; disabled rows are
			// grayed and half transparent.
			GUI.depth = ButtonDepth-1;
			GUI.color = new Color(1f, 1f, 1f, 1f);
		}
		GUI.DrawTexture (bottomDrawRect, bottom);
		// Font size stays 0 until ResizeBottomRect has run, so no label appears before layout.
		if (myCustomStyle.fontSize != 0) {
			GUI.Label (nameDrawRect, buttonName, myCustomStyle);
		}
		if (CheckThisChild()) {
			// The bar shows the off texture when a level-up is not possible, the pressed color
			// while it is held, and the normal texture otherwise.
			if (!CheckCanLevelUp ()) {
				GUI.DrawTexture (useDrawRect, OffUseTex);
			}
			else if(pushUseFlag){
				GUI.DrawTexture (useDrawRect, OffColor);
			}
			else{
				GUI.DrawTexture (useDrawRect, UseExpTex);
			}
			for (int i = 0; i <= nowStage; i++) {
				GUI.DrawTexture (starDrawRects [i], StarTex);
			}
			for (int i = (nowStage+1); i < starDrawRects.Count; i++) {
				GUI.DrawTexture (starDrawRects [i], NoStarTex);
			}
			if (myUseExpStyle.fontSize != 0) {
				GUI.Label (useDrawRect, useExpStirng, myUseExpStyle);
			}
		}
		if (pushFlag) {
			GUI.DrawTexture (bottomDrawRect, top);
		}
	}

	public override void initialize ()
	{
		gameManager = GameObject.Find ("GameManager");
		buttonState = gameManager.GetComponent<GameManager> ().GameState;

		bottomDrawRect = new Rect (0, 0, 0, 0);
		nameDrawRect = new Rect (0, 0, 0, 0);
		useDrawRect = new Rect (0, 0, 0, 0);
		starDrawRects.Clear ();
		for (int i = 0; i < StarNum; i++) {
			starDrawRects.Add(new Rect (0, 0, 0, 0));
		}

		myCustomStyle.font = gameManager.GetComponent<TextManager> ().MainFont;
		myCustomStyle.normal.textColor = NameColor;
		myCustomStyle.fontStyle = FontStyle.Bold;
		myCustomStyle.alignment = TextAnchor.MiddleCenter;

		myUseExpStyle.font = gameManager.GetComponent<TextManager> ().MainFont;
		myUseExpStyle.normal.textColor = TextColor;
		myUseExpStyle.fontStyle = FontStyle.BoldAndItalic;
		myUseExpStyle.alignment = TextAnchor.MiddleCenter;

		if (buttonName == null) {
			buttonName = BUTTON_NAME;
		}
	}

	public override void ButtonAction()
	{
		// A category row hands its sub-entries and character to the manager, and every row then
		// sends its explanation text.
		if (!CheckThisChild()) {
			NowManager.GetComponent<StatusSpinnerManager>().CopyAndStart(MonsterStatus, SpinnerTag);
		}
		NowManager.GetComponent<StatusSpinnerManager>().SetExplaneTxt(ExplanationTxt);
	}

	public void ConfirmButtonAction()
	{	if (CheckThisChild () && nowStage < StarNum && CheckCanLevelUp()) {
			// The cost sent is ExpList at the current level, which is the experience needed for
			// the next level.
			NowManager.GetComponent<StatusSpinnerManager>().ConfirmButtonAction(ExpList[nowStage], SpinnerType, SpinnerTag);
		}
	}

	public override void ResizeBottomRect (Rect baserectan, RECTPOS center, Vector2 pos, bool disx, bool flat, int listcount)
	{
		// These overrides give status rows the flat, vertical layout whatever the manager passes.
		// initialize runs first so the star rectangles match StarNum and the styles are reset.
		flat = true;
		disx = false;
		initialize ();
		base.ResizeBottomRect (baserectan, center, pos, disx, flat, listcount);
		nameDrawRect = new Rect (bottomDrawRect.x + bottomDrawRect.width / BLANK_PER, bottomDrawRect.y,
		                          bottomDrawRect.width / 3f, bottomDrawRect.height / 4f);
		useDrawRect = new Rect (bottomDrawRect.x, bottomDrawRect.yMax - bottomDrawRect.height / 4f,
		                         bottomDrawRect.width , bottomDrawRect.height / 4f);
		// Stars are squares of half the row height with equal gaps, placed just under the name
		// box. For a 600x200 row with 5 stars, each side is 100 and each gap is (600 - 500) / 6 ≈
		// 16.7.
		float div = ((bottomDrawRect.width - bottomDrawRect.height/2*StarNum) / (StarNum + 1));
		for (int i = 0; i < StarNum; i++) {
			starDrawRects[i] = new Rect((div*(1+i)) + bottomDrawRect.x+bottomDrawRect.height/2*i, bottomDrawRect.y+nameDrawRect.height,
			                            bottomDrawRect.height/2, bottomDrawRect.height/2);
		}

		// Name text is 80% of its box height, and bar text is 70% of the bar height.
		myCustomStyle.fontSize = (int)(nameDrawRect.height*0.8f);
		myUseExpStyle.fontSize = (int)(useDrawRect.height*0.7f);
		myCustomStyle.contentOffset = new Vector2 (nameDrawRect.height*0.3f, nameDrawRect.height*0.1f);
	}

	private void GetOwnStage ()
	{
		// The NUMBER type reads the shared BacteriaNum; other types index the tag's level array by
		// the enum value.
		if (SpinnerType == StatusType.NUMBER) {
			nowStage = gameManager.GetComponent<DataManager> ().BacteriaNum;
			SetUseString ();	return;
		}
		switch (SpinnerTag) {
		case MyCharaTag.A:
			nowStage = gameManager.GetComponent<DataManager> ().BacteriaA [(int)SpinnerType];
			break;
		case MyCharaTag.B:
			nowStage = gameManager.GetComponent<DataManager> ().BacteriaB [(int)SpinnerType];
			break;
		case MyCharaTag.C:
			nowStage = gameManager.GetComponent<DataManager> ().BacteriaC [(int)SpinnerType];
			break;
		case MyCharaTag.D:
			nowStage = gameManager.GetComponent<DataManager> ().BacteriaD [(int)SpinnerType];
			break;
		default:
			break;
		}
		SetUseString ();
	}

	private void SetUseString ()
	{
		// Below the last level the bar shows the cost of the next level; at StarNum - 1 it shows
		// the max-level text.
		if (nowStage < StarNum - 1) {
			useExpStirng = "use\t\t\t" + ExpList [nowStage] + "exp";
		} else {
			useExpStirng = "Max Level!!";
		}
	}

	private bool CheckThisChild()
	{
		return (MonsterStatus.Count == 0);
	}

	private bool CheckCanLevelUp()
	{
		// The level bound is checked first, so ExpList is only indexed below the last level.
		// Experience equal to the cost is enough to level up.
		return (nowStage < StarNum -1 && !(gameManager.GetComponent<DataManager> ().ExperiencePoint < ExpList [nowStage]));
	}
}
