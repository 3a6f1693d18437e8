/*
 * Records a return point and switches state like its base, but keeps the SpinnerManager on the
 * GameManager object instead of on this button. It also accepts a presser that has no
 * SpinnerChild.
 */
using UnityEngine;

public class ButtonGuide : ButtonChangeState
{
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
        if (gameManager.GetComponent<SpinnerManager>() != null)
        {
            
            // A presser without SpinnerChild leaves BeforeManager null, and the DerayButtonDestroy
            // call below is skipped for it.
            if (one.GetComponent<SpinnerChild>() == null)
            {
                gameManager.GetComponent<SpinnerManager>().BeforeManager = null;
            }
            else
            {
                gameManager.GetComponent<SpinnerManager>().BeforeManager = one.GetComponent<SpinnerChild>().NowManager;
            }

            gameManager.GetComponent<SpinnerManager>().BeforeState = gameManager.GetComponent<GameManager>().GameState;
            gameManager.GetComponent<GameManager>().GameStateMachine(state);
            if (one.GetComponent<SpinnerChild>() != null)
            {
                // The ID passed here is the GameManager object's instance ID, where the base
                // passes this button's ID.
                one.GetComponent<SpinnerChild>().NowManager.GetComponent<SpinnerManager>().DerayButtonDestroy(gameManager.GetInstanceID());
            }
            gameManager.GetComponent<SpinnerManager>().OnThis = true;
        }
    }
}
