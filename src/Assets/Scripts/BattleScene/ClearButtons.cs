/*
 * Draws and handles two square buttons that appear only once DataManager.ClearFlag is set: a guide
 * button in the bottom-left corner and a log button in the bottom-right. Update and OnGUI each
 * check that flag before handing over to the BaseButton hooks InUpdate and InGUI. A touch released
 * on a button, or the G or L key released, runs GuideButtonAction or LogButtonAction. The guide
 * action restarts from the main save through SaveManager. The log action fills a text template
 * with DataManager's results and shows it through TextManager. Both buttons share one fingerID, so
 * a press on either is cancelled when that finger moves off it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClearButtons : BaseButton {

    /// <summary>
    /// Both values divide Screen.width: the margin is width/BLANKPER and the button side is
    /// width/BUTTONSIZE.
    /// </summary>
    public float BLANKPER;
    public float BUTTONSIZE;
    public Texture2D logTop;
    public Texture2D logBottom;
    public TextAsset LogAsset;

    public Texture2D TextBox;
    public Texture2D NameBox;
    public Color NameColor;
    public Color TextColor;

    private Rect logDrawRect;
    private bool pushLogFlag;

    void Start ()
    {
        initialize();
    }
    void Update ()
    {
        if(gameManager.GetComponent<DataManager>().ClearFlag==false)return;
        InUpdate();
    }
    void OnGUI()
    {
        if(gameManager.GetComponent<DataManager>().ClearFlag==false)return;
        InGUI();
    }
    public override void initialize()
    {
        base.initialize();
        // Example at 800x600 with BUTTONSIZE 8 and BLANKPER 40: x=20, side=100,
        // y=600-800*(0.125+0.025)=480, so the button ends 20 px from the left and bottom edges.
        bottomDrawRect  = new Rect(Screen.width/BLANKPER,Screen.height-Screen.width*(1.0f/BUTTONSIZE+1.0f/BLANKPER),Screen.width/BUTTONSIZE,Screen.width/BUTTONSIZE);
        // Mirror of the guide rect: with the same numbers x=800*(1-0.125-0.025)=680, so the button
        // ends 20 px from the right edge.
        logDrawRect  = new Rect(Screen.width*(1.0f-1.0f/BUTTONSIZE-1.0f/BLANKPER),Screen.height-Screen.width*(1.0f/BUTTONSIZE+1.0f/BLANKPER),Screen.width/BUTTONSIZE,Screen.width/BUTTONSIZE);
    }
    public override void InUpdate()
    {
        base.InUpdate();
    }
    public override void DrawTex(bool onoff)
    {
        Debug.Log(65);
        // The pressed texture shows while the finger that began the press stays on the button.
        if(pushFlag){
            GUI.DrawTexture(bottomDrawRect,top);
        }else{
            GUI.DrawTexture(bottomDrawRect,bottom);
        }
        if(pushLogFlag){
            GUI.DrawTexture(logDrawRect,logTop);
        }else{
            GUI.DrawTexture(logDrawRect,logBottom);
        }
    }

    public override void TouchAction()
    {
        // Keyboard shortcuts fire on key release, so the actions also work without touch.
        if(Input.GetKeyUp(KeyCode.G))GuideButtonAction();
        if(Input.GetKeyUp(KeyCode.L))LogButtonAction();

        for(int i = 0; i < Input.touchCount; i++)
        {
            // get touch
            Touch t = Input.GetTouch(i);
            
            Vector2 tpos = t.position;
            // Touch y counts up from the bottom of the screen, but GUI rects count down from the
            // top, so it is flipped.
            tpos.y = Screen.height-tpos.y;
            
            // The isPush test runs first, so the log rect is only tested for touches it rejects.
            if(isPush(tpos)){
                
                if(t.phase==TouchPhase.Began)
                {
                    pushFlag = true;
                    fingerID = t.fingerId;
                }
                if(t.phase==TouchPhase.Ended)
                {
                    // The action fires only when the same finger that began the press is released
                    // inside the button.
                    if(pushFlag && fingerID == t.fingerId)
                    {
                        pushFlag = false;
                        GuideButtonAction();
                    }
                }
                
            }else if(isInRectangle(tpos,logDrawRect)){
                if(t.phase==TouchPhase.Began)
                {
                    pushLogFlag = true;
                    fingerID = t.fingerId;
                }else if(t.phase==TouchPhase.Ended){
                    if(fingerID==t.fingerId && pushLogFlag)
                    {
                        pushLogFlag = false;
                        LogButtonAction();
                    }
                }
            }else{
                // A finger that leaves both buttons clears both pressed flags, so its later
                // release triggers nothing.
                if(fingerID == t.fingerId)
                {
                    pushLogFlag = false;
                    pushFlag = false;
                }
            }
        }
    }

    public void GuideButtonAction()
    {

        // ButtonAction runs only when LoadMainReStart returns true.
        if(gameManager.GetComponent<SaveManager>().LoadMainReStart())
            gameObject.GetComponent<Button>().ButtonAction(gameObject);
    }

    public void LogButtonAction()
    {
        //Logの読み込み
        string[] info = LogAsset.text.Split('\n');
        string text = string.Empty;

        char padStr = ' ';
        long score = gameManager.GetComponent<DataManager>().GetScore();
        info[0] = " ";
        info[1] = "0";
        // Example: GetPercent 0.756 gives 75.6+0.5=76.1, truncated to 76. It is right-aligned to
        // width 7, and the other values to width 8.
        int percent = (int)(gameManager.GetComponent<DataManager>().GetPercent()*100.0f+0.5f);
        text = (string.Empty+percent);
        text = text.PadLeft(7,padStr);
        info[2] += ": "+text+"%";
        text = (string.Empty+gameManager.GetComponent<DataManager>().ExperiencePoint);
        text = text.PadLeft(8,padStr);
        info[3] += ": "+text;
        text = (string.Empty+gameManager.GetComponent<DataManager>().BattleNum);
        text = text.PadLeft(8,padStr);
        info[4] += ": "+text;
        text = (string.Empty+score);
        text = text.PadLeft(8,padStr);
        info[5] += ": "+text;

        // An empty texture list is passed, so no images accompany the text.
        List<Texture2D> nullList = new List<Texture2D>();
        gameManager.GetComponent<TextManager>().TextEnable(buttonState,info,TEXTMODE.LOW,nullList, NameBox, TextBox, NameColor, TextColor,false,TextAnchor.MiddleLeft, 7.0f);
        gameManager.GetComponent<TextManager>().ForceNext();
    }
}
