/*
 * Plays a sequence of dialogue entries through the GameManager object's TextManager when its
 * trigger is entered. Awaker sets nowIndex to 0. InUpdate then shows one entry on each frame where
 * EventState is NOEVENT, moves to the next, and returns to -1 after the last. The lists are
 * parallel and indexed by nowIndex: Text, Mode and AfterState are always read, namebox and texbox
 * when ChangeBox is set, and namecolor and texcolor when ChangeColor is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextAwaker : MonoBehaviour
{
	public List<TextAsset> Text = new List<TextAsset>();
	public List<TEXTMODE> Mode = new List<TEXTMODE>();
	public List<GAMESTATE> AfterState = new List<GAMESTATE>();
	public List<Texture2D> TexList = new List<Texture2D>(); 
	public List<Texture2D> namebox = new List<Texture2D>();
	public List<Texture2D> texbox = new List<Texture2D>();
	public List<Color> namecolor = new List<Color>();
	public List<Color> texcolor = new List<Color>();
	public bool ChangeBox;
	public bool ChangeColor;
	public bool isBranch;
	/// <summary>
	/// -1 while idle; otherwise the index of the next entry to show.
	/// </summary>
	protected int nowIndex;
	protected GameObject gameManager;
	
	// Use this for initialization
	void Start () 
	{
		Initialize ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		InUpdate();
	}
	
	void OnTriggerEnter(Collider other)
	{	
		Awaker();
	}
	
	public virtual void Initialize()
	{
		nowIndex = -1;
		gameManager = GameObject.Find("GameManager");
	}
	
	public virtual void InUpdate()
	{
		if(nowIndex >= 0 && nowIndex < Text.Count &&
			gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.NOEVENT)
		{
			InAwaker();
			
			nowIndex++;
			
			if(nowIndex >= Text.Count)
			{
				nowIndex = -1;
			}
		}
	}
	
	/// <summary>
	/// Picks the TextEnable overload from the two flags. With neither set, only text and textures
	/// are passed; color alone adds the colors; box alone adds the boxes; both add all four.
	/// </summary>
	protected virtual void InAwaker()
	{
		if(ChangeBox == false)
		{
			if(ChangeColor == true)
			{
				gameManager.GetComponent<TextManager>().TextEnable(AfterState[nowIndex],
					Text[nowIndex],Mode[nowIndex],TexList,namecolor[nowIndex],texcolor[nowIndex],isBranch);
			}
			else 
			{
				gameManager.GetComponent<TextManager>().TextEnable(AfterState[nowIndex],
					Text[nowIndex],Mode[nowIndex],TexList,isBranch);
			}
		}
		else if(ChangeColor == false)
		{
			gameManager.GetComponent<TextManager>().TextEnable(AfterState[nowIndex],
				Text[nowIndex],Mode[nowIndex],TexList,namebox[nowIndex],texbox[nowIndex],isBranch);
		}
		else
		{
			gameManager.GetComponent<TextManager>().TextEnable(AfterState[nowIndex],
				Text[nowIndex],Mode[nowIndex],TexList,namebox[nowIndex],texbox[nowIndex],namecolor[nowIndex],texcolor[nowIndex],isBranch);
		}
	}
	
	public virtual void Awaker()
	{
		nowIndex = 0;
	}
}
