/*
 * Confirms a level-up in a popup: PopUp stores the cost, status type and character, and Yes closes
 * the popup, spends the experience and raises the matching level in DataManager by one. It handles
 * touches and draws only while the event state is CONFIRM.
 */
using UnityEngine;

public class StatusConfirm : ConfirmPopUp
{
	private int tempExp;
	private StatusType tempType;
	private MyCharaTag tempTag;

	void Start ()
	{
		initialize();
	}

	void Update ()
	{
		if (onFlag && gameManager.GetComponent<GameManager> ().EventState == EVENTSTATE.CONFIRM) {
			TouchAction ();			
		}
	}

	void OnGUI ()
	{
		if (onFlag && gameManager.GetComponent<GameManager> ().EventState == EVENTSTATE.CONFIRM) {
			DrawTex ();
		}
	}

	protected override void YesButtonActions ()
	{
		NoButtonAction ();
		gameManager.GetComponent<DataManager> ().ExperiencePoint -= tempExp;
		// The NUMBER type raises the shared BacteriaNum; other types raise that type's entry in
		// the tag's array.
		if (tempType == StatusType.NUMBER) {
			gameManager.GetComponent<DataManager> ().BacteriaNum++;	return;
		}
		switch (tempTag) {
		case MyCharaTag.A:
			gameManager.GetComponent<DataManager>().BacteriaA[(int)tempType]++;
			break;
		case MyCharaTag.B:
			gameManager.GetComponent<DataManager>().BacteriaB[(int)tempType]++;
			break;
		case MyCharaTag.C:
			gameManager.GetComponent<DataManager>().BacteriaC[(int)tempType]++;
			break;
		case MyCharaTag.D:
			gameManager.GetComponent<DataManager>().BacteriaD[(int)tempType]++;
			break;
		}
	}

	public void PopUp(string msg, int exp, StatusType mtype, MyCharaTag mtag)
	{
		PopUp (msg);
		// These values are used only when Yes is pressed, and each PopUp call replaces them.
		tempExp = exp; tempTag = mtag; tempType = mtype;
	}
}
