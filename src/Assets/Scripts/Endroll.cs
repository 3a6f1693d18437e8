/*
 * Runs the ending sequence. In ENDROLL with no event, it scrolls the staff text up the screen.
 * After the text has scrolled far enough, it raises an image to the screen centre and, 4 seconds
 * after it arrives, shows AfterText through TextManager. In LAST with no event, it builds a
 * four-line prompt from TweetConfirmText and passes it to LastTweetConfirm.PopUp each frame. In
 * any other state, ReInit resets the scroll and the image, so the roll starts over next time.
 * TextChenge builds the displayed string once, at start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Endroll : MonoBehaviour {

    public TextAsset StaffRollText;
    public TextAsset AfterText;
    public TextAsset TweetConfirmText;
    public Texture2D BackTex;
    public Texture2D ICERTex;

    /// <summary>
    /// Font size is Screen.width/MaxLLength in integer division, e.g. 800/20 = 40.
    /// </summary>
    public int MaxLLength;
    /// <summary>
    /// Image side is Screen.width/ICER_BLANK.
    /// </summary>
    public float ICER_BLANK;
    public float Speed;
    public float IcerTime;

    public Color TextColor;
    public Color BigColor;
    private Rect IcerDrawRect;

    private GUIStyle myCustomStyle = new GUIStyle();
    private GUIStyle mySubCustomStyle = new GUIStyle();
    private string displayString ;
    private string displaySubString ;
    private float nowTime;
    private float endTime;
    private bool endEndFlag;

    private GameObject gameManager;
	// Use this for initialization
    public List<Texture2D> NullList = new List<Texture2D>();
	void Start ()
    {
        Initialize();
    }
	
	// Update is called once per frame
	void Update ()
    {
        //エンドロールモード
        if(gameManager.GetComponent<GameManager>().GameState == GAMESTATE.ENDROLL
            && gameManager.GetComponent<GameManager>().EventState==EVENTSTATE.NOEVENT
        ){
           InUpdate();
        }else if(gameManager.GetComponent<GameManager>().GameState == GAMESTATE.LAST
            && gameManager.GetComponent<GameManager>().EventState==EVENTSTATE.NOEVENT
        ){  
            //ツイート　チェック
            string[] tweetCheck = TweetConfirmText.text.Split('\n');
            string t = tweetCheck[0];
            for(int i=1;i<4;i++){
                t += "\n"+tweetCheck[i];
            }
            gameObject.GetComponent<LastTweetConfirm>().PopUp(t);
        }else{
            ReInit();
        }

    }
    void OnGUI()
    {
        if(gameManager.GetComponent<GameManager>().GameState != GAMESTATE.ENDROLL
        ){
            return;
        }
        //エンドロールモード
        if(gameManager.GetComponent<GameManager>().GameState == GAMESTATE.ENDROLL
        ){
           InGUI();
        }
    }


    private void Initialize()
    {
        gameManager = GameObject.Find("GameManager");

        ReInit();
        

        myCustomStyle.font = gameManager.GetComponent<TextManager>().MainFont;
        // Sized from screen width, so the text scales with the display.
        myCustomStyle.fontSize = Screen.width/MaxLLength;
        myCustomStyle.normal.textColor = TextColor;
        myCustomStyle.alignment = TextAnchor.UpperCenter;

        // Same font, size and alignment as the main style, but in black. InUpdate offsets it from
        // the main style by sizemul.
        mySubCustomStyle.font = myCustomStyle.font;
        mySubCustomStyle.fontSize = myCustomStyle.fontSize;
        mySubCustomStyle.normal.textColor = Color.black;
        mySubCustomStyle.alignment = myCustomStyle.alignment;


        displayString = string.Empty;
        TextChenge();

    }
    private void ReInit()
    {
        myCustomStyle.contentOffset = new Vector2(0.0f,0.0f);
        mySubCustomStyle.contentOffset = new Vector2(0.0f,0.0f);

        // A value of -1 means the roll hasn't started yet. The first InUpdate call replaces it
        // with the current time.
        nowTime = -1.0f;

        // Placed just below the bottom edge and centred. For example, width 800 with ICER_BLANK 4
        // gives side 200 and x=300.
        IcerDrawRect = new Rect(Screen.width*(0.5f-1.0f/ICER_BLANK/2.0f),Screen.height,Screen.width/ICER_BLANK,Screen.width/ICER_BLANK);
    }

    private void InUpdate()
    {
        if(nowTime<0.0f)nowTime = Time.time;
        //スクロールのアルゴリズム

        Debug.Log("myCustomStyle.contentOffset.y"+myCustomStyle.contentOffset.y);
        Debug.Log("IcerTime * Screen.height/100.0f" + IcerTime * Screen.width / 100.0f);
        // The offset grows more negative as the text rises. Once it passes IcerTime percent of
        // screen width (150 at width 800 is 1200 px), the image phase begins.
        if(-myCustomStyle.contentOffset.y >  IcerTime * Screen.width/100.0f)
        {
            Debug.Log("I");
            //氷が上がってくるアルゴリズム
            if(IcerDrawRect.y > Screen.height/2-IcerDrawRect.height/2.0f)
            {
                // Rises Speed percent of the screen height per second. endTime is refreshed while
                // the image moves, so the 4-second wait counts from its arrival.
                IcerDrawRect.y -= Speed*Time.deltaTime*Screen.height/100.0f;
                endTime = Time.time;
            }else if(Time.time - endTime > 4.0f)
            {
                // Resetting endTime keeps this from running every frame; it repeats at most every
                // 4 seconds while this branch keeps being reached.
                gameManager.GetComponent<TextManager>().TextEnable(GAMESTATE.LAST,AfterText,TEXTMODE.LOW,NullList,false);
                endTime = Time.time;
            }
        }

        // The text keeps scrolling during the image phase, at the same rate the image rises.
        myCustomStyle.contentOffset = new Vector2(0.0f,myCustomStyle.contentOffset.y-Speed*Time.deltaTime*Screen.height/100.0f);

        // Example: fontSize 28 gives sizemul 2, so the sub style sits 2 px right of and 2 px below
        // the main text.
        float sizemul = myCustomStyle.fontSize/14.0f;
        mySubCustomStyle.contentOffset = new Vector2(sizemul,myCustomStyle.contentOffset.y+sizemul);
    }
    private void InGUI()
    {
        GUI.depth=2;

        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),BackTex);
        // The rect starts at the bottom edge with zero height; the negative contentOffset moves
        // the text up into view.
        GUI.Label(new Rect(0,Screen.height,Screen.width,0),displayString,myCustomStyle);

        GUI.DrawTexture(IcerDrawRect,ICERTex);
    }

    private void TextChenge()
    {
        string loadText = StaffRollText.text;
        int find = 0;
        int endfind = 1;

        // Each comma starts a section that runs to the next comma or to the end, and text before
        // the first comma is dropped. Example: "a,X\nY,Z" yields "X\nY" and then "Z".
        while(find>=0)
        {
            find = loadText.IndexOf(",",find);
            if(find<0)
                break;
            find += 1;
            endfind  = loadText.IndexOf(",",find);
            if(endfind<0)
                endfind = loadText.Length-find;
            else 
                endfind-= find;
            string substring = loadText.Substring(find,endfind);


            //大見出し変更学
            string[] info = substring.Split('\n');
            // The first line of each section becomes a heading: bold, 2 sizes larger than the
            // body. displaySubString receives it without the colour tag.
            info[0] ="<b><size="+(myCustomStyle.fontSize+2)+">"+info[0]+"</size></b>";
            int i;
            for(i=0;i<info.Length;i++){
                displaySubString += info[i]+"\n";
            }
            string c_string = "#";
            // Each 0–1 channel becomes two hex digits. For example, r=1, g=0.5, b=0, a=1 gives
            // "#ff7f00ff".
            c_string += ((int)(BigColor.r*255)).ToString("x2");
            c_string += ((int)(BigColor.g*255)).ToString("x2");
            c_string += ((int)(BigColor.b*255)).ToString("x2");
            c_string += ((int)(BigColor.a*255)).ToString("x2");
            info[0] = "<color="+c_string+">"+info[0]+"</color>";

            for(i=0;i<info.Length;i++)
            {
                displayString += info[i]+"\n";
            }
        }
    }
}
