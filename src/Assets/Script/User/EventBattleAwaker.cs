/*
 * Plays a story battle once and then shows follow-up dialogue. Entering the trigger in MENU, with
 * StoryState still below AfterStoryState, starts the battle and advances StoryState so the event
 * cannot start again. While the collider stays inside, CheckUp waits for BATTLE_RESULT, then sets
 * afterIndex to 0 once the game is back in MENU with no event. InUpdate then shows one After entry
 * on each frame where EventState is NOEVENT until AfterText runs out. The After lists are parallel
 * to AfterText, and which of them need entries depends on ChangeBox and ChangeColor.
 */
using UnityEngine;
using System.Collections.Generic;


public class EventBattleAwaker :  ButtleAwaker
{
	public List<TextAsset> AfterText = new List<TextAsset>();
	public List<TEXTMODE> AfterMode = new List<TEXTMODE>();
	public List<GAMESTATE> AfterAfterState = new List<GAMESTATE>();
	public List<Texture2D> Afternamebox = new List<Texture2D>();
	public List<Texture2D> Aftertexbox =  new List<Texture2D>();
	public List<Color> Afternamecolor = new List<Color>();
	public List<Color> Aftertexcolor = new List<Color>();
	public STORYSTATE AfterStoryState;
	
	/// <summary>
	/// -1 means no follow-up is playing. It is not reset after the last entry, because the Count
	/// check alone stops it.
	/// </summary>
	private int afterIndex;
	private bool battleStart;
	
	// Use this for initialization
	void Start () 
	{
		Initialize();
	}
	
	// Update is called once per frame
	void Update () 
	{
		InUpdate();
	}
	
	public override void Initialize()
	{
		battleStart = false;
		afterIndex = -1;
		base.Initialize ();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(gameManager.GetComponent<GameManager>().StoryState < AfterStoryState &&
			gameManager.GetComponent<GameManager>().GameState == GAMESTATE.MENU)
		{
			Awaker();
			gameManager.GetComponent<GameManager>().StoryState = AfterStoryState;
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		CheckUp ();
	}
	
	public override void InUpdate()
	{
		base.InUpdate();
		if(afterIndex >= 0 && afterIndex < AfterText.Count && gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.NOEVENT)
		{
			inCheckUp ();
			afterIndex++;
		}
	}
	
	/// <summary>
	/// Uses the same overload choice as TextAwaker.InAwaker, but reads the After lists at
	/// afterIndex.
	/// </summary>
	private void inCheckUp()
	{
		if(ChangeBox == false)
		{
			if(ChangeColor == true)
			{
				gameManager.GetComponent<TextManager>().TextEnable(AfterAfterState[afterIndex],
					AfterText[afterIndex],AfterMode[afterIndex],TexList,Afternamecolor[afterIndex],Aftertexcolor[afterIndex],isBranch);
			}
			else 
			{
				gameManager.GetComponent<TextManager>().TextEnable(AfterAfterState[afterIndex],
					AfterText[afterIndex],AfterMode[afterIndex],TexList,isBranch);
			}
		}
		else if(ChangeColor == false)
		{
			gameManager.GetComponent<TextManager>().TextEnable(AfterAfterState[afterIndex],
				AfterText[afterIndex],AfterMode[afterIndex],TexList,Afternamebox[afterIndex],Aftertexbox[afterIndex],isBranch);
		}
		else
		{
			gameManager.GetComponent<TextManager>().TextEnable(AfterAfterState[afterIndex],
				AfterText[afterIndex],AfterMode[afterIndex],TexList,Afternamebox[afterIndex],Aftertexbox[afterIndex],Afternamecolor[afterIndex],Aftertexcolor[afterIndex],isBranch);
		}
	}

	private void CheckUp()
	{
		// BATTLE_RESULT must be seen first, so returning to MENU without a battle does not start
		// the follow-up.
		if(gameManager.GetComponent<GameManager>().GameState == GAMESTATE.BATTLE_RESULT)
		{
			battleStart = true;
		}
		
		if(battleStart && gameManager.GetComponent<GameManager>().GameState == GAMESTATE.MENU &&
			gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.NOEVENT)
		{
			battleStart = false;
			afterIndex = 0;
		}
	}
	
	
}
