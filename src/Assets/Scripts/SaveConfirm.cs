/*
 * A confirmation dialog that saves the game when Yes is chosen. It reuses the base layout, touch
 * handling and drawing, and only adds a transparent colour on initialisation. YesButtonActions
 * reads the current game state, calls SaveManager.MainDataSave, and asks TextManager to show one
 * of two messages depending on the bool result. It then closes the dialog the same way No does.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveConfirm : ConfirmPopUp
{
    public Texture2D FakeTex;
    public TextAsset afterPopUpMessage;
    public TextAsset afterPopUpMessageBad;

    /// <summary>
    /// All components are zero, so this colour is fully transparent.
    /// </summary>
    Color FakeColor;

    /// <summary>
    /// Stays empty; it is passed to TextEnable only to fill the list parameter.
    /// </summary>
    List<Texture2D> fake = new List<Texture2D>();

    

    // Use this for initialization
    void Start()
    {
        initialize();
    }

    /// <summary>
    /// The base Update and OnGUI are private, so this class repeats them to keep the same
    /// CONFIRM-gated behaviour.
    /// </summary>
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
    protected override void initialize()
    {
        base.initialize();
        FakeColor = new Color(0, 0, 0, 0);
    }

    protected override void YesButtonActions()
    {
        // The game state is read before saving and passed to TextEnable as its first argument.
        GAMESTATE returnGameState = gameManager.GetComponent<GameManager>().GameState;
        if (gameManager.GetComponent<SaveManager>().MainDataSave())
        {
            gameManager.GetComponent<TextManager>().TextEnable(returnGameState, afterPopUpMessage, TEXTMODE.MID,
                                                            fake, 
                                                            FakeTex, confirmTex, FakeColor, TextColor, 
                                                            false, TextAnchor.MiddleCenter);
        }
        else
        {
            gameManager.GetComponent<TextManager>().TextEnable(returnGameState, afterPopUpMessageBad, TEXTMODE.MID,
                                                            fake,
                                                            FakeTex, confirmTex, FakeColor, TextColor,
                                                            false, TextAnchor.MiddleCenter);
        }
        // Closes the dialog by resetting the event state to NOEVENT and clearing onFlag.
        NoButtonAction();
    }

}
