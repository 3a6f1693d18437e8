/*
 * Shows paged dialogue in a box drawn with IMGUI, revealing it one character at a time. A
 * TextEnable overload loads the lines, lays out the boxes with SetRects, and calls initialize to
 * cut the first page. TextUpdate then advances on an A key release or a finished touch, while
 * OnGUI draws the textures and the revealed slice of mText. Pages are read from array through the
 * shared index: a speaker name, an event texture index, then text rows. TextOff puts back the
 * textures saved in Start and hands nextState to the GameManager. Start must run before
 * TextEnable, since Start finds the GameManager object.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextManager : MonoBehaviour {

	public Texture2D TextBox,NameBox,BackBlack;
	/// <summary>
	/// Divides Screen.width to get the margin used throughout the layout; with a width of 800 and
	/// 40 here, the margin is 20 pixels.
	/// </summary>
	public float BLANK_PER;
	public int NAMESCALE_X,NAMESCALE_Y;
	public Color TextColor,NameColor;
	public float delay;
	public Font MainFont;
	protected TextAsset TextFile;
	string KeyName;
	int eventTexInd;
	/// <summary>
	/// Lines of the current text; each page is textRowNum lines: speaker name, event texture index,
	/// then the text rows.
	/// </summary>
	protected string[] array;
	protected string mText;
	/// <summary>
	/// Number of characters of mText already revealed; WrightText draws only this prefix.
	/// </summary>
	protected int length;
	protected float nextTime;
	/// <summary>
	/// Position in array of the last line consumed; after TextCharger it points at the final line
	/// of the page.
	/// </summary>
	protected int index;
	public List<Texture2D> EventTexList = new List<Texture2D>();
	protected GUIStyle myCustomStyle  = new GUIStyle();
	protected GUIStyle myCustomNameStyle = new GUIStyle();
	protected bool textOnFlag;
	/// <summary>
	/// Game state passed to GameStateMachine when the text closes.
	/// </summary>
	protected GAMESTATE nextState;
	protected Rect textDrawRect,nameDrawRect;
	Rect eventDrawRect;
	/*
	 * GameManager 2012/12/09
	 */
	protected GameObject gameManager;
	/// <summary>
	/// When true, the box stays open after the last page instead of calling TextOff.
	/// </summary>
	protected bool onTextNow;

	protected int textRowNum; //表示する行数

	List<Texture2D> tempEventTexList = new List<Texture2D>();// 用于记录初始图片进行还原
	Texture2D tempNameBox,tempTextBox;//用于记录初始的图片
	/*
	 *プロパティ
	 * 
	 */
	public bool TextOnFlag {
		set{
			textOnFlag = value;
		}
		get{
			return textOnFlag;
		}
   	}

	/// <summary>
	/// Snapshots the inspector textures so TextOff can restore them after an overload swaps others
	/// in.
	/// </summary>
	void Start () {
				textRowNum = 6;
				nextTime = 0.0f;
				SetRects ();
				SetList (EventTexList, tempEventTexList);
				tempNameBox = NameBox;
				tempTextBox = TextBox;
				gameManager = GameObject.Find ("GameManager");
		}
	void Update () {
				// Paging and reveal pause while a screen transition runs, because SCState must be
				// NONE.
				if (textOnFlag && gameManager.GetComponent<SceneManager> ().SCState == CHANGE_STATE.NONE) {
						TextUpdate ();
				}
		}
	void OnGUI () {
				int depth;
				if (gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE_RESULT) {
						depth = -6;
				} else if (gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE
			            || gameManager.GetComponent<GameManager> ().GameState == GAMESTATE.BATTLE_SPINNER) {
						depth = -5;
				} else {
						depth = -4;
				}
				// A lower GUI.depth draws on top, so the box sits highest on battle results, then
				// on battle screens, then everywhere else.
				GUI.depth = depth;
				if (textOnFlag && gameManager.GetComponent<SceneManager> ().SCState == CHANGE_STATE.NONE) {
						DrawTex ();
						WrightText (); 
				}
		}
	protected virtual void DrawTex () {//用于绘制图片
				// The black backdrop covers the screen only once the box has moved down by at
				// least two margins, as in LOW mode; the default top position sits at one margin.
				if (textDrawRect.y >= Screen.width / BLANK_PER * 2.0f) {	
						GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), BackBlack);	
				}
				// An event index past the end of the list draws no event picture.
				if (eventTexInd < EventTexList.Count) {
						GUI.DrawTexture (eventDrawRect, EventTexList [eventTexInd]);
				}
				GUI.DrawTexture (textDrawRect, TextBox);
				GUI.DrawTexture (nameDrawRect, NameBox);
	}
	//用于画文字
	protected virtual void WrightText () {
				GUI.Label (textDrawRect, mText.Substring (0, length), myCustomStyle);
				GUI.Label (nameDrawRect, KeyName, myCustomNameStyle);	
	}
	public void TextEnable(GAMESTATE nstate,TextAsset textasett,TEXTMODE mode,List<Texture2D> texlist,bool flg) {
		//取得文本
		//复写初始化方法 <initialize>
		//设置下次游戏状态
		onTextNow = flg;
		nextState = nstate;
		SetList (texlist, EventTexList);
		TextFile = textasett;
		textOnFlag = true;
		// Rects are set before initialize because MustIni derives the font sizes from their width
		// and height.
		SetRects (mode);
		array = TextFile.text.Split ('\n');
		initialize ();
		//游戏管理 事件状态切换 ： 文本打开
		gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.TEXTON);
	}
	public void TextEnable(GAMESTATE nstate,TextAsset textasett,TEXTMODE mode,List<Texture2D> texlist,Texture2D nameb,Texture2D textb,bool flg) {
		NameBox = nameb;
		TextBox = textb;
		TextEnable (nstate, textasett, mode, texlist, flg);
	}
	public void TextEnable(GAMESTATE nstate,TextAsset textasett,TEXTMODE mode,List<Texture2D> texlist,Texture2D nameb,Texture2D textb,Color namec,Color textc,bool flg) {
		// Colours are set after the base call because initialize runs StartIni, which resets them
		// to TextColor and NameColor.
		TextEnable (nstate, textasett, mode, texlist, nameb, textb, flg);
		myCustomNameStyle.normal.textColor = namec;
		myCustomStyle.normal.textColor = textc;
	}
	
	public void TextEnable(GAMESTATE nstate,TextAsset textasett,TEXTMODE mode,List<Texture2D> texlist,Color namec,Color textc,bool flg) {
		TextEnable (nstate, textasett, mode, texlist, flg);
		myCustomNameStyle.normal.textColor = namec;
		myCustomStyle.normal.textColor = textc;
	}
	public void TextEnable(GAMESTATE nstate,TextAsset textasett,TEXTMODE mode,List<Texture2D> texlist,Texture2D nameb,Texture2D textb,Color namec,Color textc,bool flg,TextAnchor txtmode) {
		//使文字可以采用 左 中 右的排序，x轴方向上的移动
		TextEnable (nstate, textasett, mode, texlist, nameb, textb,namec,textc,flg);
		// Alignment likewise overrides the MiddleLeft alignment and margin offset that StartIni
		// applied.
		myCustomStyle.alignment = txtmode;
		myCustomStyle.contentOffset = new Vector2 (0.0f, 0.0f);
	}
	public void TextEnable(GAMESTATE nstate,TextAsset textasett,TEXTMODE mode,List<Texture2D> texlist,Texture2D nameb,Texture2D textb,Color namec,Color textc,bool flg,
	                       int exp,int bounusexp,float hintper) {
		//用于显示经验值的结果，文字居中
		TextEnable(nstate,textasett,mode,texlist,nameb,textb,namec,textc,flg);
		// Slots 2 to 5 receive the values; with exp 100, bonus 20 and hintper 0.25 they gain 100,
		// 20, "25%", and 90 followed by slot 6's text.
		array [2] += exp;
		array [3] += bounusexp;
		array [4] += Mathf.RoundToInt(hintper * 100.0f) + "%";
		array [5] += Mathf.RoundToInt((exp + bounusexp) * (1 - hintper)) + array [6];
		// mText is rebuilt from slot 2 up to the second-to-last slot, replacing the page text that
		// initialize cut; KeyName and eventTexInd stay as initialize set them.
		mText = array [2];
		for (int i = 3; i < array.Length - 1; i++) {
						mText += "\n" + array [i];	
		}
		array [6] = null;
		myCustomStyle.alignment = TextAnchor.MiddleCenter;
		myCustomStyle.contentOffset = new Vector2 (0.0f, 0.0f);
	}
	public void TextEnable(GAMESTATE nstate,string[] textasett,TEXTMODE mode,List<Texture2D> texlist,Texture2D nameb,Texture2D textb,Color namec,Color textc,bool flg,
	                       TextAnchor txtmode,float contentOffset) {
		//用于自定义文本进行显示
		NameBox = nameb;
		TextBox = textb;
		onTextNow = flg;
		nextState = nstate;
		SetList (texlist, EventTexList);
		textOnFlag = true;
		SetRects (mode);
		// The caller's array is copied, so later writes to array do not reach it.
		array = new string[textasett.Length];
		System.Array.Copy (textasett, 0, array, 0, textasett.Length);
		initialize ();
		//游戏管理 事件状态切换 ： 文本打开
		gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.TEXTON);
		//游戏对于文本位置做出定义：左 中 右
		myCustomStyle.alignment = txtmode;
		// A contentOffset of 1 matches StartIni's indent of 1.5 margins; 0 removes the indent.
		myCustomStyle.contentOffset = new Vector2 (Screen.width / BLANK_PER * 1.5f * contentOffset, 0.0f);
		myCustomNameStyle.normal.textColor = namec;
		myCustomStyle.normal.textColor = textc;
	}

	protected virtual void StartIni () {
				MustIni ();
				//在此定义的是基本设置：字体颜色 方向 ---左中右 与 字体在所定义的textrect之中的位置
		//				A   B   C
		//				D   E   F
		//				G   H   I
				myCustomStyle.normal.textColor = TextColor;
				myCustomStyle.alignment = TextAnchor.MiddleLeft;
				myCustomStyle.contentOffset = new Vector2 (Screen.width / BLANK_PER * 1.5f, 0.0f);
				myCustomNameStyle.normal.textColor = NameColor;
				myCustomNameStyle.fontStyle = FontStyle.Bold;
				myCustomNameStyle.alignment = TextAnchor.MiddleCenter;
		}
	/// <summary>
	/// Font sizes follow the current rects: a 760-pixel-wide text box gives size 52 (760 / 14.5,
	/// truncated), and the name font is half the name box height.
	/// </summary>
	protected virtual void MustIni () {
				myCustomStyle.font = MainFont;
				myCustomStyle.fontSize = (int)(textDrawRect.width / 14.5f);
				myCustomNameStyle.font = MainFont;
				myCustomNameStyle.fontSize = (int)(nameDrawRect.height * 0.5f);
		}
	public virtual void initialize () {
		Debug.Log (2222);
		StartIni ();
		//文本从头开始
		length = 0;
		index = 0;
		// A text with fewer than textRowNum lines has no full page, so it goes straight to the
		// padding path.
		if (array.Length >= textRowNum) {
			TextCharger ();	
		} else {
			TextFillUpper ();
		}	
	}
	
	protected virtual void InTextOff () {
		if (onTextNow) {
			return;	
		}
		TextOff ();
	}
	// 将用户自定义的业务图片等重置为使用前的图
	public virtual void TextOff () {
		//终结文本游戏
		//设置文本状态开关
		textOnFlag = false;
		//将文本对话框，名字对话框，事件图片恢复成初始化图片
		SetList (tempEventTexList, EventTexList);
		NameBox = tempNameBox;
		TextBox = tempTextBox;
		//游戏状态管理，事件状态隐藏
		gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.NOEVENT);
		//场景状态进入下个状态，不同事件执行不同任务
		gameManager.GetComponent<GameManager> ().GameStateMachine (nextState);
		index = 0;
	}
	/// <summary>
	/// Reads one full page starting at index: the name, the event index parsed as int (a
	/// non-numeric line throws FormatException), then the lines at index+2 through index+5 joined
	/// with newlines, since the loop runs for i = 3, 4, 5.
	/// </summary>
	protected virtual void TextCharger () { 
				KeyName = array [index];
				index++;
				eventTexInd = int.Parse (array [index]);
				index++;
				mText = array [index];
				for (int i = 3; i < textRowNum; i++) {
						index++;
						mText += "\n" + array [index];	
				}
		}
	protected virtual void TextFillUpper () {//对不整齐的array行数进行增补
				// On a battle result, a short last page closes the text instead of being shown.
				if(gameManager.GetComponent<GameManager>().GameState == GAMESTATE.BATTLE_RESULT) {
						TextOff();
						return;
				}
				KeyName = array [index];
				index++;
				eventTexInd = int.Parse (array [index]);
				index++;
				mText = array [index];
				// Takes every remaining line, so this page may hold fewer text rows than a full
				// one.
				for (int i = index; i < array.Length - 1; i++) {
						index++;
						mText += "\n" + array [index];	
				}
				// Pads with blank lines based on array.Length % textRowNum; an 8-line array gives
				// 8 % 6 = 2, so four newlines are added.
				for (int i = 0; i < textRowNum - array.Length % textRowNum; i++) {
						mText += "\n";
				}
		}
	protected virtual void InTextUpdate () {
				if (index < array.Length) {
						// A tap during the reveal first shows the whole page; only a tap on a
						// fully shown page advances.
						if (length < mText.Length - 1) {
								length = mText.Length;
						} else if (index == array.Length - 1) {
								InTextOff ();
						} else {
								index++;
								// A full page needs textRowNum lines from index on; otherwise the
								// remainder goes to TextFillUpper.
								if (array.Length > index + textRowNum - 1) {
										TextCharger ();
								} else {
										TextFillUpper ();
								}
								length = 0;
						}
				} else {
						InTextOff ();
				}
	}
	public void ForceNext () {
		// Reveals the current page at once without advancing.
		length = mText.Length;
	}
	protected virtual void TextUpdate () {
		//进行翻页操作
				if (Input.GetKeyUp (KeyCode.A)) {
						InTextUpdate ();	
				}	
				// Each touch that ends this frame advances once, so two fingers lifted together
				// step twice.
				for (int i = 0; i<Input.touchCount; i++) {
						Touch touch = Input.GetTouch(i);
					 	Vector2	mousePosition = touch.position;

					
						mousePosition.y = Screen.height - mousePosition.y;
			
						
						if (touch.phase == TouchPhase.Ended) {
								InTextUpdate ();
						}
				}
				//逐字显示文字
				if (Time.time > nextTime) {
						if (length < mText.Length) {
								length++;	
						}	
						nextTime = Time.time + delay;
				}
		}
	protected virtual void InSetRect () {
				// Screen.height / 3 is integer division; the box fills a third of the screen
				// height less two margins, and the screen width less two margins.
				textDrawRect.height = Screen.height / 3 - (Screen.width / BLANK_PER) * 2.0f;
				textDrawRect.width = Screen.width - (Screen.width / BLANK_PER * 2.0f);
				textDrawRect.x = Screen.width / BLANK_PER;
				nameDrawRect.width = textDrawRect.width / NAMESCALE_X;
				nameDrawRect.height = nameDrawRect.width / NAMESCALE_Y;
				nameDrawRect.x = Screen.width / BLANK_PER * 2.0f;
				eventDrawRect.width = Screen.width;
				eventDrawRect.height = Screen.width / 2;
				eventDrawRect.x = 0.0f;
		}
	public virtual void SetRects () {
				InSetRect ();
				textDrawRect.y = Screen.width / BLANK_PER;
				// The default layout puts the name box half its height below the text box bottom.
				nameDrawRect.y = textDrawRect.yMax + (nameDrawRect.height / 2);
				eventDrawRect.y = Screen.height / 3 * 2 - eventDrawRect.height;
		}
	//渲染画面变化
	public virtual void SetRects (TEXTMODE mode) {
				InSetRect ();
				// TEXTMODE.LOG matches no case, so the y values keep whatever the last call left.
				switch (mode) {
				case TEXTMODE.UP:
						textDrawRect.y = Screen.width / BLANK_PER;
						nameDrawRect.y = textDrawRect.yMax - (nameDrawRect.height / 2);
						eventDrawRect.y = Screen.height / 3 * 2 - eventDrawRect.height;
						break;
				case TEXTMODE.MID:
						textDrawRect.y = Screen.width / BLANK_PER + textDrawRect.height / 2;
						nameDrawRect.y = textDrawRect.y - (nameDrawRect.height / 2);
						eventDrawRect.y = Screen.width / BLANK_PER + textDrawRect.height / 2;
						break;
				case TEXTMODE.LOW:
						textDrawRect.y = Screen.width / BLANK_PER + Screen.height / 3;
						nameDrawRect.y = textDrawRect.y - (nameDrawRect.height / 2);
						eventDrawRect.y = textDrawRect.y - eventDrawRect.height;
						break;
				}
		}
	/// <summary>
	/// As a side effect, repositions the shared rects for mode before returning the text rect.
	/// </summary>
	public Rect GetBaseRect (TEXTMODE mode) {
		SetRects (mode);
		return textDrawRect;
	}
	/// <summary>
	/// ゲッター
	/// フォントサイズ
	/// </summary>
	/// <returns>The font size.</returns>
	public int GetFontSize () {
		// Recomputes from the current rects, so the size is valid even before any text is shown.
		MustIni ();
		return myCustomStyle.fontSize;	
		
	}

	/*
	 *		pos是点在长方形内，则返回true，反之返回false
	 */
	public bool isInRectangle (Vector2 pos,Rect rectan) {
				// Points on the edges count as inside.
				if (rectan.x <= pos.x && pos.x <= rectan.x + (rectan.width) 
						&& rectan.y <= pos.y && pos.y <= rectan.y + (rectan.height))
						return true;
				return false;
		}

	/*
	 * void型
	 * list:複製される側
	 * thislist:コピーする側
	 * Listの参照コピー
	 * 
	 */
	public void SetList (List<Texture2D> list,List<Texture2D> thislist) {
		// Clears the destination, then adds each element, so both lists hold the same Texture2D
		// objects; the source list is unchanged.
		thislist.Clear ();
				for(int i = 0;i<list.Count;i++) { 
						thislist.Add (list[i]);
				}
		}
}
