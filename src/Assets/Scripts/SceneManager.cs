/*
 * Full-screen black or white fade drawn over the GUI, driven by SCState and a per-frame alpha
 * step. StartSceneEffect marks the GameManager as SCENE_MOVE and sets the starting alpha. Update
 * then moves alpha by FrameSpeed each frame. At the end it clears the event state, calls DelayGSM
 * to apply the GameManager's delayed state change, or does both. The scene opens with a fade in
 * from black.
 */
using UnityEngine;


public class SceneManager : MonoBehaviour
{
    public float FrameSpeed;
    public Texture2D blackPixel, whitePixel;
    public int Depth;

    private GameObject gameManager;
    private float alpha;
    public CHANGE_STATE SCState;
    private Rect screenRect;


    /****Scene上****/
    // Use this for initialization
    void Start()
    {
        //初期化
        alpha = 1;
        screenRect = new Rect(0, 0, Screen.width, Screen.height);
        SCState = CHANGE_STATE.BLACK_IN;

        gameManager = GameObject.Find("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        //状態に対応した変化を行う。
        switch (SCState)
        {
            case CHANGE_STATE.BLACK_OUT:
            case CHANGE_STATE.WHITE_OUT:
                if (alpha < 1)
                {
                    // With FrameSpeed 0.05, a fade takes about 20 frames, because the end is
                    // handled on the first frame that finds alpha at or past 1.
                    alpha += FrameSpeed;
                }
                else
                {
                    gameManager.GetComponent<GameManager>().EventState = EVENTSTATE.NOEVENT;
                    gameManager.GetComponent<GameManager>().DelayGSM();
                    // NONE draws nothing, so the overlay disappears even though alpha stays at 1.
                    SCState = CHANGE_STATE.NONE;
                    alpha = 1;
                }
                break;

            case CHANGE_STATE.BLACK_IN:
            case CHANGE_STATE.WHITE_IN:
                if (alpha > 0)
                {
                    alpha -= FrameSpeed;
                }
                else
                {
                    gameManager.GetComponent<GameManager>().EventState = EVENTSTATE.NOEVENT;
                    SCState = CHANGE_STATE.NONE;
                    alpha = 0;
                }
                break;

            case CHANGE_STATE.BLACK:
                if (alpha < 1)
                {
                    alpha += FrameSpeed;
                }
                else
                {
                    // For a combined transition, the delayed state change is applied while the
                    // screen is fully covered, and then the matching fade in runs.
                    gameManager.GetComponent<GameManager>().DelayGSM();
                    SCState = CHANGE_STATE.BLACK_IN;
                    alpha = 1;
                }
                break;

            case CHANGE_STATE.WHITE:
                if (alpha < 1)
                {
                    alpha += FrameSpeed;
                }
                else
                {
                    gameManager.GetComponent<GameManager>().DelayGSM();
                    SCState = CHANGE_STATE.WHITE_IN;
                    alpha = 1;
                }
                break;

        }

    }

    void OnGUI()
    {
        GUI.depth = Depth;
        // GUI.color tints the textures drawn below, so alpha alone sets the overlay's opacity.
        GUI.color = new Color(1f, 1f, 1f, alpha);
        switch (SCState)
        {
            case CHANGE_STATE.BLACK_OUT:
            case CHANGE_STATE.BLACK_IN:
            case CHANGE_STATE.BLACK:
                GUI.DrawTexture(screenRect, blackPixel);
                break;
            case CHANGE_STATE.WHITE_OUT:
            case CHANGE_STATE.WHITE_IN:
            case CHANGE_STATE.WHITE:
                GUI.DrawTexture(screenRect, whitePixel);
                break;
        }
    }

    //mode:発動シーンエフェクトの種類
    public void StartSceneEffect(CHANGE_STATE mode)
    {
        // Only the OUT and IN branches of Update clear SCENE_MOVE, so BLACK and WHITE keep it
        // through both halves of the transition.
        gameManager.GetComponent<GameManager>().EventState = EVENTSTATE.SCENE_MOVE;
        SCState = mode;
        switch (SCState)
        {
            case CHANGE_STATE.BLACK_OUT:
            case CHANGE_STATE.WHITE_OUT:
            case CHANGE_STATE.BLACK:
            case CHANGE_STATE.WHITE:
                alpha = 0;
                break;
            case CHANGE_STATE.BLACK_IN:
            case CHANGE_STATE.WHITE_IN:
                alpha = 1;
                break;
        }
    }
}
