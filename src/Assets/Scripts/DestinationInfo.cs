/*
 * When any collider enters this trigger, stores its position in the FieldManager list as
 * DataManager's current destination index.
 */
using UnityEngine;

public class DestinationInfo : MonoBehaviour
 {
		public int ListIndex;
		GameObject gameManager;
		void Start ()
		{
				gameManager = GameObject.Find ("GameManager");
		}
		void Update ()
		{
				
		}
		
		void OnTriggerEnter (Collider other)
		{
				gameManager.GetComponent<DataManager> ().NowDestinationPointIndex = ListIndex;
		}
}
