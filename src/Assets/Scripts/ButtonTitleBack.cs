using UnityEngine;

public class ButtonTitleBack : Button
{
    GameObject subManager;
    // Use this for initialization
    private void Start()
    {
        // SubManager is looked up once at Start and must exist by then.
        subManager = GameObject.Find("SubManager");
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public override void ButtonAction(GameObject one)
    {
        subManager.GetComponent<BackTitleManager>().InBackKey();
    }

}
