using UnityEngine;

public class ButtonBattleBeforeText : Button
{
    GameObject gameManager;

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
        // Looked up on every press, so GameManager must exist by this name.
        gameManager = GameObject.Find("GameManager");
        gameManager.GetComponent<BattleManager>().ReReadBeforeTexts();
    }
}
