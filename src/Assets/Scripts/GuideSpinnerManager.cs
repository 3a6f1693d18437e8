/*
 * Spinner screen for the guide, with a title band at the top, an explanation band at the bottom
 * showing text from a TextAsset, and the spinner area between them. The Child list can be swapped
 * for a while. CopyAndStart stores the current children in temporaryChildren and installs a given
 * list, and AfterInstance then tags each instantiated GuideChild with the given tag.
 * RestartOriginal puts the stored list back, and while swapped, ButtonAction restores instead of
 * running the base action. Start, a tap on the title band or an unswapped ButtonAction resets the
 * text to DefaultTxt.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideSpinnerManager : SpinnerManager
{
    public Color ExplaneColor;
    public Vector2 expOfsetPer;

    //初期値 TextAsset
    public TextAsset DefaultTxt;
    //決定値 TextAsset
    public TextAsset ConfirmTxt;
    //変化値 string
    private TextAsset explaneTxt;
    public string explaneString;
    //画面描画用
    [HideInInspector]
    public GUIStyle myExplaneStyle = new GUIStyle();
    //説明文描画
    private Rect explaneDrawRect;
    //タイトル文描画
    private Rect titleDrawRect;

    /// <summary>
    /// This is true between CopyAndStart and RestartOriginal. It decides whether ButtonAction
    /// restores the list and whether AfterInstance tags new children.
    /// </summary>
    private bool nowCharaStatus;
    private int beforeBacNum;
    //２重参照に対策
    private List<GameObject> temporaryChildren = new List<GameObject>();
    private MyCharaTag nowTag;

    /***Scene上*********/
    void Start()
    {
        ResetButtonAction();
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

    /*初期化*/
    public override void initialize()
    {
        gameManager = GameObject.Find("GameManager");
        buttonState = gameManager.GetComponent<GameManager>().GameState;

        // Both bands are sized from the screen width. On 1080x1920 the title band is 0,0,1080,360,
        // and the explanation band starts at y 1560 with height 360.
        titleDrawRect = new Rect(0, 0, Screen.width, Screen.width / 3f);
        explaneDrawRect = new Rect(0, Screen.height - Screen.width / 3f, Screen.width, Screen.width / 3f);

        bottomDrawRect = new Rect(titleDrawRect.x + titleDrawRect.width / BLANK_PER,
                                titleDrawRect.yMax - titleDrawRect.width / BACKSCALE,
                                titleDrawRect.width / BACKSCALE,
                                titleDrawRect.width / BACKSCALE);


        // This area starts below the title band and takes the rest of the height. On 1080x1920
        // that is y 360 with height 1560, which reaches the bottom edge beneath the explanation
        // band.
        BaseDrawRect = new Rect(0, titleDrawRect.yMax,
                            Screen.width, Screen.height - titleDrawRect.height);

        myCustomStyle.font = Resources.Load("myfont") as Font;
        myCustomStyle.normal.textColor = TextColor;
        myCustomStyle.fontStyle = FontStyle.Bold;
        // The offset is the band's width and height divided by expOfsetPer, so both components
        // must be nonzero.
        myCustomStyle.contentOffset = new Vector2(titleDrawRect.width / expOfsetPer.x, titleDrawRect.height / expOfsetPer.y);

        // Font sizes scale with band height: a 360 px band gives 90 for the title and 72 for the
        // explanation.
        myCustomStyle.fontSize = (int)(titleDrawRect.height * 0.25f);
        myCustomStyle.alignment = TextAnchor.MiddleCenter;

        myExplaneStyle.font = Resources.Load("myfont") as Font;
        myExplaneStyle.normal.textColor = ExplaneColor;
        myExplaneStyle.fontStyle = FontStyle.Bold;
        myExplaneStyle.fontSize = (int)(explaneDrawRect.height * 0.2f);
        myExplaneStyle.alignment = TextAnchor.MiddleCenter;
        nowCharaStatus = false;
    }

    public override void DrawTex(bool onoff)
    {
        if (!OnThis) { return; }
        //画面の描画
        if (ViewList.Count > 0 && gameObject.GetComponent<DrawFrame>() != null)
        {
            gameObject.GetComponent<DrawFrame>().StartDrawFrame(BaseDrawRect, ViewList[0].GetComponent<SpinnerChild>().ButtonDepth);
        }
        //説明文タイトル
        GUI.DrawTexture(titleDrawRect, BackGraund);

        //ボタンの描画
        GUI.DrawTexture(bottomDrawRect, bottom);
        if (pushFlag)
        {
            GUI.DrawTexture(bottomDrawRect, top);
        }

        GUI.Label(explaneDrawRect, explaneString, myExplaneStyle);
    }

    public override void TouchAction()
    {
        base.TouchAction();
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch mytouch = Input.GetTouch(i);
            Vector2 touchpos = mytouch.position;
            // Touch positions have their origin at the bottom left, while GUI rects use the top
            // left, so y is flipped before the hit test.
            touchpos.y = Screen.height - touchpos.y;

            //説明文枠の制御
            if (isInRectangle(touchpos, titleDrawRect))
            {
                if (mytouch.phase == TouchPhase.Ended)
                {
                    ResetButtonAction();
                }
            }
        }

    }

    public override void ButtonAction()
    {
        //スピナー内部からスピナーへの遷移の場合
        if (nowCharaStatus)
        {
            // While swapped, this restores the original children and returns, skipping both the
            // base action and the text reset.
            RestartOriginal();
            return;
        }
        base.ButtonAction();
        ResetButtonAction();

    }
    //中身の削除
    protected override void ButtonDestroy()
    {
        for (int i = 0; i < ViewList.Count; i++)
        {
            Destroy(ViewList[i]);
        }
        ViewList.Clear();
        posList.Clear();
        childGenerated = false;
    }



    /***中身変換***/
    //説明文変化に対する、
    public void ConfirmButtonAction(int exp, StatusType mtype, MyCharaTag mtag)
    {
        string copyString = ConfirmTxt.text;
        copyString = exp + copyString;
    }
    //初期文への復帰
    public void ResetButtonAction()
    {
        explaneTxt = DefaultTxt;
        explaneString = explaneTxt.text;
    }

    public void CopyAndStart(List<GameObject> list, MyCharaTag spinnertag)
    {
        // temporaryChildren holds references to the current children, not copies. A second call
        // before RestartOriginal would store the already swapped list.
        temporaryChildren.Clear();
        for (int i = 0; i < Child.Count; i++)
        {
            temporaryChildren.Add(Child[i]);
        }

        Child.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            Child.Add(list[i]);
        }
        nowCharaStatus = true;
        nowTag = spinnertag;
        // nowCharaStatus and nowTag are set before ButtonInitialize, so they are already in place
        // when it runs.
        ButtonInitialize();
    }

    public void RestartOriginal()
    {
        Child.Clear();

        for (int i = 0; i < temporaryChildren.Count; i++)
        {
            Child.Add(temporaryChildren[i]);
        }
        nowCharaStatus = false;
        ButtonInitialize();
    }
    public void SetExplaneTxt(TextAsset txt) {
        explaneTxt = txt;
        explaneString = explaneTxt.text;
    }

    public override void AfterInstance(GameObject obj)
    {
        base.AfterInstance(obj);
        if (nowCharaStatus)
        {
            // Every child instantiated while swapped needs a GuideChild component.
            obj.GetComponent<GuideChild>().SpinnerTag = nowTag;
        }
    }
}
