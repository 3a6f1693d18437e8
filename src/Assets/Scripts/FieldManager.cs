/*
 * Restores the player from DataManager when the scene starts. It numbers each destination point by
 * its list position, places the player on the saved point and turns it to the saved heading. It
 * then fills the player's pending list from the saved indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class FieldManager : MonoBehaviour
 {

		GameObject player;
		
		public List<GameObject> DestinationPoints=new List<GameObject>();

		GameObject gameManager;
		
		void Start()
		{
				Initialize();
		}
		void Update () 
		{
			
		}
		
		private void ListInitialize()
		{
				for (int i=0; i<DestinationPoints.Count; i++) {
					DestinationPoints[i].GetComponent<DestinationInfo>().ListIndex=i;
				}
		}
		
		private void Initialize()
		{
				player=GameObject.Find ("Player");
				gameManager=GameObject.Find ("GameManager");
				ListInitialize();
				SetDestination(gameManager.GetComponent<DataManager>().NowDestinationPointIndex,gameManager.GetComponent<DataManager>().Rotation,gameManager.GetComponent<DataManager>().RemainDetinationPoints);
		}
		
		public void SetDestination(int lisindex,float rot,List<int> desindex)
		{
				// desindex must be non-empty, since its first entry is read, and every index must
				// lie within DestinationPoints.
				player.transform.position=DestinationPoints[lisindex].transform.position;
				player.GetComponent<PlayerController>().ResetUnitDistance(DestinationPoints[desindex[0]].transform.position);
				// This comes after ResetUnitDistance zeroed the direction, so setAspect keeps this
				// heading rather than replacing it.
				player.GetComponent<PlayerController>().setAspectInt((int)rot);
				player.GetComponent<PlayerController>().tempDestinatPoint.Clear();
				for (int i=0; i<desindex.Count; i++) {
					player.GetComponent<PlayerController>().tempDestinatPoint.Add(DestinationPoints[desindex[i]]);
				}
				player.GetComponent<PlayerController>().initialize ();

		}
		public void SetDestinationIni()
		{
				// Makes the pending list match the route last walked.
				player.GetComponent<PlayerController> ().CopyTemp ();
		}
 }
