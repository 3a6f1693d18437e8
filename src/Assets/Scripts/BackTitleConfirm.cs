/*
 * Confirmation popup that returns to the title. It handles touches and draws only while it is open
 * and the GameManager is in the CONFIRM event state. Yes closes the popup and then calls
 * BackToTitle.
 */
using UnityEngine;

public class BackTitleConfirm : ConfirmPopUp
{

    void Start()
    {
        initialize();
    }

    /***常時処理****/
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

    //タイトルに戻る
    protected override void YesButtonActions()
    {
        NoButtonAction();
        gameObject.GetComponent<BackTitleManager>().BackToTitle();
    }
}
