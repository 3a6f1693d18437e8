/*
 * Holds one dialogue entry, filled by SetValues, that the player can bring up with the Escape key
 * while no event is running. SetValues replaces each list with the single given value and copies
 * the texture list element by element. The entry is shown with GAMESTATE.BATTLE as its after state
 * and with branching off.
 */
using UnityEngine;
using System.Collections.Generic;

public class InBattleAwaker : TextAwaker
{	
	
	// Use this for initialization
	void Start () 
	{
		Initialize ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.NOEVENT &&
			Input.GetKeyUp (KeyCode.Escape) && Text.Count > 0)
		{
			gameManager.GetComponent<TextManager>().TextEnable(GAMESTATE.BATTLE,Text[0],Mode[0],TexList,namebox[0],
				texbox[0],namecolor[0],texcolor[0],false);
		}
	}
	
	public void SetValues(TextAsset text,TEXTMODE mode,List<Texture2D> texlist,Texture2D mnamebox,Texture2D mtextbox,
		Color mnamecolor,Color mtexcolor)
	{
		Text.Clear();
		Text.Add(text);
		
		Mode.Clear();
		Mode.Add(mode);
		
		TexList.Clear();
		for(int i = 0; i < texlist.Count; ++i)
		{
			TexList.Add(texlist[i]);
		}
		
		namebox.Clear();
		namebox.Add(mnamebox);
		
		texbox.Clear();
		texbox.Add(mtextbox);
		
		namecolor.Clear();
		namecolor.Add(mnamecolor);
		
		texcolor.Clear();
		texcolor.Add(mtexcolor);
	}
}
