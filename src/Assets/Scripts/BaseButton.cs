/*
 * Base for on-screen buttons. Each frame it reads GameManager's game and event state and runs
 * TouchAction only when the game state is in ViewOnState and the event state is not in
 * FuncOffState. OnGUI draws through DrawTex whenever the game state is in ViewOnState, passing
 * whether the button is currently usable. Subclasses supply DrawTex and TouchAction, and may
 * replace isPush, which by default hit-tests bottomDrawRect.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseButton : MonoBehaviour {

    public Texture2D top;
    public Texture2D bottom;
    public int ButtonDepth;

    public List<EVENTSTATE> FuncOffState = new List<EVENTSTATE>();
    public List<GAMESTATE> ViewOnState = new List<GAMESTATE>();
    public List<GAMESTATE> DeathState = new List<GAMESTATE>();
    protected GAMESTATE buttonState;
    protected EVENTSTATE eventState;

    protected Rect bottomDrawRect;

    protected Vector2 InitPos;

    public GameObject gameManager;
    protected int fingerID;
    protected bool pushFlag;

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
    
    /// <summary>
    /// If the manager is not yet found, the frame only looks it up and returns, so states are read
    /// only once it exists.
    /// </summary>
    public virtual void InUpdate()
    {
        if (gameManager == null)
        {
            gameManager = GameObject.Find("GameManager");
            return;
        }
        buttonState = gameManager.GetComponent<GameManager>().GameState;
        eventState = gameManager.GetComponent<GameManager>().EventState;
        if (!isInEventStateList(FuncOffState, eventState)
             && isInStateList(ViewOnState, buttonState) )
        {
            TouchAction();
        }
    }

    public virtual void InGUI()
    {
        // GUI.depth orders overlapping GUI; lower values draw on top.
        GUI.depth = ButtonDepth;
        if (isInStateList(ViewOnState, buttonState))
        {
            // A button whose event state is in FuncOffState is still drawn, with onoff false.
            DrawTex(!isInEventStateList(FuncOffState, eventState));
        }
    }

    /// <summary>
    /// Expects an object named GameManager to exist at Start; buttonState is seeded here, while
    /// eventState waits for the first InUpdate.
    /// </summary>
    public virtual void initialize()
    {
        gameManager = GameObject.Find("GameManager");
        buttonState = gameManager.GetComponent<GameManager>().GameState;
    }

    public virtual void DrawTex(bool onoff)
    {
    }

    public virtual void TouchAction()
    {
    }
   
    public virtual bool isPush(Vector2 pos)
    {
        if (isInRectangle(pos, bottomDrawRect))
        {      
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Strictly inside: a point exactly radi away returns false.
    /// </summary>
    public bool isInCircle(Vector2 pos, Vector2 cent, float radi)
    {
        Vector2 sabun = pos - cent;
        float leng = sabun.magnitude;
        if (radi > leng)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// All edges count as inside. Example: x 10 and width 20 accept any pos.x from 10 to 30.
    /// </summary>
    public bool isInRectangle(Vector2 pos, Rect rectan)
    {
        if(rectan.x <= pos.x && pos.x <= rectan.x + rectan.width &&
            rectan.y <= pos.y && pos.y <= rectan.y + rectan.height)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Linear scan; an empty list returns false, so an empty ViewOnState means the button is never
    /// drawn or touched.
    /// </summary>
    public bool isInStateList(List<GAMESTATE> gslist, GAMESTATE gstate)
    {
        for (int i = 0; i < gslist.Count; i++)
        {
            if (gslist[i] == gstate)
            {
                return true;
            }
        }
        return false;
    }

    public bool isInEventStateList(List<EVENTSTATE> eslist, EVENTSTATE estate)
    {
        for (int i = 0; i < eslist.Count; i++)
        {
            if (eslist[i] == estate)
            {
                return true;
            }
        }
        return false;
    }

}
