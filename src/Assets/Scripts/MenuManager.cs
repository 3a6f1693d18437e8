/*
 * Title menu with three stacked buttons drawn under a title image, pressed by touch or by the q, s
 * and d keys. Button 0 loads the initial save and starts a new game, button 1 loads the main save
 * and resumes, and button 2 switches to the tutorial. The two load paths go on only when
 * SaveManager reports success. Each then creates a StartSpinnerManager instance, moves the
 * GameManager to MENU with a white transition, and marks the spinner as coming from TITLE.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuManager : BaseButton
{

    public List<Texture2D> ButtonNames = new List<Texture2D>();

    //ボタンで推す領域
    private List<Rect> listRect = new List<Rect>();
    //それぞれのプッシュ状態
    private List<bool> pushFlags = new List<bool>();
    //タイトル文描画
    private Rect titleDrawRect;

    public float BLANK_PER, MENU_BLANK;
    /***prefab***/
    public GameObject prologue;
    public GameObject StartSpinnerManager;



    /**画面上**/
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
        InGUI();
    }

    public override void initialize()
    {
        //BaseからのInitialize処理
        base.initialize();

        //ワクを３つ分用意する。
        for (int i = 0; i < 3; i++)
        {
            // listRect and pushFlags are parallel lists with one entry per button, and ButtonNames
            // must hold at least that many textures.
            listRect.Add(new Rect(0,0,0,0));
            pushFlags.Add(false);
        }

        //表示するためのRect計算
        TitleRect();
        // ButtonsRect reads titleDrawRect.yMax, so TitleRect must run first.
        ButtonsRect();

        //最終データ検索
        gameManager.GetComponent<SaveManager>().LoadMainReStart();
    }

    public override void InGUI()
    {
        if (isInStateList(ViewOnState, buttonState))
        {
            DrawTex(true);
        }
    }

    public override void TouchAction()
    {
        //キーボード操作
        /***【q:start, s:gemelastart, d:作りながら】***/
        if (Input.GetKeyUp("q"))
        {
            ButtonAction(0);
        }
        if (Input.GetKeyUp("s"))
        {
            ButtonAction(1);
        }
        if (Input.GetKeyUp("d"))
        {
            ButtonAction(2);
        }


        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch mytouch = Input.GetTouch(i);
            Vector2 touchpos = mytouch.position;
            touchpos.y = Screen.height - touchpos.y;
            for (int j = 0; j < listRect.Count; j++)
            {
                if (isInRectangle(touchpos, listRect[j]))
                {
                    //タッチ初め
                    if (mytouch.phase == TouchPhase.Began)
                    {
                        // A press starts only on Began inside a rect. The finger ID is remembered
                        // so that a release by another finger does not fire the button.
                        pushFlags[j] = true;
                        fingerID = mytouch.fingerId;
                    }
                    //タッチ終わり
                    if (mytouch.phase == TouchPhase.Ended && pushFlags[j] && fingerID == mytouch.fingerId)
                    {
                        // The button fires on a release inside the same rect by the finger that
                        // pressed it, and then the click sound restarts from the beginning.
                        pushFlags[j] = false;
                        ButtonAction(j);
                        if (audio != null)
                        {
                            if (audio.isPlaying)
                            {
                                audio.Stop();
                            }
                            audio.Play();
                        }
                    }
                }
                else
                {
                    //外だったらキャンセル
                    if (fingerID == mytouch.fingerId)
                    {
                        // Sliding the pressing finger out of a rect cancels that button's press,
                        // so lifting it later fires nothing.
                        pushFlags[j] = false;
                    }
                }
            }
        }
    }

    public override void DrawTex(bool onoff)
    {
        GUI.depth = ButtonDepth;
        //ボタン分
        GUI.DrawTexture(titleDrawRect, bottom);
        for (int i = 0;i < listRect.Count;i++) {
            GUI.DrawTexture(listRect[i], ButtonNames[i]);
            if (pushFlags[i])
            {
                GUI.DrawTexture(listRect[i], top);
            }
        }
    }



    /**************ButtonAction処理*************/
    //ボタン処理
    private void ButtonAction(int k)
    {
        switch (k){
            case (0)://GameStart関係（クリア、途中）
                //ロードする
                if (gameManager.GetComponent<SaveManager>().LoadMainIni())
                {

                    GameObject obj = (Instantiate(StartSpinnerManager)) as GameObject;
                    gameManager.GetComponent<GameManager>().GameStateMachine(GAMESTATE.MENU, CHANGE_STATE.WHITE);
                    prologue.GetComponent<TextAwaker>().Awaker();
                    // Here DataManager loads after the spinner is instantiated, whereas button 1
                    // loads it before instantiating.
                    gameManager.GetComponent<DataManager>().LoadToStart();
                    obj.GetComponent<SpinnerManager>().BeforeState = GAMESTATE.TITLE;
                    obj.GetComponent<SpinnerManager>().OnThis = true;
                }

                break;
            case (1):
                if (gameManager.GetComponent<SaveManager>().LoadMainReStart())
                {
                    gameManager.GetComponent<DataManager>().LoadToRestart();

                    GameObject obj = (Instantiate(StartSpinnerManager)) as GameObject;
                    gameManager.GetComponent<GameManager>().GameStateMachine(GAMESTATE.MENU, CHANGE_STATE.WHITE);

                    obj.GetComponent<SpinnerManager>().BeforeState = GAMESTATE.TITLE;
                    obj.GetComponent<SpinnerManager>().OnThis = true;
                }
                break;
            case (2):
                // The tutorial needs no load, and no transition mode is passed.
                gameManager.GetComponent<GameManager>().GameStateMachine(GAMESTATE.TUTORIAL);
                break;

         }
    }

    /**【ボタンの画像の座標を計算】**/
    private void TitleRect()
    {
        // Worked on 1080x1920 with BLANK_PER 10: the margin is 108, so the title rect is 864 wide
        // and 432 high, at x 108 and y 216, ending at y 648.
        titleDrawRect.width = Screen.width - Screen.width / BLANK_PER * 2;
        titleDrawRect.height = titleDrawRect.width / 2;
        titleDrawRect.x = Screen.width / BLANK_PER;
        titleDrawRect.y = Screen.width / BLANK_PER * 2;
    }
    private void ButtonsRect()
    {
        bottomDrawRect.width = Screen.width - Screen.width / MENU_BLANK * 2;
        // The width is capped at 70% of the space left below the title and margin. With MENU_BLANK
        // 10, the width of 864 exceeds (1920 - 648 - 108) × 0.7 = 814.8, so the square becomes
        // 814.8 wide, at x 132.6 and y 756.
        if (bottomDrawRect.width > (Screen.height-titleDrawRect.yMax - Screen.width/BLANK_PER)*0.7f)
        {
            bottomDrawRect.width = (Screen.height - titleDrawRect.yMax - Screen.width/BLANK_PER)*0.7f;
        }
        bottomDrawRect.height = bottomDrawRect.width;
        bottomDrawRect.x = Screen.width / 2 - bottomDrawRect.width / 2;
        bottomDrawRect.y = titleDrawRect.yMax + Screen.width / BLANK_PER;
        Debug.Log(bottomDrawRect);
        // Each button is a third of the square's height, shifted down by one third. Rows start at
        // 756 + 271.6 × (i + 1), that is 1027.6, 1299.2 and 1570.8, so the top third stays empty
        // and the last row ends at 1842.4, below the square.
        for (int i = 0;i < listRect.Count;i++) {
            //座標の計算
            listRect[i] = new Rect(bottomDrawRect.x,bottomDrawRect.y + ((i + 1) * bottomDrawRect.height / 3),bottomDrawRect.width,bottomDrawRect.height / 3);
        }
    }
}
