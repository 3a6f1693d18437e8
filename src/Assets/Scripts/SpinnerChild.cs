/*
 * A single button in a spinner-style list, drawn with immediate-mode GUI and scaled and faded by
 * its position. The owner calls ResizeBottomRect with a normalised position. That method sizes the
 * base rect with one of the InitialButtonRect overloads, then ResizeButtonRect shrinks it along a
 * logarithmic curve as the position moves away from the centre, sets guiAlpha and funcOffFlag, and
 * places it by RECTPOS. InUpdate refreshes the states from GameManager and destroys the object
 * when it has no SpinnerManager and its state is not in ViewOnState. It handles touches only when
 * the button is visible and enabled; a completed tap is forwarded to the Button component on
 * ButtonActer.
 */
using UnityEngine;

public class SpinnerChild : BaseButton
{
    //DrawRectに影響
    public float 
        BLANK_PER,  //DrawRectのひとつ前の四角と親のYの差分 
        SCALE_HEIGHT; //DrawRectの縦横比
    public string BUTTON_NAME;
    public Rect BaseDrawRect;//開始場所の四角
    public Texture2D OffColor;
    public Color TextColor;
    
    public GAMESTATE NextState;

    //リセットボタン、ゲームオーバー画面全解除などで親オブジェクトが消えるため、防止用
    public GameObject NowManager;

    /// <summary>
    /// Buttons whose scale falls below this value are disabled; the value also scales the alpha
    /// through (2 - FuncOffDiv).
    /// </summary>
    public float FuncOffDiv;

    /// <summary>
    /// Set to this object in initialize, so ButtonAction uses this object's Button component unless
    /// the field is reassigned afterwards.
    /// </summary>
    public GameObject ButtonActer;

    protected float buttonSize;

    public bool funcOffFlag;
    protected bool onFlag;
    protected string buttonName;

    /// <summary>
    /// Starts at 0 and is set only in ResizeButtonRect, so the button stays invisible until the
    /// first resize.
    /// </summary>
    protected float guiAlpha;

    protected GUIStyle myCustomStyle = new GUIStyle();

    public bool OnFlag
    {
        set
        {
            onFlag = value;
        }
        get
        {
            return onFlag;
        }
    }
    
    // Use this for initialization
    void Start()
    {
        initialize();
    }

    void Update()
    {
        InUpdate();
    }


    void OnGUI()
    {
        //常時表示を切っている時
        if (!onFlag)
        {
            return;
        }
        InGUI();
    }
    

    public override void initialize()
    {
        base.initialize();

        ButtonActer = this.gameObject;
        // Because the rect is zeroed, the font size worked out below comes to 0, and DrawTex skips
        // the label until ResizeBottomRect sets a real size.
        bottomDrawRect = new Rect(0, 0, 0, 0);

        // A vertical name set by VerticalizeString is kept when initialize runs again.
        if (buttonName == null)
        {
            buttonName = BUTTON_NAME;
        }

        myCustomStyle.font = gameManager.GetComponent<TextManager>().MainFont;
        myCustomStyle.normal.textColor = TextColor;
        myCustomStyle.fontStyle = FontStyle.Bold;
        // Names longer than 8 characters are sized to fit the width; shorter names use 80% of the
        // height.
        if(buttonName.Length > 8)
        {
            myCustomStyle.fontSize = (int)(bottomDrawRect.width / (buttonName.Length + 1));
        }
        else
        {
            myCustomStyle.fontSize = (int)(bottomDrawRect.height * 0.8f);
        }
        myCustomStyle.alignment = TextAnchor.MiddleCenter;
    }
    public override void InUpdate()
    {
        //マネージャーをなくす時には
        if(this.gameObject.GetComponent<SpinnerManager>() == null)
        {
            // buttonState here still holds the previous frame's value, because it is refreshed
            // only below.
            if(!isInStateList(ViewOnState,buttonState))
            {
                Destroy(this.gameObject);
            }
        }

        buttonState = gameManager.GetComponent<GameManager>().GameState;
        eventState = gameManager.GetComponent<GameManager>().EventState;

        //SpinnerをEventに合わせて動かしてた時は動かさない

        if (!onFlag || funcOffFlag || gameManager.GetComponent<GameManager>().FOFlag)
        {
            return;
        }
        //縮まない場所で
        if (!isInEventStateList(FuncOffState, eventState) &&
                    isInStateList(ViewOnState, buttonState))
        {
            TouchAction();
        }
    }

    public override void InGUI()
    {
        if (!isInStateList(ViewOnState, buttonState))
        {
            return;
        }
        
        // The OffColor texture is drawn when the event state disables buttons or the button has
        // faded.
        DrawTex(isInEventStateList(FuncOffState, eventState) ||funcOffFlag);

    }

    public override void TouchAction()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            //タッチ座標をスクリーン座標から画面座標に直す、Y座標はここでもUnity特有の座標変換が必要
            Vector2 touchPos = touch.position;
            // Converts the touch position from screen coordinates to GUI coordinates.
            touchPos.y = Screen.height - touchPos.y;


            if (isPush(touchPos))
            {
                if (touch.phase == TouchPhase.Began)
                {
                    //最初にタッチした時だけボタンをくぼませる
                    pushFlag = true;
                    //最初にタッチした指しか認めない
                    fingerID = touch.fingerId;
                    // Records where the press began, for the drag check below.
                    InitPos = touchPos;
                }
                if (touch.phase == TouchPhase.Ended && pushFlag
                        && fingerID == touch.fingerId)
                {
                    //ボタン上で指を離すとボタンを開放しボタンアクションを呼ぶ
                    pushFlag = false;
                    ButtonAction();

                    //サウンドを鳴らす
                    if (this.audio != null)
                    {
                        // Stopping before Play restarts the clip from the beginning on quick
                        // repeated taps.
                        if (this.audio.isPlaying)
                        {
                            this.audio.Stop();
                        }
                        this.audio.Play();
                    }
                }

            }
            else if (fingerID == touch.fingerId)
            {
                //指を移動してボタン外に出たら
                pushFlag = false;
            }

            if (touch.phase == TouchPhase.Moved)
            {
                // A drag longer than half the button height cancels the press even if the finger
                // is still on the button; for an 80-high button that is 40 pixels.
                if ((InitPos - touchPos).magnitude > bottomDrawRect.height / 2)
                {
                    pushFlag = false;
                }
            }
        }
    }
    public override void DrawTex(bool onoff)
    {

        GUI.depth = ButtonDepth;
        // This alpha applies to everything drawn after it, including the label and the pressed
        // overlay.
        GUI.color = new Color(1, 1, 1, guiAlpha);

        if (funcOffFlag)
        {
            GUI.depth = ButtonDepth;
        }
        else
        {
            // Enabled buttons draw one depth lower, which places them on top of faded ones.
            GUI.depth = ButtonDepth - 1;
        }

        if (onoff)
        {
            GUI.DrawTexture(bottomDrawRect, OffColor);
        }
        else
        {
            GUI.DrawTexture(bottomDrawRect, bottom);
        }
        // A font size of 0 means no label, as happens before the first resize.
        if(myCustomStyle.fontSize != 0)
        {
            GUI.Label(bottomDrawRect, buttonName, myCustomStyle);

        }

        if (pushFlag)
        {
            GUI.DrawTexture(bottomDrawRect, top);
        }
    }

    public virtual void ButtonAction()
    {
        // ButtonActer must have a Button component.
        ButtonActer.GetComponent<Button>().ButtonAction(this.gameObject);
    }

    public Rect InitialButtonRect(Rect rectan, Rect baserectan)
    {
        // Example: base width 300 and BLANK_PER 10 give a 30 margin and width 240; SCALE_HEIGHT 4
        // gives height 60, with x at base.x + 30 and the rect centred vertically.
        rectan.width = baserectan.width - (baserectan.width / BLANK_PER) * 2;
        rectan.height = rectan.width / SCALE_HEIGHT;

        rectan.x = baserectan.x + baserectan.width / BLANK_PER;
        
        rectan.y = baserectan.y + baserectan.height / 2 - rectan.height / 2;

        return rectan;
    }

    public Rect InitialButtonRect(Rect rectan, Rect baserectan,int listcount, bool disx)
    {
        if (disx)
        {
            // Example: listcount 5 and base width 600 give width 200; listcount must be above 2
            // for a positive, finite size.
            rectan.width = baserectan.width / (listcount - 2);
            rectan.height = baserectan.height * (1 - 1 / BLANK_PER);
        }
        else
        {
            rectan.height = baserectan.height / (listcount - 2);
            rectan.width = baserectan.width * (1 - 1 / BLANK_PER);
        }
        
        Vector2 basecenter = baserectan.center;

        rectan.x = basecenter.x - rectan.width / 2;
        // The rect is centred on the base rect.
        rectan.y = baserectan.center.y - rectan.height / 2;
        return rectan;
    }


    Rect ResizeButtonRect(Rect rectan, Rect baserectan, 
                        RECTPOS center, Vector2 pos, bool disx, bool flat,int listcount)
    {
        
        Rect returnRect = new Rect();

        // s is the larger of |pos.x| and |pos.y|, clamped to 0–1; scale = log10(10 − 9s), so s = 0
        // gives 1, s = 0.5 gives about 0.74, and s = 1 gives 0.
        float size = Mathf.Max(Mathf.Abs(pos.x), Mathf.Abs(pos.y));
        if (size > 1) size = 1;
        if (size < 0) size = 0;

        float calcsize = Mathf.Log10(10 - 9 * size);


        //alpha計算
        guiAlpha = calcsize * (2-FuncOffDiv);
        if (guiAlpha > 1)
        {
            guiAlpha = 1;
        }

        // The check uses the scale before flattening, so flat buttons still fade and disable by
        // distance while keeping full size.
        isFuncOn(calcsize);
        if (flat)
        {
            calcsize = 1;
        }    
        
        returnRect.height = rectan.height * calcsize;
        returnRect.width = rectan.width * calcsize;

        switch (center)
        {

            case RECTPOS.RIGHTCENTER:

                // The right edge overshoots the base rect by width/30, and y follows pos.y in
                // steps of half the base height.
                returnRect.x = baserectan.xMax - returnRect.width + baserectan.width / 30;
                returnRect.y = baserectan.center.y + baserectan.height * pos.y / 2 - returnRect.height / 2;
                break;

            case RECTPOS.CENTERCENTER:
                if (disx)
                {
                    if (flat)
                    {
                        // For flat horizontal lists, each unit of pos.x moves the button by half
                        // of (base width + button width).
                        returnRect.x = baserectan.center.x + (baserectan.width + rectan.width) * pos.x / 2 - returnRect.width / 2;
                        returnRect.y = baserectan.center.y - returnRect.height / 2;
                    }
                    else
                    {
                        returnRect.x = baserectan.center.x + baserectan.width * pos.x / 2 - returnRect.width / 2;
                        returnRect.y = baserectan.center.y + baserectan.height * pos.y - returnRect.height / 2;
                    }
                }
                else
                {
                    if (flat)
                    {
                        returnRect.x = baserectan.center.x - returnRect.width / 2;
                        returnRect.y = baserectan.center.y + (baserectan.height + rectan.height) * pos.y / 2 - returnRect.height / 2;
                    }
                    else
                    {
                        returnRect.x = baserectan.center.x + baserectan.width * pos.x - returnRect.width / 2;
                        returnRect.y = baserectan.center.y + baserectan.height * pos.y / 2 - returnRect.height / 2;
                    }
                }
                break;

            case RECTPOS.LEFTCENTER:
                
                // The left edge overshoots the base rect by width/30, whatever the button's width.
                returnRect.x = baserectan.x - baserectan.width / 30;
                returnRect.y = baserectan.center.y + baserectan.height * pos.y / 2 - returnRect.height / 2;
                break;

            case RECTPOS.CENTERUPPER:
                
                returnRect.x = baserectan.x + baserectan.width * pos.x - returnRect.width / 2;
                // The CENTERUPPER and CENTERLOWER formulas are the same, and the y offset also
                // shrinks with the scale.
                returnRect.y = baserectan.y + baserectan.height * pos.y*calcsize - returnRect.height / 2;
                break;

            case RECTPOS.CENTERLOWER:
                
                returnRect.x = baserectan.x + baserectan.width * pos.x - returnRect.width / 2;
                returnRect.y = baserectan.y + baserectan.height * pos.y*calcsize - returnRect.height / 2;
                break;


        }
        return returnRect;
    }


    public virtual void ResizeBottomRect(Rect baserectan, RECTPOS center, Vector2 pos, bool disx, bool flat, int listcount)
    {
        //移動して消えない時は極端に薄くする
        if (flat)
        {
            // Flat lists size the button from the list count; otherwise it gets margins and a
            // fixed aspect ratio.
            bottomDrawRect = InitialButtonRect(bottomDrawRect, baserectan, listcount, disx);
        }
        else
        {
            bottomDrawRect = InitialButtonRect(bottomDrawRect, baserectan);
        }

        bottomDrawRect = ResizeButtonRect(bottomDrawRect, baserectan, center, pos, disx, flat,listcount);

        if (disx)
        {
            // For vertical text, names longer than 6 characters are sized by height / (length +
            // 1); shorter names use 30% of the width.
            if (BUTTON_NAME.Length > 6)
            {
                myCustomStyle.fontSize = (int)(bottomDrawRect.height / (BUTTON_NAME.Length+1));
            }
            else
            {
                myCustomStyle.fontSize = (int)(bottomDrawRect.width*0.3f);
            }
        }
        else
        {
            if (BUTTON_NAME.Length > 8)
        {
            myCustomStyle.fontSize = (int)(bottomDrawRect.width / (BUTTON_NAME.Length+1));
        }
        else
        {
            myCustomStyle.fontSize = (int)(bottomDrawRect.height * 0.8f);
        }
        }
    }

    public void VerticalizeString()
    {
        string processString = string.Empty;

        // Puts a newline after each character except the last, so "SAVE" becomes "S\nA\nV\nE";
        // BUTTON_NAME must not be empty.
        for (int i = 0; i < BUTTON_NAME.Length-1; ++i)
        {
            processString += BUTTON_NAME[i] + "\n";
        }
        processString += BUTTON_NAME[BUTTON_NAME.Length - 1];

        
        
        // Only buttonName changes; font sizing in ResizeBottomRect still uses the length of
        // BUTTON_NAME.
        buttonName = processString;
    }

    void isFuncOn(float size)
    {
        // When the scale is below FuncOffDiv the button is disabled, and any pending press is
        // dropped.
        funcOffFlag = size < FuncOffDiv;
        if (funcOffFlag)
        {
            pushFlag = false;
        }
    }
    
}
