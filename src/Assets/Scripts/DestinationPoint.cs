/*
 * A trigger that, while the player stays in it, gives the player a new pending destination list.
 * It passes the true list when GameManager's story line flag is set and the dummy list otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestinationPoint : MonoBehaviour
 {
		public List<GameObject> DummyDestinationPoints = new List<GameObject> ();
		public List<GameObject> TrueDestinationPoints = new List<GameObject> ();
		GameObject gameManager;
		bool storyLineFlag;
	
		GameObject player;
		void Start ()
		{
				gameManager = GameObject.Find ("GameManager");
				storyLineFlag = true;
		}
		void Update ()
		{

		}
		/// <summary>
		/// Runs on every physics step of the overlap, so the player's pending list is overwritten
		/// repeatedly; other colliders are ignored.
		/// </summary>
		void OnTriggerStay (Collider other)
		{
				if (other.GetComponent<PlayerController> () == null) {
						return;
				}
				player = other.gameObject;
				SetDestination ();
		}

		public void SetDestination (bool flag,GameObject chara)
		{
				if (flag) {
						chara.GetComponent<PlayerController>().SetTempDestinationList(TrueDestinationPoints);
				} else {
						chara.GetComponent<PlayerController>().SetTempDestinationList(DummyDestinationPoints);
				}
		}

		public void SetDestination ()
		{
				storyLineFlag = gameManager.GetComponent<GameManager> ().storyLineFlag;
				SetDestination (storyLineFlag,player);
		}
}
