/*
 * Runs the on-screen battle log by building colored text lines from line templates in text assets
 * and drawing them in a box that sits mostly above the screen. Start must split the templates
 * before any LogSet call. Touching the box switches GameManager's EventState to LOG, and the box
 * then slides down a step per frame until it is open. A short tap while it is open switches back
 * to NOEVENT, and the box slides up again. Dragging while open scrolls the text through the
 * style's content offset, and OfsetLarp eases it back after release.
 */
using UnityEngine;

public class BattleLogManager : TextManager 
{

	public Texture2D hide;
	public TextAsset LogAttack;
	public TextAsset LogDamage;
	public TextAsset LogRecovery;
	public TextAsset LogPlayerAttack;
	public TextAsset LogDeath;
	string[] arrayAttack;
	string[] arrayDamage;
	string[] arrayRecovery;
	string[] arrayPlayerAttack;
	string[] arrayDeath;
	
	/// <summary>
	/// Touch y, in GUI coordinates, where the current drag began; the scroll distance is measured
	/// from it.
	/// </summary>
	private float iniY;
	/// <summary>
	/// Set by OfsetRect when the box reaches y 0 and cleared when it is fully retracted; dragging
	/// scrolls and a tap closes only while it is true.
	/// </summary>
	private bool isOpen;
	/// <summary>
	/// True while a finger that began on the open box is down; it keeps OfsetLarp from pulling the
	/// text back during a drag.
	/// </summary>
	private bool isPush;

	void Start () 
	{
		gameManager = GameObject.Find ("GameManager");
		textRowNum = 0;
		nextTime = 0;
		// SetRects must run before StartIni, because the font sizes are derived from the rect
		// sizes.
		SetRects();
		StartIni();
		isOpen = false;
		// Each asset is split on newlines into fragments that LogSet uses by fixed index, so each
		// asset needs at least as many lines as the highest index read from it.
		arrayAttack = LogAttack.text.Split ("\n"[0]);
		arrayDamage = LogDamage.text.Split ("\n"[0]);
		arrayRecovery = LogRecovery.text.Split ("\n"[0]);
		arrayPlayerAttack = LogPlayerAttack.text.Split ("\n"[0]);
		arrayDeath = LogDeath.text.Split ("\n"[0]);
	}
	
	void Update () 
	{
		// Nothing updates before BattleStartIni sets textOnFlag or while a scene change is in
		// progress.
		if(textOnFlag && gameManager.GetComponent<SceneManager>().SCState == CHANGE_STATE.NONE)
		{
			if(gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.NOEVENT || gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.LOG)
			{
				TextUpdate();
			}
			
			if(gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.LOG)
			{
				OfsetRect(true);
			}
			else
			{
				OfsetRect(false);
			}
			
			if(isOpen)
			{
				OfsetLarp ();
			}
		}
	}
	
	void OnGUI()
	{
		if(textOnFlag)
		{
			DrawTex();
		}
	}
	
	protected override void DrawTex()
	{
		// A lower depth draws on top, so the log covers GUI drawn at a higher depth.
		GUI.depth = -4;
		GUI.DrawTexture(textDrawRect, TextBox);
		WrightText();
		// The hide texture is drawn after the text, over the same rect.
		DrawHide ();
	}

	protected override void WrightText()
	{
		GUI.Label(textDrawRect, mText, myCustomStyle);
	}
	
	void DrawHide()
	{
		GUI.DrawTexture(textDrawRect, hide);
	}
	
	protected override void TextUpdate()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch input = Input.GetTouch(i);
				
			Vector2 point = input.position;
			// Touch positions have their origin at the bottom-left, while GUI rects use the
			// top-left, so y is flipped before the hit test.
			point.y = Screen.height - point.y;
			
			if(isInRectangle(point, textDrawRect))
			{
				if(gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.LOG)
				{
					if(input.phase == TouchPhase.Began)
					{
						iniY = point.y;
						isPush = true;
					}
					else if(input.phase == TouchPhase.Moved)
					{
						if(textDrawRect.y >= -1 && isOpen)
						{
							// The text follows the finger, shifted by the drag distance from a
							// base of a quarter font size, so dragging down 100 px moves the text
							// down about 100 px.
							myCustomStyle.contentOffset = new Vector2(0 , -myCustomStyle.fontSize * 0.25f + point.y - iniY);
						}
					}
					else if(input.phase == TouchPhase.Ended)
					{
						// A release less than a twentieth of the screen width from where the touch
						// began counts as a tap. For example, on a 1280-wide screen anything under
						// 64 px closes the log.
						if(Mathf.Abs (point.y - iniY) < Screen.width / 20 && isOpen)
						{
							LogClose();
						}
						isPush = false;
					}
				}
				else
				{
					// Touching the box in any other state opens it.
					LogOpen();
				}
			}
		}
		
		// Clears isPush even if the Ended phase was missed or happened outside the box.
		if(Input.touchCount == 0)
		{
			isPush = false;
		}
	}
	
	void LogOpen()
	{
		gameManager.GetComponent<GameManager>().EventStateMachine(EVENTSTATE.LOG);
	}

	void LogClose()
	{
		gameManager.GetComponent<GameManager>().EventStateMachine(EVENTSTATE.NOEVENT);
	}
	
	
	public void BattleStartIni()
	{
		textOnFlag = true;
	}

	public void EndLog()
	{
		mText = string.Empty;
		textRowNum = 0;
		textOnFlag = false;
	}
	
	public void LogSet(string log)
	{
		// Every entry starts with a newline, and with LowerCenter alignment the newest line sits
		// at the bottom of the box.
		mText = mText + "\n" + log;
		textRowNum++;
	}
	
	public void LogSet(UNITACTION atype, MEDICINE medi, string enemyname, int damage, bool isenemy)
	{
		if(isenemy)
		{
			enemyname = "<color=#800080ff>" + enemyname + "</color>";
		}
		else
		{
			enemyname = "<color=#aaaa00ff>" + enemyname + "</color>";
		}
		int a;
		// Cases that print damage negate it first. After the switch, damage also selects a
		// trailing remark, so ATTACK, DEATH and FRIEND_DAMAGE set it to 20, which passes none of
		// the later tests.
		switch(atype)
		{
		case UNITACTION.PLAYER_ATTACK:
			damage = -damage;
			// This is a two-line entry, so textRowNum is raised here and again at the end.
			mText = mText + "\n" + arrayPlayerAttack[0] + "<color=#4169e1ff>" + 
				gameManager.GetComponent<CharacerManager>().GetMedicineNameByID(medi) + "</color>" + arrayPlayerAttack[1] +
				"\n" + enemyname + arrayPlayerAttack[2] + "<color=#ff0000ff>" + damage + "</color>" + 
				arrayPlayerAttack[3];
			textRowNum++;
			break;
		case UNITACTION.ATTACK:
			damage = 20;
			mText = mText + "\n" + enemyname + arrayAttack[0];
			break;
		case UNITACTION.DAMAGE:
			damage = -damage;
			mText = mText + "\n" + enemyname + arrayDamage[0] + "<color=#ff0000ff>" + damage + "</color>" + 
				arrayDamage[1];
			break;
		case UNITACTION.DEATH:
			damage = 20;
			mText = mText + "\n" + enemyname + arrayDeath[0];
			break;
		case UNITACTION.RECOVERY:
			mText = mText + "\n" + arrayRecovery[0] + "<color=#4169e1ff>" + 
				gameManager.GetComponent<CharacerManager>().GetMedicineNameByID(medi) + "</color>" + arrayRecovery[1] +
				"\n" + enemyname + arrayRecovery[2] + "<color=#00aa50ff>" + damage + "</color>" + 
				arrayRecovery[3];
			textRowNum++;
			break;
		case UNITACTION.FRIEND_DAMAGE:
			damage = -damage;
			if(damage > 50)
				a = 4;
			else
				a = 5;
			mText = mText + "\n" + arrayPlayerAttack[a];
			damage = 20;
			break;
			
		}
		
		if(damage > 25 && atype == UNITACTION.PLAYER_ATTACK)
		{
			mText = mText + "\n" + arrayDamage[2];
			gameManager.GetComponent<BattleManager>().CollectBounus += 100;
			gameManager.GetComponent<DataManager>().MediSuccesNum++;
			textRowNum++;
			
		}
		else if(damage < 0 && atype == UNITACTION.PLAYER_ATTACK)
		{
			mText = mText + "\n" + arrayDamage[4];
			textRowNum++;
		}
		else if(damage < 15)
		{
			mText = mText + "\n" + arrayDamage[3];
			textRowNum++;
		}
		
		if(atype == UNITACTION.PLAYER_ATTACK)
		{
			gameManager.GetComponent<DataManager>().AttackNum++;
		}
		
		Debug.Log (mText);
		textRowNum++;
	}
	protected override void StartIni()
	{
		
		myCustomStyle.font = gameManager.GetComponent<TextManager>().MainFont;
		myCustomStyle.normal.textColor = TextColor;
		// Font size scales with box width, so a 1000 px box gives size 40; the resting offset
		// lifts the text by one font size.
		myCustomStyle.fontSize = (int)(textDrawRect.width / 25);
		myCustomStyle.alignment = TextAnchor.LowerCenter;
		myCustomStyle.contentOffset = new Vector2(0, -myCustomStyle.fontSize);
		
		myCustomNameStyle.font = myCustomStyle.font;
		myCustomNameStyle.normal.textColor = NameColor;
		myCustomNameStyle.fontStyle = FontStyle.Bold;
		myCustomNameStyle.fontSize = (int)(nameDrawRect.height * 0.5f);
		myCustomNameStyle.alignment = TextAnchor.MiddleCenter;
		
	}
	public override void SetRects()
	{
		InSetRect();
		// The box starts mostly above the screen. With width 1000, y = 50 * 5.5 - Screen.height,
		// so its bottom 275 px show at the top of the screen.
		textDrawRect.y = (int)(textDrawRect.width / 20f) * 5.5f - Screen.height;
		nameDrawRect.y = textDrawRect.yMax;
	}
	
	/// <summary>
	/// Moves both rects vertically without resizing them, keeping the name rect directly below the
	/// text rect.
	/// </summary>
	public void SetRects(float ofset)
	{
		textDrawRect.y = ofset;
		nameDrawRect.y = textDrawRect.yMax;
	}
	
	protected override void InSetRect()
	{
		textDrawRect.height = Screen.height;
		textDrawRect.width = Screen.width - (Screen.width / BLANK_PER * 2);
		textDrawRect.x = Screen.width / BLANK_PER;
		
		nameDrawRect.width = textDrawRect.width / NAMESCALE_X;
		nameDrawRect.height = nameDrawRect.width / NAMESCALE_Y;
		nameDrawRect.x = Screen.width / 2 - nameDrawRect.width / 2;
	}
	
	private void OfsetLarp()
	{
		if(!isPush)
		{
			float nx = myCustomStyle.contentOffset.y;
			
			// Screen.height / 20 is integer division, for example 54 on a 1080-high screen. The
			// offset steps that far toward -fontSize each frame and snaps once it is within one
			// step.
			if(nx < -myCustomStyle.fontSize - Screen.height / 20)
			{
				myCustomStyle.contentOffset = new Vector2(0 , nx + Screen.height / 20);
			}
			else if(nx > -myCustomStyle.fontSize + Screen.height / 20)
			{
				myCustomStyle.contentOffset = new Vector2(0 , nx - Screen.height / 20);
			}
			else
			{
				myCustomStyle.contentOffset = new Vector2(0 , -myCustomStyle.fontSize);
			}
		}
	}
	
	private void OfsetRect(bool mode)
	{
		float ny = textDrawRect.y;
		if(mode)
		{
			// Opening slides the box down a twentieth of the screen height per frame until y
			// reaches 0, which marks it open.
			if(ny < 0)
			{
				SetRects (ny + Screen.height / 20);
			}
			else
			{
				SetRects (0);
				isOpen = true;
			}
		}
		else
		{
			// Closing slides the box up to fontSize * 5.5 - Screen.height, for example -860 for
			// font size 40 on a 1080-high screen, and only then clears isOpen.
			if(ny > myCustomStyle.fontSize * 5.5f - Screen.height)
			{
				SetRects (ny - Screen.height / 20);
			}
			else
			{
				SetRects (myCustomStyle.fontSize * 5.5f - Screen.height);
				isOpen = false;
			}
		}
	}
	
	
}
