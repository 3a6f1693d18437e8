 /*
  * Drives a status screen built on SpinnerManager: a title band at the top shows the experience
  * total, an explanation band at the bottom shows text, and the spinner children sit between them.
  * Two modes are tracked in nowCharaStatus. In the normal mode the list is trimmed to the current
  * bacteria count. In character mode, entered through CopyAndStart, a given list is shown while
  * the normal list waits in temporaryChildren. In character mode, ButtonAction calls
  * RestartOriginal to swap back, and AfterInstance tags each child created there with the spinner
  * tag.
  */
 using UnityEngine;
using System.Collections.Generic;

public class StatusSpinnerManager : SpinnerManager {

	public Texture2D ExplaneTex;
	public Color ExplaneColor;
	public Vector2 expOfsetPer;
	public TextAsset DefaultTxt;
	public TextAsset ConfirmTxt;



	private TextAsset explaneTxt;

	public string explaneString;

	private string expString;

	public GUIStyle myExplaneStyle = new GUIStyle ();

	private Rect explaneDrawRect;

	private Rect titleDrawRect;

	/// <summary>
	/// True between CopyAndStart and RestartOriginal; it decides which list CheckBacListByNum
	/// rebuilds and whether ButtonAction leaves character mode.
	/// </summary>
	private bool nowCharaStatus;
	private int beforeBacNum;
	private MyCharaTag nowTag;

	/// <summary>
	/// Holds the normal child list while a character list is shown, so RestartOriginal can put it
	/// back.
	/// </summary>
	List<GameObject> temporaryChildren = new List<GameObject>();

	/// <summary>
	/// Full set of normal children captured at initialize; the trimmed lists are rebuilt from its
	/// front entries.
	/// </summary>
	List<GameObject> toAjustList = new List<GameObject>();

	void Start ()
	{
		ResetButtonAction ();
		initialize ();
	}
	
	void Update ()
	{
		InUpdate ();
	}
	
	void FixedUpdate()
	{
		// The label and the count are only refreshed while the screen is visible and not disabled.
		// beforeBacNum is updated after the comparison, so a change triggers exactly one rebuild.
		if (isInStateList(ViewOnState,buttonState)&&!isInEventStateList(FuncOffState,eventState)) {
			expString = gameManager.GetComponent<DataManager> ().ExperiencePoint + "exp";

			if(beforeBacNum!=gameManager.GetComponent<DataManager>().BacteriaNum){
				CheckBacListByNum(gameManager.GetComponent<DataManager>().BacteriaNum);
			}
			beforeBacNum = gameManager.GetComponent<DataManager>().BacteriaNum;
		}
	}

	void OnGUI()
	{
		InGUI ();
	}
	
	public override void initialize ()
	{
		gameManager = GameObject.Find ("GameManager");
		
		buttonState = gameManager.GetComponent<GameManager>().GameState;
		
		// The title and explanation bands are each a third of the screen width tall; the spinner
		// area gets the height left between them.
		titleDrawRect = new Rect (0, 0, Screen.width, Screen.width / 3f);
		explaneDrawRect = new Rect (0, Screen.height - Screen.width / 3f, Screen.width, Screen.width / 3f);
		// Square button of side width/BACKSCALE, inset width/BLANK_PER from the left, with its
		// bottom on the title band's bottom edge.
		bottomDrawRect = new Rect (titleDrawRect.x + titleDrawRect.width / BLANK_PER, titleDrawRect.yMax - titleDrawRect.width / BACKSCALE, titleDrawRect.width / BACKSCALE, titleDrawRect.width / BACKSCALE);
		BaseDrawRect = new Rect (0, titleDrawRect.yMax,
		                         Screen.width, Screen.height - titleDrawRect.height - explaneDrawRect.height);
		
		myCustomStyle.font = gameManager.GetComponent<TextManager> ().MainFont;
		myCustomStyle.normal.textColor = TextColor;
		myCustomStyle.fontStyle = FontStyle.Bold;
		
		myCustomStyle.contentOffset = new Vector2 (titleDrawRect.width / expOfsetPer.x, titleDrawRect.height / expOfsetPer.y);
		
		
		// Font sizes scale with the band heights: on a 720-wide screen the bands are 240 tall,
		// giving size 60 here and 36 for the explanation.
		myCustomStyle.fontSize = (int)(titleDrawRect.height * 0.25f);
		myCustomStyle.alignment = TextAnchor.MiddleCenter;



		myExplaneStyle.font = gameManager.GetComponent<TextManager> ().MainFont;
		myExplaneStyle.normal.textColor = ExplaneColor;
		myExplaneStyle.fontStyle = FontStyle.Bold;
		myExplaneStyle.fontSize = (int)(explaneDrawRect.height * 0.15f);
		myExplaneStyle.alignment = TextAnchor.MiddleCenter;

		// The snapshot is taken before CheckBacListByNum shrinks Child, so later rebuilds can grow
		// the list again.
		toAjustList.Clear ();
		for (int i=0; i<Child.Count; i++) {
			toAjustList.Add(Child[i]);
		}

		nowCharaStatus = false;
		CheckBacListByNum(gameManager.GetComponent<DataManager>().BacteriaNum);
	}
	
	public override void DrawTex (bool onoff)
	{
		if (!OnThis) {
			return;
		}



			
		if(ViewList.Count>0&&gameObject.GetComponent<DrawFrame>()!=null){
			gameObject.GetComponent<DrawFrame>().StartDrawFrame(BaseDrawRect,
			                                                    ViewList[0].GetComponent<SpinnerChild>().ButtonDepth
			                                                    );
		}
		
		
		GUI.DrawTexture (titleDrawRect, BackGraund);
		GUI.DrawTexture (explaneDrawRect, ExplaneTex);
		GUI.DrawTexture (bottomDrawRect, bottom);
		if (pushFlag) {
			GUI.DrawTexture (bottomDrawRect, top);
		}
		
		GUI.Label (titleDrawRect, expString, myCustomStyle);
		GUI.Label(explaneDrawRect,explaneString,myExplaneStyle);
		

	}
	public override void TouchAction ()
	{
		// Key C confirms every visible StatusChild whose funcOffFlag is not set.
		if (Input.GetKeyUp (KeyCode.C)) {

			for(int i =0;i<ViewList.Count;i++){
				if(!ViewList[i].GetComponent<StatusChild>().funcOffFlag){
					ViewList[i].GetComponent<StatusChild>().ConfirmButtonAction();
				}
			}
		}
		base.TouchAction ();
		for (int i=0; i<Input.touchCount; i++) {
			Touch touch=Input.GetTouch(i);
			Vector2 pos=touch.position;
			// Touch y counts from the bottom while GUI rects count from the top, so y is flipped
			// before hit-testing.
			pos.y=Screen.height-pos.y;
			if(isInRectangle(pos,titleDrawRect)){
				if(touch.phase==TouchPhase.Ended){
					ResetButtonAction();
				}
			}

		}
	}

	/// <summary>
	/// Keeps the first stage+2 entries of toAjustList, e.g. stage 2 keeps indices 0 to 3, so
	/// toAjustList must hold at least that many. In character mode it rebuilds the parked list
	/// instead, so the new count shows after RestartOriginal.
	/// </summary>
	private void CheckBacListByNum(int stage){
		if (nowCharaStatus) {
						temporaryChildren.Clear ();
						for (int i = 0; i <= stage+1; i++) {
								temporaryChildren.Add (toAjustList [i]);
						}
				} else {
						Child.Clear ();
						for (int i = 0; i <= stage+1; i++) {
								Child.Add (toAjustList [i]);
						}
				}
	}
	
	public override void ButtonAction ()
	{
		// In character mode a press returns to the normal list; otherwise it runs the base action
		// and restores the default explanation.
		if (nowCharaStatus) {
						RestartOriginal ();
				} else {
						base.ButtonAction ();
						ResetButtonAction ();
				}
	}

	public void ConfirmButtonAction(int exp,StatusType mtype,MyCharaTag mtag)
	{
		// The popup text is the amount followed by the ConfirmTxt text, e.g. 50 gives "50" plus
		// that text.
		gameObject.GetComponent<StatusConfirm> ().PopUp (exp + ConfirmTxt.text, exp, mtype, mtag);
	}

	public void ResetButtonAction()
	{
		explaneTxt = DefaultTxt;
		explaneString = explaneTxt.text;
	}

	/// <summary>
	/// Enters character mode by parking the current children, copying in the given list,
	/// remembering the tag and rebuilding the buttons. Calling it again while already in character
	/// mode replaces the parked list with the list currently shown.
	/// </summary>
	public void CopyAndStart(List<GameObject> list,MyCharaTag spinnertag)
	{
		temporaryChildren.Clear ();
		for (int i=0; i<Child.Count; i++) {
			temporaryChildren.Add(Child[i]);
		}
		Child.Clear ();
		for (int i=0; i<list.Count; i++) {
			Child.Add(list[i]);
		}
		nowCharaStatus = true;
		nowTag = spinnertag;
		ButtonInitialize ();
		
	}
	/// <summary>
	/// Copies the parked list back and rebuilds the buttons; temporaryChildren itself is left
	/// unchanged.
	/// </summary>
	public void RestartOriginal()
	{
		Child.Clear ();
		for (int i=0; i<temporaryChildren.Count; i++) {
			Child.Add(temporaryChildren[i]);
		}
		nowCharaStatus = false;
		ButtonInitialize ();
	}

	public void SetExplaneTxt(TextAsset txt)
	{
		explaneTxt = txt;
		explaneString = explaneTxt.text;
	}

	public override void AfterInstance (GameObject obj)
	{
		// Runs after the base setup so the tag lands on the freshly made child; only children made
		// in character mode get tagged.
		base.AfterInstance (obj);
		if (nowCharaStatus) {
			obj.GetComponent<StatusChild>().SpinnerTag= nowTag;
		}
	}
}
