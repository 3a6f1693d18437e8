/*
 * Switches the game to the configured state, but only when this button's own object carries a
 * SpinnerManager. Before switching, it records on that manager where to return to: the presser's
 * manager and the state being left.
 */
using UnityEngine;

public class ButtonChangeState : Button
{
    public GAMESTATE state;
    protected GameObject gameManager;
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public override void ButtonAction(GameObject one)
    {
        gameManager = GameObject.Find("GameManager");
        // gameObject is this button's object, not the presser; without a SpinnerManager on it, the
        // press does nothing.
        if (gameObject.GetComponent<SpinnerManager>() != null)
        {
            gameObject.GetComponent<SpinnerManager>().BeforeManager = one.GetComponent<SpinnerChild>().NowManager;
            // This is read before GameStateMachine runs, so BeforeState holds the state being left
            // and not the new one.
            gameObject.GetComponent<SpinnerManager>().BeforeState = gameManager.GetComponent<GameManager>().GameState;
            gameManager.GetComponent<GameManager>().GameStateMachine(state);
            one.GetComponent<SpinnerChild>().NowManager.GetComponent<SpinnerManager>().DerayButtonDestroy(gameObject.GetInstanceID());
            gameObject.GetComponent<SpinnerManager>().OnThis = true;
        }

    }

}
