using UnityEngine;

public class ButtonGo : Button
{
    GameObject Player;
    // Use this for initialization
    private void Start()
    {
        // Player is looked up once at Start, so it must exist then.
        Player = GameObject.Find("Player");
    }

    // Update is called once per frame
    private void Update()
    {
    }
    public override void ButtonAction(GameObject one)
    {
        Player.GetComponent<PlayerController>().StartWalking();
    }

}
