/*
 * Each frame, sets the main camera's culling mask from the current state in GameManager, so each
 * group of states renders only its own layers.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private GameObject gameManager;

    public LayerMask TitleMask;
    public LayerMask BattleMask;
    public LayerMask GuideMask;
    public LayerMask GameOverMask;
    public LayerMask DefaultMask;
    public LayerMask BResultMask;

    // Use this for initialization
    private void Start()
    {
        gameManager = GameObject.Find("GameManager");
    }

    // Update is called once per frame
    private void Update()
    {
        // States that share a screen share a mask: title, tutorial and end roll; both battle
        // states; guide and both status states; battle result and LAST.
        switch (gameManager.GetComponent<GameManager>().GameState)
        {
            case GAMESTATE.TITLE:
            case GAMESTATE.TUTORIAL:
            case GAMESTATE.ENDROLL:
                Camera.main.cullingMask = TitleMask.value;
                break;
            case GAMESTATE.BATTLE:
            case GAMESTATE.BATTLE_SPINNER:
                Camera.main.cullingMask = BattleMask.value;
                break;
            case GAMESTATE.GUIDE:
            case GAMESTATE.STATUS:
            case GAMESTATE.STATUS_CHILD:
                Camera.main.cullingMask = GuideMask.value;
                break;
            case GAMESTATE.GAMEOVER:
                Camera.main.cullingMask = GameOverMask.value;
                break;
            case GAMESTATE.BATTLE_RESULT:
            case GAMESTATE.LAST:
                Camera.main.cullingMask = BResultMask.value;
                break;
            // Any state not listed, including ones added to GAMESTATE later, falls back to
            // DefaultMask.
            default:
                Camera.main.cullingMask = DefaultMask.value;
                break;
        }
    }
}
