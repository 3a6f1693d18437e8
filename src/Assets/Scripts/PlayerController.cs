/*
 * Walks the player through DestinatPoint one point at a time, moving a fixed step each physics
 * tick and turning to face the direction of travel. New routes are staged in tempDestinatPoint and
 * only copied in by StartWalking. Each tick while walking, the staged list and the heading are
 * saved to DataManager, and reaching the last point sets the event state to NOEVENT.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : Controller 
{
		public List<GameObject> DestinatPoint = new List<GameObject> ();
	
		public List<GameObject> tempDestinatPoint=new List<GameObject>();
	
		bool rotateFlag;

		Vector3 tempDestination;
		Vector3 UnitDistance;

		bool reachedflag;
		bool endFlag;
		public float div;

		int distNum;

		Animator animator;

		GameObject gameManager;
		void Start()
		{
				initialize ();
				gameManager = GameObject.Find ("GameManager");
		}
	
		/// <summary>
		/// Needs a non-empty DestinatPoint. Leaves the player stopped, with reachedflag set so the
		/// first tick after walking starts computes a direction.
		/// </summary>
		public override void initialize ()
		{
				distNum=0;
				reachedflag=true;
				tempDestination=DestinatPoint[distNum].transform.position;
				endFlag=true;
		}
	
	
		void FixedUpdate () 
		{
				// Runs before ChengeDestination, so once a point is reached the new direction is
				// computed on the next tick.
				setUnitDistance ();
		
				if (!endFlag) {
						ChengeDestination ();
						SetData ();
				}

				AdjustPosition ();
		}
		
		
		void ChengeDestination ()
		{
				float diver = (transform.position - tempDestination).magnitude;

				// Within div of the target the player snaps onto it and aims at the next point.
				if (diver < div) {
						transform.position = tempDestination;
						reachedflag = true;
						distNum++;

						if (distNum < DestinatPoint.Count) {
								tempDestination = DestinatPoint [distNum].transform.position;
						} else {
								endFlag = true;
								gameManager.GetComponent<GameManager>().EventStateMachine(EVENTSTATE.NOEVENT);
						}		
				} else {		
						reachedflag = false;
				}
		}
		void setUnitDistance ()
		{
				if (reachedflag && !endFlag) {
						UnitDistance = tempDestination - transform.position;


						float mag = UnitDistance.magnitude;
						if (mag != 0) {
								// Normalised so each tick moves exactly speed units; a zero vector
								// is left as it is.
								UnitDistance /= mag;
						}
				}
		}
		void AdjustPosition ()
		{
		if(!endFlag){
			transform.position=transform.position + speed*UnitDistance;
		}
		// The heading and the turn run even when stopped, so the player finishes easing into its
		// last direction.
		setAspect (UnitDistance.z, UnitDistance.x);
			
			Ahead ();
				
		}
		bool AroundData (float data, float ans, float diver)
		{
				if (Mathf.Abs (data - ans) <= diver * 10) {
						return true;
				}
				return false;
		}
		public void SetDestinationList (List<GameObject> list,List<GameObject> thislist)
		{
			thislist.Clear ();
			for (int i=0; i<list.Count; i++) {
				thislist.Add(list[i]);
			}
		}
		public void SetTempDestinationList (List<GameObject> list)
		{
			SetDestinationList (list, tempDestinatPoint);
		}

		public void StartWalking ()
		{
				// The event state is set first. The staged list then becomes the route, and
				// endFlag is cleared last because initialize sets it.
				gameManager.GetComponent<GameManager> ().EventStateMachine (EVENTSTATE.WALK);
				SetDestinationList (tempDestinatPoint, DestinatPoint);
				initialize ();
				endFlag = false;
		}

		public void ResetUnitDistance (Vector3 dest)
		{
				tempDestination = dest;
				UnitDistance = new Vector3 (0, 0, 0);
		}

		public void SetData ()
		{
				gameManager.GetComponent<DataManager> ().Rotation = transform.eulerAngles.y;
				gameManager.GetComponent<DataManager> ().RemainDetinationPoints.Clear ();
				for (int i=0; i<tempDestinatPoint.Count; i++) {
						// Each point needs a DestinationInfo, whose ListIndex FieldManager
						// assigned.
						gameManager.GetComponent<DataManager> ().RemainDetinationPoints.Add (tempDestinatPoint [i].GetComponent<DestinationInfo> ().ListIndex);		
				}
		}
		public void CopyTemp()
		{
			tempDestinatPoint.Clear();
			for (int i=0; i<DestinatPoint.Count; i++) {
					tempDestinatPoint.Add(DestinatPoint[i]);
			}
		}
}
