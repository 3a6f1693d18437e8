using UnityEngine;

public class ButtonTempBattle : ButtonChangeState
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
        // The base call assigns gameManager, which the next line needs.
        base.ButtonAction(one);
        gameManager.GetComponent<BattleManager>().ButtleInitialize();
    }
}
