/*
 * Runs a scrolling carousel of buttons in the lower third of the screen. It instantiates
 * ButtonLisCount copies of Child prefabs into ViewList, gives each a normalized slot in posList,
 * and each Update hands those slots to the children's ResizeBottomRect for layout. Drags and the
 * Vertical axis build up posLisDiv, which CheckIndex and ChengeChildPos add to every slot before
 * it decays; when the middle slot drifts far enough, the row rotates by one prefab. OnThis
 * controls the lifecycle: DerayIni builds the children, DerayDes removes them, and the back button
 * restores BeforeState and reactivates BeforeManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpinnerManager : BaseButton
{
	public float BLANK_PER;		// 背景の余白割合
	public float BACKSCALE;	// 戻るボタンのサイズ
	public bool DirectionIsX; // Xの方向で配置するかどうか
	public bool FlatFlag; // 戻るボタン除外してすべての並びをフラットにするフラグ
	public bool CantBackFlag;// 戻るボタンの描画を無しにするフラグ

	public Rect BaseDrawRect;
	public RECTPOS Wall; // 戻るボタンが来る場所
	public GAMESTATE BeforeState; // 戻った先のゲームマネージャーのステータス
	public GameObject BeforeManager; // 戻るボタンで帰る先にあるマネージャの在り処
	public int ButtonLisCount; // 並べるボタンの数(最大５)

	public Texture2D NameBox; // 上の名前の部分の背景テクスチャ
	public Texture2D BackGraund; // 背景のテクスチャ
	public List<GameObject> Child = new List<GameObject>(); // このマネージャにリストアップされている項目
	public Color TextColor; // 上の名前の部分のテキストカラー

	protected Rect nameDrawRect;	// 上の名前の部分の描画箇所の情報
	public List<GameObject> ViewList = new List<GameObject>();	// 実際にリスト上で表示されてる項目データ
	/// <summary>
	/// Slot positions on the list axis, evenly spaced from -1 to 1; with five buttons they start at
	/// -1, -0.5, 0, 0.5, 1.
	/// </summary>
	public List<Vector2> posList = new List<Vector2>(); // 実際にリストに並べる際の格子状の考え方
	protected GUIStyle myCustomStyle = new GUIStyle(); // 上の名前の部分に書く文字のスタイル

	protected Vector2 listRot;	// どの角度にリストを回そうとしているのか
	protected Vector2 touchDiv;	// 直前にスクラールしている位置
	protected bool scrollFlag; // マネージャーの背景を触っていてスクロールしているフラグ
	/// <summary>
	/// Wraps modulo Child.Count, so scrolling past either end of Child continues from the other
	/// end.
	/// </summary>
	protected int centerIndex;	// 中央に来ているボタンのリストの中での番号
	/// <summary>
	/// Per-frame scroll offset: CheckIndex adds input to it, ChengeChildPos shifts every slot by
	/// it, and TouchAction multiplies it by 0.8 each frame. One push therefore keeps moving the row
	/// for several frames, about five times its first step in total.
	/// </summary>
	protected float posLisDiv;		// どれだけ回しているか
	protected bool onThis;				// このマネージャーがアクティブになっているか
	public bool OnThis { set { onThis = value; } get { return onThis; } }
	public bool debug;		// デバッグ用のボタン生成フラグ
	public bool childGenerated;	// 子供達がちゃんとRescurceから生成されているかどうか
	/// <summary>
	/// When set, the next teardown keeps the child whose instance ID is remainID and leaves this
	/// manager alive.
	/// </summary>
	protected bool isManager; // このボタンが自分自身を消すべきなのかどうか(いままでのやつを消したいのに）

	protected int remainID; // 残すべきID
	void Start ()
	{
		initialize();
	}

	void Update ()
	{
		InUpdate ();
	}

	void OnGUI ()
	{
		InGUI ();
	}

	public override void InUpdate ()
	{
		if (debug) {
			onThis = true;
			ButtonInitialize ();
			debug = false;
		}

		// State is read fresh every frame. In a DeathState with no event running, the manager
		// destroys its children and itself and skips the rest of the frame.
		buttonState = gameManager.GetComponent<GameManager> ().GameState;
		eventState = gameManager.GetComponent<GameManager> ().EventState;
		if (isInStateList (DeathState, buttonState) && eventState == EVENTSTATE.NOEVENT) {
			ButtonDestroy ();	return;
		}

		// Input only works while the state is in ViewOnState and the event state is not in
		// FuncOffState. Children are built while in ViewOnState and OnThis is true, and torn down
		// in any other state once OnThis is false.
		if (isInStateList (ViewOnState, buttonState)) {
			if (!isInEventStateList (FuncOffState, eventState)) {
				TouchAction ();
			}	DerayIni ();
		} else {
			DerayDes ();
		}


		// Layout runs every frame, so each child's rectangle follows its posList entry even when
		// nothing scrolls.
		for (int i = 0; i < ViewList.Count; i++) {
			ViewList[i].GetComponent<SpinnerChild>().ResizeBottomRect(BaseDrawRect, Wall, posList[i], DirectionIsX,
			                                                          FlatFlag, ButtonLisCount);
		}
	}

	public override void DrawTex (bool onoff)
	{
		if (!OnThis) {
			return;
		}

		// The frame takes its depth from the middle child of ViewList, so it sits relative to the
		// front button.
		if (ViewList.Count > 0 && gameObject.GetComponent<DrawFrame> () != null) {
			gameObject.GetComponent<DrawFrame> ().StartDrawFrame (BaseDrawRect, ViewList [ViewList.Count / 2].GetComponent<SpinnerChild> ().ButtonDepth);
		}
		GUI.DrawTexture (BaseDrawRect, BackGraund);
		// The back button is drawn in its idle texture and, while pressed, overlaid with the
		// pressed texture.
		if (!CantBackFlag) {
			gameObject.GetComponent<DrawFrame> ().StartDrawButton (bottomDrawRect, bottom);
			if (pushFlag) {
				gameObject.GetComponent<DrawFrame> ().StartDrawButton (bottomDrawRect, top);
			}
		}

		// The name box appears only when this object also carries a SpinnerChild, whose
		// BUTTON_NAME is the caption.
		if (GetComponent<SpinnerChild> () != null && gameObject.GetComponent<DrawFrame> () != null) {
			gameObject.GetComponent<DrawFrame> ().StartDrawName (nameDrawRect, NameBox, myCustomStyle, gameObject.GetComponent<SpinnerChild> ().BUTTON_NAME);
		}
	}

	public override void initialize ()
	{
		base.initialize ();

		// The frame covers the bottom third of the screen minus a top margin of
		// Screen.width/BLANK_PER. On a 1080x1920 screen with BLANK_PER 40 the margin is 27, so y =
		// 1280 + 27 = 1307 and height = 640 - 27 = 613.
		BaseDrawRect = new Rect (0, Screen.height / 3f * 2f+Screen.width/BLANK_PER, Screen.width, Screen.height / 3f-Screen.width/BLANK_PER);
		// The name box is twice the margin tall (54 in the example) and a third of the frame wide
		// (360). It is centered horizontally and straddles the frame's top edge.
		nameDrawRect.height = Screen.width / BLANK_PER * 2;
		nameDrawRect.width = BaseDrawRect.width / 3;
		nameDrawRect.x = BaseDrawRect.center.x - nameDrawRect.width / 2;
		nameDrawRect.y = BaseDrawRect.y - nameDrawRect.height / 2;

		myCustomStyle.font = gameManager.GetComponent<TextManager> ().MainFont;
		myCustomStyle.normal.textColor = TextColor;
		myCustomStyle.fontStyle = FontStyle.Bold;
		// Text fills 80% of the name box height, which is 43 in the example.
		myCustomStyle.fontSize = (int)(nameDrawRect.height*0.8f);
		myCustomStyle.alignment = TextAnchor.MiddleCenter;

		// The back button is a square with side width/BACKSCALE on the bottom edge, inset by the
		// margin. It goes on the left for RIGHTCENTER and on the right for LEFTCENTER and
		// CENTERCENTER; any other Wall keeps the rectangle from base initialization.
		switch (Wall) {
		case RECTPOS.RIGHTCENTER:
			bottomDrawRect = new Rect (BaseDrawRect.x+BaseDrawRect.width / BLANK_PER, BaseDrawRect.yMax-BaseDrawRect.width/BACKSCALE, BaseDrawRect.width/BACKSCALE, BaseDrawRect.width/BACKSCALE);
			break;
		case RECTPOS.LEFTCENTER:
		case RECTPOS.CENTERCENTER:
			bottomDrawRect = new Rect (BaseDrawRect.xMax-BaseDrawRect.width/BACKSCALE-BaseDrawRect.width/BLANK_PER, BaseDrawRect.yMax-BaseDrawRect.width/BACKSCALE, BaseDrawRect.width/BACKSCALE, BaseDrawRect.width/BACKSCALE);
			break;
		default:
			break;
		}
	}

	public override void TouchAction ()
	{
		// The Vertical axis scrolls like a drag of 10 pixels per unit along whichever axis the
		// list runs.
		float vertical = Input.GetAxis ("Vertical");
		if (DirectionIsX) {
			listRot = new Vector2 (vertical * 10, 0);
		} else {
			listRot = new Vector2 (0, vertical * 10);
		}
		CheckIndex ();

		// B fires every child not marked funcOffFlag, and K acts like the back button.
		if (Input.GetKeyUp (KeyCode.B)) {
			for (int i=0; i<ViewList.Count; i++) {
				if(!ViewList[i].GetComponent<SpinnerChild>().funcOffFlag)
					ViewList[i].GetComponent<SpinnerChild>().ButtonAction();
			}
		}
		if (Input.GetKeyUp (KeyCode.K)) {
			ButtonAction();
		}

		for (int i=0; i<Input.touchCount; i++) {

			Touch touch = Input.GetTouch(i);
			// Touch y is flipped because Input uses a bottom-left origin, while GUI rectangles use
			// a top-left origin.
			Vector2 tempPos = touch.position;	tempPos.y = Screen.height - tempPos.y;

			// The back button is tested before the frame because it lies inside BaseDrawRect.
			// Press and release must come from the same finger for the action to fire.
			if(isPush(tempPos)) {
				if (touch.phase == TouchPhase.Began) {
					pushFlag = true;	fingerID = touch.fingerId;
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
			else if (isInRectangle(tempPos,BaseDrawRect)) {

				if (touch.phase == TouchPhase.Began) {
					touchDiv = tempPos; scrollFlag = true;
					fingerID = touch.fingerId;
				}
				else if (touch.phase == TouchPhase.Moved && fingerID == touch.fingerId && scrollFlag) {

					// Only the movement since the last event is fed to CheckIndex, so a drag
					// scrolls by its own distance; a Stationary touch just updates the reference
					// point.
					listRot = new Vector2(tempPos.x - touchDiv.x, tempPos.y - touchDiv.y);
					CheckIndex();
					touchDiv = tempPos;
				}
				else if (touch.phase == TouchPhase.Stationary && fingerID == touch.fingerId && scrollFlag) {
					touchDiv = tempPos;
				}
			}
			else {
				// A tracked finger leaving the frame cancels both the press and the scroll, so
				// sliding off the button does not trigger it.
				if(fingerID == touch.fingerId) {
					scrollFlag = false; pushFlag = false;
				}
			}
		}

		// Decay makes scrolling coast to a stop; a leftover offset shrinks to about 1% within 20
		// frames.
		posLisDiv *= 0.8f;
	}

	public virtual void ButtonAction()
	{
		if (CantBackFlag) {
			return;
		}
		// Children are removed only by DerayDes, after DerayDestroy clears OnThis and the game
		// state has left ViewOnState.
		gameManager.GetComponent<GameManager> ().GameStateMachine (BeforeState);
		Debug.Log (BeforeState);
		if(BeforeManager!=null&&BeforeManager.GetComponent<SpinnerManager>()!=null){BeforeManager.GetComponent<SpinnerManager>().OnThis = true;}
		DerayDestroy ();
	}

	public virtual void AfterInstance(GameObject obj)
	{
		obj.GetComponent<SpinnerChild> ().OnFlag = true;
		obj.GetComponent<SpinnerChild> ().NowManager = gameObject;
		if (DirectionIsX) {
			obj.GetComponent<SpinnerChild>().VerticalizeString();
		}
	}

	/// <summary>
	/// Works like the back button but with a caller-chosen state, and it runs even when
	/// CantBackFlag is set.
	/// </summary>
	public void ExternalButtonAction(GAMESTATE gstate)
	{
		Debug.Log (BeforeState);
		gameManager.GetComponent<GameManager> ().GameStateMachine (gstate);
		if(BeforeManager!=null&&BeforeManager.GetComponent<SpinnerManager>()!=null){BeforeManager.GetComponent<SpinnerManager>().OnThis = true;}
		DerayDestroy ();
	}

	/// <summary>
	/// Moves to GAMEOVER and destroys the previous manager object instead of reactivating it.
	/// </summary>
	public void GameOverDelete()
	{
		Debug.Log (BeforeState);
		gameManager.GetComponent<GameManager>().GameStateMachine (GAMESTATE.GAMEOVER);
		Destroy (BeforeManager);
		DerayDestroy ();

	}

	public virtual void ButtonInitialize()
	{
		childGenerated = true;
		centerIndex = 0;
		ListInstantiate ();
		isManager = false;
		// Registers this object with GameManager as the spinner currently shown.
		gameManager.GetComponent<GameManager> ().NowSpinnerManager = gameObject;
	}

	protected virtual void ButtonDestroy()
	{
		for (int i=0; i<ViewList.Count; i++) {
			Destroy(ViewList[i]);
		}
		ViewList.Clear ();
		posList.Clear ();
		childGenerated = false;
		Destroy (gameObject);
	}

	/// <summary>
	/// Records a teardown that keeps the child with this instance ID; the teardown itself happens
	/// later in DerayDes.
	/// </summary>
	public void DerayButtonDestroy(int instid)
	{
		remainID = instid;
		isManager = true;
		OnThis = false;
	}

	public void DerayDestroy()
	{
		isManager = false;
		OnThis = false;
	}

	protected virtual void ButtonDestroy(int instid)
	{
		for (int i=0; i<ViewList.Count; i++) {
			// The kept child is dropped from ViewList without being destroyed, and the manager
			// object itself survives.
			if(instid != ViewList[i].GetInstanceID())
				Destroy(ViewList[i]);
		}
		ViewList.Clear ();
		posList.Clear ();
		childGenerated = false;
	}

	private void DerayDes()
	{
		// Teardown runs only once, because ButtonDestroy resets childGenerated. isManager is
		// cleared after the keep-one path, so the next teardown destroys everything.
		if (!OnThis && childGenerated) {
			if(isManager){
				ButtonDestroy(remainID);	isManager = false;
			}
			else{
				ButtonDestroy();
			}
		}
	}

	private void DerayIni()
	{
		if (onThis && !childGenerated) {
			ButtonInitialize();
		}
	}

	public void ListInstantiate()
	{
		for (int i = 0; i < ViewList.Count; i++) {
			Destroy (ViewList [i]);
		}
		ViewList.Clear ();

		for (int i = 0; i < ButtonLisCount;i++) {
			// Children are taken around centerIndex and wrap around Child. With 7 prefabs, 5
			// buttons and centerIndex 0, the order is Child 5, 6, 0, 1, 2, so the middle slot
			// shows Child[0].
			ViewList.Add (Instantiate(Child [(Child.Count + centerIndex + i-ButtonLisCount/2) % Child.Count]) as GameObject);
			AfterInstance(ViewList[i]);

			if(DirectionIsX){
				// Slots are spaced 2/(ButtonLisCount-1) apart, running from -1 to 1.
				posList.Add(new Vector2(-1f+2f/(ButtonLisCount-1)*i,0));
			}
			else{
				posList.Add (new Vector2(0,-1f+2f/(ButtonLisCount-1)*i));
			}
		}
		ChengeChildPos ();
	}

	private void CheckIndex ()
	{
		if(DirectionIsX){
			// Pixels become list units by dividing by three times the frame length on the list
			// axis. A 30-pixel drag on a 900-wide frame adds about 0.011.
			posLisDiv += listRot.x/BaseDrawRect.width/3;
		}
		else{
			posLisDiv += listRot.y/BaseDrawRect.height/3;
		}
		// Rotation and repositioning need more than three slots; with fewer, the offset only
		// accumulates.
		if (posList.Count > 3) {
			float pos;
			if(DirectionIsX){
				pos = posList[ButtonLisCount/2].x;
			}
			else{
				pos = posList[ButtonLisCount/2].y;
			}

			// Past -2/ButtonLisCount (-0.4 with five buttons), the leftmost child is destroyed and
			// the next prefab is appended on the right. All slots then snap back to the even grid.
			if (pos < -2f/ButtonLisCount) {
				centerIndex = (centerIndex + 1+Child.Count) % Child.Count;
				Destroy(ViewList[0]);
				ViewList.RemoveAt(0);
				ViewList.Add (Instantiate(Child [(centerIndex + ButtonLisCount/2) % Child.Count]) as GameObject);
				AfterInstance(ViewList[ButtonLisCount-1]);
				for(int i=0;i<ButtonLisCount;i++){
					if(DirectionIsX){
						posList[i] = new Vector2(-1f+2f/(ButtonLisCount-1)*i,0);
					 }
					else{
						posList[i] = new Vector2(0,-1f+2f/(ButtonLisCount-1)*i);
					}
				}
				ViewList[ButtonLisCount-1].GetComponent<SpinnerChild>().ResizeBottomRect(BaseDrawRect, Wall, 
				                                                   posList[ButtonLisCount-1], DirectionIsX, FlatFlag,ButtonLisCount);
			}

			// This is the mirror case. Past +0.4, the rightmost child is destroyed, the rest shift
			// right, and the prefab before the new center fills slot 0.
			if (pos > 2f/ButtonLisCount) {
				centerIndex = (centerIndex - 1 + Child.Count) % Child.Count;
				Destroy(ViewList[ButtonLisCount-1]);
				for(int i=ViewList.Count-1;i>=1;i--){
					ViewList[i] = ViewList[i-1];
				}
				print ("centerIndex;"+centerIndex);
				ViewList[0] = Instantiate(Child [(centerIndex - ButtonLisCount/2 + Child.Count) % Child.Count]) as GameObject;
				AfterInstance(ViewList[0]);
				print ("po;"+posLisDiv);
				
				for(int i=0;i<ButtonLisCount;i++){
					if(DirectionIsX){
						posList[i] = new Vector2(-1f+2f/(ButtonLisCount-1)*i,0);
					}
					else{
						posList[i] = new Vector2(0,-1f+2f/(ButtonLisCount-1)*i);
					}
				}
				ViewList[0].GetComponent<SpinnerChild>().ResizeBottomRect(BaseDrawRect, Wall, 
				                                                   posList[0], DirectionIsX, FlatFlag,ButtonLisCount);
			}

			ChengeChildPos ();
		}
	}

	private void ChengeChildPos ()
	{
		float temp;
		if(DirectionIsX){
			for (int i= 0; i < ViewList.Count; i++) {
				// Each slot moves by posLisDiv scaled to the slot spacing; with five buttons, an
				// offset of 0.011 moves each slot by about 0.0056.
				temp = posList[i].x+posLisDiv*2/(ButtonLisCount-1);
				ChengeChildPosMod(i, temp);
				posList[i] =  new Vector2(temp,0);
			}
		}
		else{
			for (int i= 0; i < ViewList.Count; i++) {
				temp = posList[i].y+posLisDiv*2/(ButtonLisCount-1);
				ChengeChildPosMod(i, temp);
				posList[i] =  new Vector2(0,temp);
			}
		}

		// Depth depends only on slot index: the middle slot gets -3 and the ends -1, so the middle
		// draws in front, since a lower GUI.depth draws on top. Indices above 4 keep their
		// previous depth.
		for (int i= 0; i < ViewList.Count; i++) {
			switch(i){
			case 0:
			case 4:
				ViewList[i].GetComponent<SpinnerChild>().ButtonDepth = -1;
				break;
			case 1:
			case 3:
				ViewList[i].GetComponent<SpinnerChild>().ButtonDepth = -2;
				break;
			case 2:
				ViewList[i].GetComponent<SpinnerChild>().ButtonDepth = -3;
				break;
			}
			ViewList[i].GetComponent<SpinnerChild>().ResizeBottomRect(BaseDrawRect, Wall, 
			                                                          posList[i], DirectionIsX,FlatFlag,ButtonLisCount);
		}
	}

	private void ChengeChildPosMod(int i, float temp)
	{
		// A child beyond the ±1 range has OnFlag cleared, and a child back inside the range gets
		// it set again.
		if (Mathf.Abs (temp) > 1) {
			ViewList[i].GetComponent<SpinnerChild>().OnFlag = false;
		}
		else{
			ViewList[i].GetComponent<SpinnerChild>().OnFlag = true;
		}
	}
}
