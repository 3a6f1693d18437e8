/*
 * Rolls for a random encounter whenever something enters its trigger, and spawns the chosen battle
 * object at its own position and rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomBattleAwaker : MonoBehaviour 
{	
	private GameObject gameManager;
	private GameObject battleAwaker;
	public int NoBattleNum;
	
	public List<GameObject> BattleAwakers = new List<GameObject> ();
	
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.Find ("GameManager");
	}
	
	void FixedUpdate () 
	{
		// The spawned object is destroyed once the battle has started, after its Awaker has
		// already passed its data to BattleManager.
		if(gameManager.GetComponent<GameManager>().GameState == GAMESTATE.BATTLE && battleAwaker != null)
		{
			Destroy(battleAwaker);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		Awaker ();
	}
	
	public void Awaker()
	{
		// Integer Random.Range excludes the maximum, so with 2 prefabs and NoBattleNum 3 the roll
		// is 0 to 4 and a battle starts 2 times in 5.
		int i = Random.Range(0, BattleAwakers.Count + NoBattleNum);
		
		if(i < BattleAwakers.Count)
		{
			battleAwaker = Instantiate(BattleAwakers[i],transform.position,transform.rotation) as GameObject;
			// Initialize is called directly because the spawned object's Start is empty, and
			// Awaker needs gameManager.
			battleAwaker.GetComponent<ButtleAwaker>().Initialize();
			battleAwaker.GetComponent<ButtleAwaker>().Awaker();
		}
	}
}
