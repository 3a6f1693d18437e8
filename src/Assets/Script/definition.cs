/*
 * Declares the enums the game shares, including the game, event and screen-transition states and
 * the text box placements that TextManager reads.
 */
using UnityEngine;

public enum ENEMY_TYPE
{
	Bordetella_pertussis,
	Campylobacter_jejuni,
	Chlamydophila_pneumoniae,
	Clostridium_tetani,
	Corynebacterium_diphtheriae,
	enterohemorrhagic_Escherichia_coli,
	Legionella_pnemoniae,
	Haemophilus_influenzae,
	Mycobacterium_tuberculosis,
	Mycoplasma_pneumoniae,
	Salmonella,
	Salmonella_Typhi,
	Shigella,
	Streptococcus_pneumoniae,
	Staphylococcus_aureus,
	Vibrio_cholerae,
	Vibrio_parahaemolyticus,
	Yersinia_Pestis,
	Clostridium_botulinum
}
public enum MEDICINE
{
	antituberculosis,
	erythromycin,
	macrolide,
	new_quinolone,
	new_quinolone_macrolide,
	penicillin,
	phosphomycin,
	tetracycline,
	streptomycin,
	TIG,
	BACTERIA,
	RECOVERY,
	new_macrolide,

}

/// <summary>
/// SetRects handles UP, MID and LOW; LOG falls through its switch.
/// </summary>
public enum TEXTMODE {

				UP,
				MID,
				LOW,
				LOG,
		}
public enum PROPERTY
{
	kaze,
	none
}

public enum RECOVERTYPE
{
	NONE,
	COOL_DOWN
}
public enum UNITACTION
{
	NONE,
	DEATH,
	ATTACK,
	DAMAGE,
	RECOVERY,
	PLAYER_ATTACK,
	LAST,
	FRIEND_DAMAGE
}
public enum ATTACKTYPE
{
	NOMAL,
	BACTERIA,
	VACCINE
}
/// <summary>
/// TextManager picks its GUI depth from BATTLE_RESULT, BATTLE and BATTLE_SPINNER.
/// </summary>
public enum GAMESTATE
{
				TITLE = 0,
				MENU,
				NORMAL,
				BATTLE,
				GUIDE,
				GAMEOVER,
				BATTLE_SPINNER,
				STATUS,
				STATUS_CHILD,
				BATTLE_RESULT,
				TUTORIAL,
				ENDROLL,
				LAST
		}
/// <summary>
/// TextManager sends TEXTON when text opens and NOEVENT when it closes.
/// </summary>
public enum EVENTSTATE
{
	NOEVENT,
	SCENE_MOVE,
	TEXTON,
	BATTLE_EFFECT,
	WALK,
	LOG,
	CONFIRM,
	GUIDEDETAIL
}
public enum VIRUSTYPE
{
	G_BACTERIA,
	SALMONERA
}
/// <summary>
/// Text only updates and draws while the state is NONE.
/// </summary>
public enum CHANGE_STATE
{
	BLACK_OUT,
	BLACK_IN,
	WHITE_OUT,
	WHITE_IN,
	BLACK,
	WHITE,
	NONE
}


public enum MyCharaTag
{
	A = 0,
	B,
	C,
	D,
	NONE
}
public enum RECTPOS 
{
	RIGHTUPPER,
	RIGHTCENTER,
	RIGHTLOWER,
	CENTERUPPER,
	CENTERCENTER,
	CENTERLOWER,
	LEFTUPPER,
	LEFTCENTER,
	LEFTLOWER,
	RIGHT,
	LEFT,
	CENTER,
	UP,
	DOWN

}

public enum STORYSTATE
{
	START,
	ToNorth1,
	ToNorth2,
	North,
	ToMain1,
	ToMain2,
	ToMain3,
	Main,
	ToQ1,
	GM,
	ToQ2,
	ToQ3,
	Q,
	ToKihara1,
	ToKihara2,
	ToKihara3,
	ToKihara4,
	Kihara,
	End

}
/// <summary>
/// Values start at 0, so the int cast shown below turns 0 into DEFFENCE.
/// </summary>
public enum StatusType
{
	DEFFENCE,
	POWER,
	SPEED,
	NUMBER

}
/*
	 * 例如:
	 * int i = 0;
	 * StatusType num = (StatusType)i;
	 */
