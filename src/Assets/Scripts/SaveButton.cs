using UnityEngine;

public class SaveButton : Button
{
    public string Message;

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
        // Needs a SaveConfirm on the same object, which shows Message.
        gameObject.GetComponent<SaveConfirm>().PopUp(Message);
    }

}
