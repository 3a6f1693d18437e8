/*
 * Confirmation popup that, after a battle-time tap on a covered panel of the enemy detail view,
 * reveals that panel once the player says yes. PopUp stores which panel to change (1 symptoms, 2
 * remedy, 3 info) and which four-int record of GuideDetailManager's BattleEnemyDetailList it
 * belongs to. The popup reacts only while onFlag is set and the GameManager event state is
 * CONFIRM. Either button clears onFlag and steps the event state through NOEVENT to GUIDEDETAIL,
 * returning to the detail view.
 */
using UnityEngine;

public class GuideConfirm : ConfirmPopUp
{
		int SwitchNum;
		int ReferredEnemyListIndex;
	
		// Use this for initialization
		void Start ()
		{
				initialize ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (onFlag == true && gameManager.GetComponent<GameManager> ().EventState == EVENTSTATE.CONFIRM) {
						TouchAction ();
				}
		}

		void OnGUI ()
		{
				if (onFlag == true && gameManager.GetComponent<GameManager> ().EventState == EVENTSTATE.CONFIRM) {
						DrawTex ();
						GUI.depth = -10;
				}
		}
	

		protected override void YesButtonActions ()
		{
				// SwitchNum is the cover slot offset within the record. For example, SwitchNum 2
				// with index 4 zeroes element 6 (0 means revealed) and adds 0.5 to BattleExp, in
				// step with the 50 the caller passes as per.
				switch (SwitchNum) {
				case 1:
			gameManager.GetComponent<GuideDetailManager> ().BattleEnemyDetailList [ReferredEnemyListIndex + 1] = 0;
			gameManager.GetComponent<GuideDetailManager> ().BattleExp += 0.1f;

						break;
				case 2:
			gameManager.GetComponent<GuideDetailManager> ().BattleEnemyDetailList [ReferredEnemyListIndex + 2] = 0;
			gameManager.GetComponent<GuideDetailManager> ().BattleExp += 0.5f;
						break;
				case 3:
			gameManager.GetComponent<GuideDetailManager> ().BattleEnemyDetailList [ReferredEnemyListIndex + 3] = 0;
			gameManager.GetComponent<GuideDetailManager> ().BattleExp += 0.1f;
						break;
				}
		
				onFlag = false;
				gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.NOEVENT);
				gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.GUIDEDETAIL);

		}
	
		protected override void NoButtonAction ()
		{
				onFlag = false;
				gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.NOEVENT);
				gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.GUIDEDETAIL);
				
		}

		/// <summary>
		/// per only goes into the prompt text; CoverNum and ListNum are kept for YesButtonActions.
		/// </summary>
		public void PopUp (int per, int CoverNum, int ListNum)
		{
				PopUp ("この情報を開示すると\n経験値が" + per + "％減ります。\nよろしいですか？");
				SwitchNum = CoverNum;
				ReferredEnemyListIndex = ListNum;
				onFlag = true;
		}

		 
		protected override void initialize ()
		{
				base.initialize ();
				
		}
		
		bool isInRectangle (Vector2 pos, Rect rectan)
		{
				if (rectan.x <= pos.x && pos.x <= (rectan.x + rectan.width) && rectan.y <= pos.y && pos.y <= (rectan.y + rectan.height)) {
						return true;
				} else {
						return false;
				}
		}

}
