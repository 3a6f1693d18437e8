/*
 * Keeps the game, event and story states. GameStateMachine(state) looks at the current state and
 * the target, then either switches at once or starts a SceneManager transition effect. Deferred
 * targets are kept in tempGState and take effect only when DelayGSM is called, which also creates
 * the battle spinner when entering BATTLE. Events queue one deep: EventStateMachine stores an
 * event that arrives while another is active, and FixedUpdate applies it once EventState returns
 * to NOEVENT.
 */
using UnityEngine;


public class GameManager : MonoBehaviour {

    public STORYSTATE StoryState;
    public EVENTSTATE EventState;

    public GAMESTATE GameState;
    public bool storyLineFlag;
    public bool FOFlag;

    public GameObject BattleSpinnerManager;
    public GameObject battleSpinnerManager;
    private GameObject nowSpinnerManager;
    public GameObject NowSpinnerManager{get{return nowSpinnerManager;}set{nowSpinnerManager = value;}}

    private GAMESTATE tempGState;
    private EVENTSTATE tempEventState;
	// Use this for initialization
	void Start ()
    {
        tempEventState = EVENTSTATE.NOEVENT;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        // A second event queued before this runs overwrites the first.
        if(tempEventState != EVENTSTATE.NOEVENT && EventState == EVENTSTATE.NOEVENT)
        {
            EventState = tempEventState;
            tempEventState = EVENTSTATE.NOEVENT;
        }
    }

    public void GameStateMachine(GAMESTATE state)
    {
        Debug.Log(state);
        // The switch is on the current state, and the target then picks the effect. For example,
        // MENU→BATTLE uses BLACK, MENU→MENU uses WHITE, and MENU→GAMEOVER switches at once.
        switch(GameState)
        {
            case GAMESTATE.MENU:
                if(state == GAMESTATE.BATTLE || state == GAMESTATE.ENDROLL)
                {
                    GameStateMachine(state,CHANGE_STATE.BLACK);
                }else if(state == GAMESTATE.MENU){
                    GameStateMachine(state,CHANGE_STATE.WHITE);
 
                }else{
                    GameState = state;
                }
                break;

            case GAMESTATE.BATTLE:
                if(state == GAMESTATE.BATTLE_RESULT){
                    GameStateMachine(state,CHANGE_STATE.WHITE_OUT);
                }else if(state ==GAMESTATE.GAMEOVER){
                    GameStateMachine(state,CHANGE_STATE.BLACK);
                }else{
                    GameState = state;
                }
                break;

            case GAMESTATE.GAMEOVER:
                // Leaving GAMEOVER always goes through the WHITE effect.
                GameStateMachine(state,CHANGE_STATE.WHITE);
                break;

            case GAMESTATE.BATTLE_RESULT:
                // The WHITE_IN effect starts, but the state changes at once rather than waiting
                // for DelayGSM.
                gameObject.GetComponent<SceneManager>().StartSceneEffect(CHANGE_STATE.WHITE_IN);
                GameState = state;
                break;

            case GAMESTATE.ENDROLL:
                if(state==GAMESTATE.LAST)
                {
                    GameStateMachine(state,CHANGE_STATE.WHITE);
                }else{
                    GameState = state;
                }
                break;
            case GAMESTATE.LAST:
                if(state==GAMESTATE.MENU)
                    GameStateMachine(state,CHANGE_STATE.BLACK);
                else
                    GameState = state;
                break;

            default:
                GameState = state;
                break;
        }
    }

    public void EventStateMachine(EVENTSTATE state)
    {
        // Clearing to NOEVENT, or setting an event while none is active, applies immediately;
        // otherwise the event waits in tempEventState.
        if(EventState == EVENTSTATE.NOEVENT || state == EVENTSTATE.NOEVENT)
        {
            EventState = state;
        }else{
            tempEventState = state;
        }
    }

    public void GameStateMachine(GAMESTATE state,CHANGE_STATE mode)
    {
        // Only the latest pending target is kept; GameState changes when DelayGSM runs.
        tempGState = state;
        gameObject.GetComponent<SceneManager>().StartSceneEffect(mode);
    }

    public void DelayGSM()
    {
        // Only BATTLE needs extra work; every path then applies tempGState.
        switch(tempGState)
        {
            case GAMESTATE.MENU:
                break;
            case GAMESTATE.BATTLE:
                //スパナー作成

                battleSpinnerManager = Instantiate(BattleSpinnerManager) as GameObject;
                // The new spinner manager records the previous manager and state.
                // NowSpinnerManager must be set before a transition to BATTLE.
                battleSpinnerManager.GetComponent<SpinnerManager>().BeforeManager = NowSpinnerManager;
                battleSpinnerManager.GetComponent<SpinnerManager>().BeforeState = GameState;
                NowSpinnerManager.GetComponent<SpinnerManager>().DerayButtonDestroy(battleSpinnerManager.GetInstanceID());

                battleSpinnerManager.GetComponent<SpinnerManager>().OnThis = true;
                gameObject.GetComponent<BattleManager>().BattleSpinnerManager = battleSpinnerManager;

                //スパナー表示＆終了
                break;
            case GAMESTATE.GAMEOVER:
                break;
        }
        GameState = tempGState;

    }

}
