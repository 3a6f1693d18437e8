/*
 * Sends a battle menu press to the BattleManager on the object named GameManager, with this
 * button's Command and UseMedicine.
 */
using UnityEngine;

public class ButtonBattleComand : Button
{
    public UNITACTION Command;
    public MEDICINE UseMedicine;
    public bool Back;
    private GameObject gameManager;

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
        // With Back set, the pressing spinner's manager first gets GAMESTATE.BATTLE through
        // ExternalButtonAction, and then the command is sent as usual.
        if (Back)
        {
            one.GetComponent<SpinnerChild>().NowManager.GetComponent<SpinnerManager>().ExternalButtonAction(GAMESTATE.BATTLE);
        }
        gameManager.GetComponent<BattleManager>().PlayerAction(Command, UseMedicine);
    }
}
