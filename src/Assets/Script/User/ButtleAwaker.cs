/*
 * Sets up a battle from values configured on this object. Awaker does nothing unless GameState is
 * MENU. Otherwise it starts the base dialogue sequence and copies dialogue assets, enemies,
 * weak-medicine data and bonus EXP into the GameManager object's BattleManager. Start is empty and
 * OnTriggerEnter does nothing, so Initialize and then Awaker must be called from outside, as
 * RandomBattleAwaker does.
 */
using UnityEngine;
using System.Collections.Generic;


public class ButtleAwaker : TextAwaker 
{
	public List<ENEMY_TYPE> EnemyList = new List<ENEMY_TYPE> ();
	public List<MEDICINE> FriendWeakMediLis = new List<MEDICINE>();
	public List<int> FriendWeakDamageLis = new List<int>();
	public int BounusEXP;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		InUpdate ();
	}
	
	void OnTriggerEnter(Collider other)
	{
	}
	
	public override void Initialize()
	{
		// Branching is always off for battle dialogue; base.Initialize does not change it.
		isBranch = false;
		base.Initialize ();
	}
	
	public override void Awaker()
	{
		if(gameManager.GetComponent<GameManager>().GameState != GAMESTATE.MENU)
		{
			return ;
		}
		
		base.Awaker();
		
		BattleListCopy ();
	}
	
	private void BattleListCopy()
	{
		gameManager.GetComponent<BattleManager>().CopyAssets(TexList,Text,Mode,namebox,texbox,namecolor,texcolor,ChangeBox,ChangeColor);
		
		// Each BattleManager list is cleared first so entries from an earlier battle do not
		// remain. Enemies are stored as prefabs, using each ENEMY_TYPE as an index into
		// EnemyPrefabList.
		gameManager.GetComponent<BattleManager>().EnemyList.Clear();
		for(int i = 0; i < EnemyList.Count; ++i)
		{
			gameManager.GetComponent<BattleManager>().EnemyList.Add(gameManager.GetComponent<CharacerManager>().
				EnemyPrefabList[(int)EnemyList[i]]);
		}
		
		gameManager.GetComponent<BattleManager>().FriendWeakMediLis.Clear();
		for(int i = 0; i < FriendWeakMediLis.Count; ++i)
		{
			gameManager.GetComponent<BattleManager>().FriendWeakMediLis.Add(FriendWeakMediLis[i]);
		}
		
		gameManager.GetComponent<BattleManager>().FriendWeakDamageLis.Clear();
		for(int i = 0; i < FriendWeakDamageLis.Count; ++i)
		{
			gameManager.GetComponent<BattleManager>().FriendWeakDamageLis.Add(FriendWeakDamageLis[i]);
		}
		
		gameManager.GetComponent<BattleManager>().BounusEXP = BounusEXP;
		
		
	}
}
