/*
 * Draws one enemy entry in the guide list, laid out inside the rect given to ResizeBottomRect. The
 * picture is a square on the left, and the name sits above a detail button on the right.
 * DataManager.Encounted[(int)Etype] decides what shows. When it is true, the picture, name and
 * button are drawn, and releasing on the button calls GuideDetailManager.ShowDetail with
 * EnemyPrefab. When it is false, covers hide the picture and the button, and releases do nothing.
 * Moving off the button, or dragging farther than half the entry height, cancels the press, so
 * scrolling the list doesn't open details.
 */
using UnityEngine;

public class GuideChild : SpinnerChild {

    public GameObject EnemyPrefab;
    public Color NameColor;

    public Texture2D OffUseTex;
    public Texture2D EnemyTexFrame;
    public Texture2D UseDrawTexture;
    public Texture2D UseDrawPushedTexture;

    public Texture2D TexCover;
    public Texture2D NameCover;
    public Texture2D UseCover;

    private string enemyname;
    public MyCharaTag SpinnerTag;
    private GUIStyle detailButtonStyle = new GUIStyle();


    private string useExpStirng;
    GUIStyle enemyNameCustomStyle= new GUIStyle();
    private Rect nameDrawRect;
    private Rect useDrawRect;
    private Rect EnemyTextureRect;

    /// <summary>
    /// Overwritten in ResizeBottomRect with a tenth of the entry height.
    /// </summary>
    public float EnemyTexBlank; //画像とbottomのすきま
    private bool pushUseFlag;

    public ENEMY_TYPE Etype;

    // Use this for initialization
    void Start ()
    {
        initialize ();
    }
    
    // Update is called once per frame
    void Update ()
    {
        InUpdate ();
    }
    
    void FixedUpdate()
    {
    }

    void OnGUI()
    {
        if (onFlag)
            InGUI ();
    }

    public override void TouchAction()
    {
        for(int i = 0; i < Input.touchCount; i++)
        {
            // get touch
            Touch t = Input.GetTouch(i);
            
            Vector2 tpos = t.position;
            
            //yを逆に
            tpos.y = Screen.height-tpos.y;
            if(isInRectangle(tpos,useDrawRect)){

                if(t.phase==TouchPhase.Began)
                {
                    pushUseFlag = true;
                    fingerID = t.fingerId;
                    // The press start is recorded so drag distance can be measured while the
                    // finger moves.
                    InitPos = tpos;
                }
                
                if(t.phase==TouchPhase.Ended)
                {
                    // Encounted must have an entry at index (int)Etype.
                    if(pushUseFlag && fingerID == t.fingerId && gameManager.GetComponent<DataManager>().Encounted[(int)Etype])
                    {
                        gameManager.GetComponent<GuideDetailManager>().ShowDetail(EnemyPrefab);
                        pushUseFlag  = false;
                    }
                }
                
            }else{//範囲外
                //押してたらキャンセル
                if(fingerID == t.fingerId)
                {
                    pushUseFlag = false;
                    pushFlag = false;
                }
            }

            //スクロールなら上もキャンセル
            if(t.phase == TouchPhase.Moved)
            {
                // Example: an entry 120 px tall cancels once the finger drags more than 60 px from
                // where it began.
                if((InitPos-tpos).magnitude > bottomDrawRect.height/2.0f)
                {
                    pushFlag = false;
                    pushUseFlag = false;
                }
            }
        }
    }

    public override void DrawTex(bool onoff)
    {
        GUI.depth = ButtonDepth;

        // Disabled entries are drawn grey and half transparent at ButtonDepth. Enabled ones are
        // drawn at full colour one depth lower, which draws in front. GUI.color stays set for
        // later GUI calls in this pass.
        if (funcOffFlag) {
            GUI.depth = ButtonDepth;
            GUI.color = new Color (0.8f, 0.8f, 0.8f, 0.5f);
        } else {
            GUI.depth = ButtonDepth-1;	
            GUI.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
        }

        GUI.DrawTexture(bottomDrawRect,bottom);
        if (gameManager.GetComponent<DataManager> ().Encounted [(int)Etype]) {
            
            GUI.DrawTexture (EnemyTextureRect, EnemyTexFrame);
            GUI.DrawTexture (EnemyTextureRect, EnemyPrefab.GetComponent<EnemyData> ().EnemyTextureDataA);

            if (pushUseFlag)
                GUI.DrawTexture (useDrawRect, UseDrawPushedTexture);
            else
                GUI.DrawTexture (useDrawRect, UseDrawTexture);

            GUI.Label (useDrawRect, "詳細", detailButtonStyle);
            GUI.Label (nameDrawRect, enemyname, enemyNameCustomStyle);
        } else {

            // Unmet enemies still show their name, but the picture is covered and UseCover is
            // drawn over the button.
            GUI.DrawTexture (EnemyTextureRect, TexCover);
            GUI.Label (nameDrawRect, enemyname, enemyNameCustomStyle);
            GUI.DrawTexture (useDrawRect, UseDrawTexture);
            GUI.Label (useDrawRect, "詳細", detailButtonStyle);
            GUI.DrawTexture (useDrawRect,UseCover);
        }
    }

    public override void initialize()
    {
        gameManager = GameObject.Find ("GameManager");
        buttonState = gameManager.GetComponent<GameManager> ().GameState;
        bottomDrawRect = new Rect(0.0f,0.0f,0.0f,0.0f);
        nameDrawRect = new Rect(0.0f,0.0f,0.0f,0.0f);
        useDrawRect = new Rect(0.0f,0.0f,0.0f,0.0f);

        enemyNameCustomStyle.font = gameManager.GetComponent<TextManager>().MainFont;
        enemyNameCustomStyle.normal.textColor = NameColor;
        enemyNameCustomStyle.alignment = TextAnchor.MiddleCenter;
        // The name is read from CharacterBase only once, so repeated initialize calls keep it.
        if(enemyname == null)enemyname = EnemyPrefab.GetComponent<CharacterBase>().Name;

        detailButtonStyle.font = gameManager.GetComponent<TextManager>().MainFont;
        detailButtonStyle.normal.textColor = TextColor;
        detailButtonStyle.alignment = TextAnchor.MiddleCenter;
    }

    public override void ResizeBottomRect(Rect baserectan,RECTPOS center , Vector2 pos , bool disx, bool flat,int listcount)
    {
        // Forces a flat layout with disx off, whatever the caller passes.
        flat = true;
        disx = false;
        // Rects and styles are reset before the base class sizes bottomDrawRect.
        initialize ();
		base.ResizeBottomRect(baserectan,center,pos,disx,flat,listcount);
        
        EnemyTexBlank = bottomDrawRect.height/10.0f;

        // Example entry of 400x120: blank 12, and the picture is a 96 px square at (x+12, y+12).
        EnemyTextureRect = new Rect(bottomDrawRect.x+EnemyTexBlank,bottomDrawRect.y+EnemyTexBlank,
                                    bottomDrawRect.height-EnemyTexBlank*2.0f,bottomDrawRect.height-EnemyTexBlank*2.0f);

        // Same example: the name starts at x+120, with width 400-96-36=268 and height
        // (120-36)/2=42.
        nameDrawRect = new Rect(bottomDrawRect.x+EnemyTextureRect.width+EnemyTexBlank*2.0f,bottomDrawRect.y+EnemyTexBlank,
                                bottomDrawRect.width-EnemyTextureRect.width-EnemyTexBlank*3.0f,(bottomDrawRect.height-EnemyTexBlank*3.0f)/2
           );
        // The button sits below the name at y+66 and ends at y+108, leaving a 12 px blank at the
        // bottom.
        useDrawRect = new Rect(nameDrawRect.x,nameDrawRect.y+nameDrawRect.height+EnemyTexBlank,nameDrawRect.width,nameDrawRect.height);

        // Same example: name font 268/10 = 26, and button font 42*0.7 truncated to 29.
        enemyNameCustomStyle.fontSize = (int)(nameDrawRect.width/10.0f);
        detailButtonStyle.fontSize = (int)(useDrawRect.height*0.7f);
    }
}
