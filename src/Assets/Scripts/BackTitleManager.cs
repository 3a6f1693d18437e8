/*
 * Draws a full-screen backdrop and a game-over image while GameManager reports GAMEOVER, and sends
 * the game back to TITLE when a touch is released or A is pressed. The game-over image shakes for
 * InterbalTime seconds, then rests until a random restart of that shake window. In MENU with no
 * event running, Escape joins the Message lines and hands them to BackTitleConfirm.PopUp. Update,
 * OnGUI and every action query the GameManager object that Initialize looks up, so Initialize must
 * run first.
 */
using UnityEngine;

public class BackTitleManager : MonoBehaviour
{
    public Texture2D GameOverTex;
    public Texture2D BackGraundTex;
    /// <summary>
    /// Divisor for the side margins: with BLANK_PER 10 on a 1000 px wide screen, each margin is 100
    /// px and the image is 800 by 400.
    /// </summary>
    public float BLANK_PER;
    public float InterbalTime;
    public string [] Message;
    
    private Rect backDrawRect;
    private Rect gameOverDrawRect;
    private Rect actualDrawRect;

    private GameObject gameManager;

    /// <summary>
    /// Time.time at which the current shake window began.
    /// </summary>
    private float NowTime;

    // Use this for initialization
    void Start ()
    {
        Initialize();
    }

    void Update()
    {
        BackKey();
        if (gameManager.GetComponent<GameManager>().GameState == GAMESTATE.GAMEOVER &&
            gameManager.GetComponent<GameManager>().EventState != EVENTSTATE.SCENE_MOVE)
        {
            ChengeRect();
            TouchAction();
        }
    }
    void OnGUI()
    {
        if (gameManager.GetComponent<GameManager>().GameState == GAMESTATE.GAMEOVER)
        {
            DrawTex();
        }
    }

    void DrawTex()
    {
        GUI.DrawTexture(backDrawRect, BackGraundTex);
        GUI.DrawTexture(actualDrawRect, GameOverTex);
    }

    public void Initialize()
    {
        NowTime = Time.time;
  
        backDrawRect = new Rect(0, 
                                0,
                                Screen.width,
                                Screen.height);

        // 2 / BLANK_PER is float division because BLANK_PER is a float. Example: 1000 * (1 - 0.2)
        // = 800.
        gameOverDrawRect.width = Screen.width * (1 - 2 / BLANK_PER);
        gameOverDrawRect.height = gameOverDrawRect.width / 2;
        gameOverDrawRect.x = Screen.width / BLANK_PER;
        // Centres the image vertically. Example: screen height 600 and image height 400 give y =
        // 300 - 200 = 100.
        gameOverDrawRect.y = Screen.height / 2 - gameOverDrawRect.height / 2;

        // gameOverDrawRect stays the rest position, and actualDrawRect is the copy that ChengeRect
        // offsets.
        actualDrawRect = new Rect(gameOverDrawRect.x, gameOverDrawRect.y,
			                      gameOverDrawRect.width, gameOverDrawRect.height);


        gameManager = GameObject.Find("GameManager");
    }

    void TouchAction()
    {
        if (Input.GetKeyUp(KeyCode.A)) // for debug
        {
            BackToTitle();
        }

        // Every touch that ends this frame calls BackToTitle, so two touches ending together call
        // it twice.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                BackToTitle();
            }
        }
    }

    public void BackToTitle()
    {
        // Only MENU needs extra work, switching off the current spinner before the state change;
        // all other states go straight to TITLE.
        switch (gameManager.GetComponent<GameManager>().GameState)
        {
            case GAMESTATE.GAMEOVER:
                break;

            case GAMESTATE.MENU:
                gameManager.GetComponent<GameManager>().NowSpinnerManager.
                            GetComponent<SpinnerManager>().OnThis = false;
                break;
            default: break;
        }
        gameManager.GetComponent<GameManager>().GameStateMachine(GAMESTATE.TITLE);
    }
    
    void BackKey()
	{
		if(Input.GetKeyUp (KeyCode.Escape) && 
           gameManager.GetComponent<GameManager>().GameState == GAMESTATE.MENU && 
           gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.NOEVENT) // android Back Key
		{
			InBackKey();
		}
	}

    public void InBackKey()
    {
        string message = string.Empty;
        // Each entry is prefixed with a newline, so the text starts with "\n", and an empty array
        // yields an empty string.
        for(int i = 0; i < Message.Length; i++)
        {
            message += "\n" + Message[i];
        }
        this.gameObject.GetComponent<BackTitleConfirm>().PopUp(message);
    }

    void ChengeRect()
    {
        // Inside the window, both axes are offset by up to 5 px each frame. After it,
        // Random.Range(0, 10) gives 0 to 9, so each frame has a 1 in 10 chance of restarting the
        // shake; otherwise the image snaps back to rest.
        if (Time.time < NowTime + InterbalTime)
        {
            actualDrawRect.y = gameOverDrawRect.y + Random.Range(-5f, 5f);
            actualDrawRect.x = gameOverDrawRect.x + Random.Range(-5f, 5f);
        }
        else
        {
            int rnd = Random.Range(0, 10);
            if (rnd == 0)
            {
                NowTime = Time.time;
            }
            actualDrawRect.y = gameOverDrawRect.y;
            actualDrawRect.x = gameOverDrawRect.x;
        }
    }
}
