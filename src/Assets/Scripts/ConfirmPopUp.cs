/*
 * A modal yes/no confirmation dialog drawn with Unity's immediate-mode GUI. PopUp lays out the
 * panel again, stores the message, asks GameManager to enter the CONFIRM event state and sets
 * onFlag. Update and OnGUI handle touches and drawing only while onFlag is set and the event state
 * is CONFIRM. TouchAction remembers the finger that began on a button and fires that button only
 * when the same finger lifts inside it. NoButtonAction closes the dialog by returning the event
 * state to NOEVENT; subclasses supply YesButtonActions.
 */
using UnityEngine;

public class ConfirmPopUp : MonoBehaviour
{
    
    public Texture2D confirmTex;
    public Texture2D confirmYesTex;
    public Texture2D confirmNoTex;
    public Color TextColor;

    /// <summary>
    /// Back covers the whole screen behind the panel; PushTopY and PushTopN are drawn over a button
    /// while it is held.
    /// </summary>
    public Texture2D Back;
    public Texture2D PushTopY;
    public Texture2D PushTopN;

    //ボタンタップ時、スライド時に利用
    protected Rect confirmDrawRect;
    /// <summary>
    /// These are in GUI coordinates (origin at top-left) and serve both hit-testing and drawing.
    /// </summary>
    protected Rect confirmYes, confirmNo;
    string popUpMessage;
    
    protected bool onFlag;
    
    protected GameObject gameManager;
    protected GUIStyle myCustomStyle = new GUIStyle();
    

    protected bool pushYesFlag, pushNoFlag;
    /// <summary>
    /// One id is shared by both buttons, so a new press on either button replaces the finger being
    /// tracked.
    /// </summary>
    protected int fingerID;

    // Use this for initialization
    
    void Start()
    {
        initialize();
    }
    
    void Update()
    {
        if (onFlag && gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.CONFIRM)
        {
            TouchAction();
        }
    }
    void OnGUI()
    {
        if (onFlag && gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.CONFIRM)
        {
            DrawTex();
        }
    }

    protected virtual void initialize()
    {
        // GetComponent on a missing object throws, so the scene needs an object with exactly this
        // name.
        gameManager = GameObject.Find("GameManager");
        
        confirmDrawRect = gameManager.GetComponent<TextManager>().GetBaseRect(TEXTMODE.MID);
        // Example: for a panel 900 wide and 300 high, Yes starts 100 in from the left edge, sits
        // 100 above the bottom, and is 300 by 75; No starts 100 after Yes ends, leaving a 100
        // margin on the right.
        confirmYes = new Rect(confirmDrawRect.x + confirmDrawRect.width / 9,
                                             confirmDrawRect.yMax - confirmDrawRect.height / 3,
                                             confirmDrawRect.width / 3,
                                             confirmDrawRect.height / 4
                                             );
        confirmNo = new Rect(confirmYes.xMax + confirmDrawRect.width / 9,
                              confirmYes.y,
                              confirmYes.width, confirmYes.height);
        
        myCustomStyle.font = gameManager.GetComponent<TextManager>().MainFont;
        myCustomStyle.normal.textColor = TextColor;
        myCustomStyle.fontStyle = FontStyle.Bold;
        // The label is centred on the whole panel, so this lifts the message by half a button
        // height (37.5 for a 75-high button) to clear the buttons.
        myCustomStyle.contentOffset = new Vector2(0, -confirmNo.height / 2f);
        myCustomStyle.fontSize = gameManager.GetComponent<TextManager>().GetFontSize();
        myCustomStyle.alignment = TextAnchor.MiddleCenter;

    }

    public void TouchAction()
    {
        //Iosでの確実なYesNo動作のために配置
        if (Input.GetKeyUp(KeyCode.M))
        {
            NoButtonAction();
        }
        if (Input.GetKeyUp(KeyCode.N))
        {
            YesButtonActions();
        }

        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            //タッチ座標をスクリーン座標から画面座標に直す、Y座標はここでもUnity特有の座標変換が必要
            Vector2 touchPos = touch.position;
            // Touch positions have their origin at the bottom-left, while GUI Rects start at the
            // top-left.
            touchPos.y = Screen.height - touchPos.y;


            if (isInRectangle(touchPos, confirmYes))
            {
                if (touch.phase == TouchPhase.Began)
                {
                    //最初にタッチした時だけボタンをくぼませる
                    pushYesFlag = true;
                    //最初にタッチした指しか認めない
                    fingerID = touch.fingerId;
                }
                // Requiring the same finger and a press that began here means a finger that slides
                // onto the button and lifts there does not fire it.
                if (touch.phase == TouchPhase.Ended && pushYesFlag
                        && fingerID == touch.fingerId)
                {
                    //ボタン上で指を離すとボタンを開放しボタンアクションを呼ぶ
                    
                    pushYesFlag = false;
                    YesButtonActions();
                }
            }
            
            else if (isInRectangle(touchPos, confirmNo))
            {
                if (touch.phase == TouchPhase.Began)
                {
                    //最初にタッチした時だけボタンをくぼませる
                    pushNoFlag = true;
                    //最初にタッチした指しか認めない
                    fingerID = touch.fingerId;
                }
                if (touch.phase == TouchPhase.Ended && pushNoFlag
                        && fingerID == touch.fingerId)
                {
                    //ボタン上で指を離すとボタンを開放しボタンアクションを呼ぶ
                    pushNoFlag = false;
                    NoButtonAction();

                }
                
            }

            else if (fingerID == touch.fingerId)
            {
                //指を移動してボタン外に出たら
                pushNoFlag = false;
                pushYesFlag = false;
            }
        }
        // Clears the pressed overlays once every finger is lifted.
        if(Input.touchCount == 0)
        {
            pushNoFlag = false;
            pushYesFlag = false;
        }
    }

    public void DrawTex()
    {
        // A lower GUI depth draws on top, which keeps the dialog above other GUI drawn at higher
        // depths.
        GUI.depth = -5;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Back);
        GUI.DrawTexture(confirmDrawRect, confirmTex);

        GUI.DrawTexture(confirmYes, confirmYesTex);
        GUI.DrawTexture(confirmNo, confirmNoTex);

        GUI.Label(confirmDrawRect, popUpMessage, myCustomStyle);

        // Drawn last so the pressed overlays cover the button textures.
        if (pushNoFlag)
        {
            GUI.DrawTexture(confirmNo, PushTopN);
        }
        if (pushYesFlag)
        {
            GUI.DrawTexture(confirmYes, PushTopY);
        }
    }

    /// <summary>
    /// The default does nothing and leaves the dialog open.
    /// </summary>
    protected virtual void YesButtonActions()
    {

    }
    protected virtual void NoButtonAction()
    {
        //常時処理に戻る
        gameManager.GetComponent<GameManager>().EventState = EVENTSTATE.NOEVENT;
        onFlag = false;

    }

    public void PopUp(string msg)
    {
        // Layout is rebuilt on every popup, so it picks up the current TextManager rect and font
        // size.
        initialize();
        popUpMessage = msg;
        gameManager.GetComponent<GameManager>().EventStateMachine(EVENTSTATE.CONFIRM);
        onFlag = true;
    }

    bool isInRectangle(Vector2 pos, Rect rectan)
    {
        //タッチ座標が矩形の中ならばtrue
        if(rectan.x <= pos.x && pos.x <= rectan.x + rectan.width &&
            rectan.y <= pos.y && pos.y <= rectan.y+ rectan.height)
        {
            return true;
        }
        return false;
    }
}
