/*
 * Runs a turn-based fight between EnemyList and the player's bacteria while GameManager is in
 * BATTLE or BATTLE_SPINNER. On first entry, ButtleInitialize instantiates both sides into
 * SpeedSortList, ordered fastest first. Player commands arrive through PlayerAction or
 * TurnInitialize, which reset turnIndex and switch the event state to BATTLE_EFFECT. Each frame,
 * Update plays queued texts, clears dead units in EndFase and starts at most one phase; an outside
 * call to ChangePhase ends that phase and advances battleState. When one side is empty the state
 * becomes DEATH, and Update sends the game to game-over or BATTLE_RESULT.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Holds inspector entries until ButtleInitialize replaces each with its instance; units are
    /// removed once they can no longer attack.
    /// </summary>
    public List<GameObject> EnemyList = new List<GameObject>();
    public List<GameObject> GBacteriaList = new List<GameObject>();
    /// <summary>
    /// Indexed by level 0..BacteriaNum, so it needs at least BacteriaNum + 1 entries.
    /// </summary>
    public List<GameObject> GBacteriaPrefabList = new List<GameObject>();

    /// <summary>
    /// Paired by index with FriendWeakDamageLis; both copy loops run to FriendWeakDamageLis.Count,
    /// so this list must be at least as long.
    /// </summary>
    public List<MEDICINE> FriendWeakMediLis = new List<MEDICINE>();
    public List<int> FriendWeakDamageLis = new List<int>();

    public List<Texture2D> BattleResultTexLis = new List<Texture2D>();
    public TextAsset BattleResultTxt;
    public Texture2D BattleResultBackTex;
    public Texture2D BattleResultNameTex;
    public Color BattleResultColor;

    public string EnemyOfficialName;
    public string FriendOfficialName;
    
    private GameObject battleSpinnermanager;
    private GameObject battleLog;
    private int bounusEXP;
    
    private UNITACTION battleState;
    private GameObject gameManager;
    protected GAMESTATE gameState;
    private MEDICINE medicinePlayerUsed;

    /// <summary>
    /// All live units in action order; turnIndex points at the unit whose turn it is.
    /// </summary>
    private List<GameObject> SpeedSortList = new List<GameObject>();
    /// <summary>
    /// Units removed from either side stay here until their Deth() returns true; win and loss both
    /// wait for this list to empty.
    /// </summary>
    private List<GameObject> DeadManList = new List<GameObject>();
    
    private int turnIndex = 0;
    /// <summary>
    /// True while a started phase is still playing; Update starts no other phase until ChangePhase
    /// clears it.
    /// </summary>
    private bool actionStart = false;

    private bool battleStart = false;

    private int collectBounus;

    /// <summary>
    /// These before* lists are parallel copies filled by CopyAssets and read together at nowIndex
    /// in CheckBT.
    /// </summary>
    private List<Texture2D> beforeTexList = new List<Texture2D>();
    private List<TextAsset> beforeTexts = new List<TextAsset>();
    private List<TEXTMODE> beforeMode = new List<TEXTMODE>();
    private List<Texture2D> beforenamebox = new List<Texture2D>();
    private List<Texture2D> beforetexbox = new List<Texture2D>();
    private List<Color> beforenamecolor = new List<Color>();
    private List<Color> beforetexcolor = new List<Color>();

    private bool beforeChangeBox = false;
    private bool beforeChangeColor = false;

    /// <summary>
    /// -1 means no stored text is being played back.
    /// </summary>
    private int nowIndex;


    public GameObject BattleSpinnerManager
    {
        get
        {
            return battleSpinnermanager;
        }
        set
        {
            battleSpinnermanager = value;
        }
    }

    public GameObject BattleLog
    {
        get
        {
            return battleLog;
        }
        set
        {
            battleLog = value;
        }
    }

    public int BounusEXP
    {
        get
        {
            return bounusEXP;
        }
        set
        {
            bounusEXP = value;
        }
    }

    public int CollectBounus
    {
        get
        {
            return collectBounus;
        }
        set
        {
            collectBounus = value;
        }
    }
	// Use this for initialization
	void Start ()
    {
        gameManager = GameObject.Find("GameManager");
        battleStart = false;
        BattleLog = GameObject.Find("SubManager");
        nowIndex = -1;
	}
	
	// Update is called once per frame
	void Update ()
    {
        gameState = gameManager.GetComponent<GameManager>().GameState;
        // battle result
        if (gameState == GAMESTATE.BATTLE_RESULT
            && gameManager.GetComponent<GameManager>().EventState != EVENTSTATE.TEXTON)
        {
            // Clamped so the experience factor 1 - battleRate never goes below zero. Example:
            // BounusEXP 30, CollectBounus 10, rate 0.25 add round(40 * 0.75) = 30 points; a rate
            // of 1.4 becomes 1 and adds 0.
            float battleRate = gameManager.GetComponent<GuideDetailManager>().BattleExp;
            if (battleRate > 1.0f)
            {
                battleRate = 1.0f;
            }
            gameManager.GetComponent<TextManager>().TextEnable(GAMESTATE.MENU, BattleResultTxt, TEXTMODE.LOW,
                                                               BattleResultTexLis, BattleResultNameTex,
                                                               BattleResultBackTex, BattleResultColor,
                                                               BattleResultColor, false, BounusEXP, CollectBounus,
                                                               battleRate);
            // This block runs on every frame that meets the condition above, and each run adds the
            // experience.
            gameManager.GetComponent<DataManager>().ExperiencePoint 
                                                         += Mathf.RoundToInt((BounusEXP + CollectBounus) * (1.0f - battleRate));
            gameManager.GetComponent<TextManager>().ForceNext();
        }

        // Leaving battle clears battleStart, so the next entry to battle re-runs ButtleInitialize.
        if (gameState != GAMESTATE.BATTLE && gameState != GAMESTATE.BATTLE_SPINNER)
        {
            battleStart = false;
            return;
        }

        // battle
        if (!battleStart)
        {
            ButtleInitialize();
        }
        // EndFase runs before a new phase starts, so dead units are dropped and turnIndex is
        // corrected before it is used.
        CheckBT(); 
        EndFase();

        // Starts at most one phase per frame, and only while both sides still have units.
        if (!actionStart && isAnyLeft(EnemyList) && isAnyLeft(GBacteriaList))
        {
            switch (battleState)
            {
                case UNITACTION.ATTACK:
                    AttackFase();
                    break;

                case UNITACTION.DAMAGE:
                    DamageFase();
                    break;

                case UNITACTION.RECOVERY:
                    RecoveryFase();
                    break;

                case UNITACTION.PLAYER_ATTACK:
                    PlayerAttackFase();
                    break;

            }
            actionStart = true;
        }
        if (battleState == UNITACTION.DEATH)
        {
            // isYouLoose and isYouWin also need DeadManList empty, so the outcome waits until
            // every death has finished and been destroyed.
            if (isYouLoose())
            {
                gameManager.GetComponent<GameManager>().EventStateMachine(EVENTSTATE.NOEVENT);
                BattleSpinnerManager.GetComponent<SpinnerManager>().GameOverDelete();
                battleState = UNITACTION.LAST;
                BattleLog.GetComponent<BattleLogManager>().EndLog();
                ResetList();
            }
            else if (isYouWin())
            {
                gameManager.GetComponent<GameManager>().EventStateMachine(EVENTSTATE.NOEVENT);
                BattleSpinnerManager.GetComponent<SpinnerManager>().ExternalButtonAction(GAMESTATE.BATTLE_RESULT);
                battleState = UNITACTION.LAST;
                BattleLog.GetComponent<BattleLogManager>().EndLog();
                ResetList();
            }
            // Pushing turnIndex to the end makes EndFase take its round-over branch on later
            // frames, which leaves battleState alone once it is LAST.
            turnIndex = SpeedSortList.Count;
        }
	}
    /// <summary>
    /// Applies the player's medicine with power 0 to every enemy and then to every bacterium,
    /// logging each side's mean effect with integer division. Example: effects 7 and 4 on two
    /// enemies log 11 / 2 = 5. Update calls this only while both lists are non-empty, so neither
    /// division is by zero.
    /// </summary>
    void PlayerAttackFase()
    {
        int dmg = 0;
        for (int i = 0; i < EnemyList.Count; i++)
        {
            dmg += EnemyList[i].GetComponent<CharacterBase>().EffectThis(0, medicinePlayerUsed);
        }
        dmg /= EnemyList.Count;
        BattleLog.GetComponent<BattleLogManager>().LogSet(battleState, medicinePlayerUsed, EnemyOfficialName, dmg, true);

        dmg = 0;
        for (int i = 0; i < GBacteriaList.Count; i++)
        {
            dmg += GBacteriaList[i].GetComponent<CharacterBase>().EffectThis(0, medicinePlayerUsed);
        }
        dmg /= GBacteriaList.Count;
        BattleLog.GetComponent<BattleLogManager>().LogSet(UNITACTION.FRIEND_DAMAGE, medicinePlayerUsed, FriendOfficialName, dmg, false);
    }

    /// <summary>
    /// Starts the attack of the unit at turnIndex; the target and damage are resolved later in
    /// DamageFase.
    /// </summary>
    void AttackFase()
    {
        SpeedSortList[turnIndex].GetComponent<CharacterBase>().ActionAwake(UNITACTION.ATTACK);

        BattleLog.GetComponent<BattleLogManager>().LogSet(battleState, medicinePlayerUsed,
                                                          SpeedSortList[turnIndex].GetComponent<CharacterBase>().Name, 555,
                                                          SpeedSortList[turnIndex].GetComponent<CharacterBase>().isEnemy);
    }
    /// <summary>
    /// The acting unit hits the other side: an enemy picks a bacterium and a bacterium picks an
    /// enemy. Damage comes from the target's EffectThis, called with the attacker's POWER and
    /// MEDICINE.BACTERIA.
    /// </summary>
    void DamageFase()
    {
        bool isEnemy = SpeedSortList[turnIndex].GetComponent<CharacterBase>().isEnemy;
        int selectIndex = SelectCharacter(!isEnemy);
        int damage;

        if (isEnemy)
        {
            damage = GBacteriaList[selectIndex].GetComponent<CharacterBase>().EffectThis(SpeedSortList[turnIndex].
                                                                                         GetComponent<CharacterBase>().POWER, MEDICINE.BACTERIA);
            BattleLog.GetComponent<BattleLogManager>().LogSet(battleState, medicinePlayerUsed, GBacteriaList[selectIndex].GetComponent<CharacterBase>().Name, damage, false);
        }
        else
        {
            damage = EnemyList[selectIndex].GetComponent<CharacterBase>().EffectThis(SpeedSortList[turnIndex].
                                                                                         GetComponent<CharacterBase>().POWER, MEDICINE.BACTERIA);
            BattleLog.GetComponent<BattleLogManager>().LogSet(battleState, medicinePlayerUsed, EnemyList[selectIndex].GetComponent<CharacterBase>().Name, damage, true);
        }   

    }
    /// <summary>
    /// Applies the player's medicine with power 0 to the selected bacterium, or to a random one if
    /// none is selected.
    /// </summary>
    void RecoveryFase()
    {
        int selectIndex = SelectCharacter(false);
        int damage = GBacteriaList[selectIndex].GetComponent<CharacterBase>().EffectThis(0, medicinePlayerUsed);
        BattleLog.GetComponent<BattleLogManager>().LogSet(battleState, medicinePlayerUsed, GBacteriaList[selectIndex].GetComponent<CharacterBase>().Name, damage, false);
    }
    /// <summary>
    /// First drops units that can no longer attack from the turn order. Each removal before
    /// turnIndex shifts it down so it still names the same unit: turnIndex 3 with index 1 removed
    /// becomes 2. Next, it moves fallen units into DeadManList and destroys those whose death has
    /// finished. If turns remain, every unit gets TurnEnd. Otherwise the round is over: the state
    /// becomes NONE or DEATH, and a BATTLE_EFFECT event is cleared so the player can command again.
    /// </summary>
    void EndFase()
    {
        for (int i = 0; i < SpeedSortList.Count; i++)
        {
            if (!SpeedSortList[i].GetComponent<CharacterBase>().CanAttack())
            {
                if (i < turnIndex)
                {
                    turnIndex--;
                }
                SpeedSortList.RemoveAt(i);
                // Steps back after RemoveAt so the element shifted into slot i is checked too.
                i--;
            }
        }
        RemoveDeth(EnemyList);
        RemoveDeth(GBacteriaList);

        for (int i = 0; i < DeadManList.Count; i++)
        {
            if (DeadManList[i].GetComponent<CharacterBase>().Deth())
            {
                Destroy(DeadManList[i]);
                DeadManList.RemoveAt(i);
                i--;
            }
        }

        if (turnIndex < SpeedSortList.Count)
        {
            for (int i = 0; i < SpeedSortList.Count; i++)
            {
                SpeedSortList[i].GetComponent<CharacterBase>().TurnEnd();
            }
            // An emptied side switches to DEATH even mid-round.
            if (!isAnyLeft(EnemyList) || !isAnyLeft(GBacteriaList))
            {
                battleState = UNITACTION.DEATH;
            }

        }
        else
        {
            if (battleState != UNITACTION.LAST)
            {
                if (!isAnyLeft(EnemyList) || !isAnyLeft(GBacteriaList))
                {
                    battleState = UNITACTION.DEATH;
                }
                else
                {
                    battleState = UNITACTION.NONE;
                }
            }

            if (gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.BATTLE_EFFECT)
            {
                gameManager.GetComponent<GameManager>().EventStateMachine(EVENTSTATE.NOEVENT);
            }
        }
    }

    /// <summary>
    /// Each unit that can no longer attack is logged as dead and moved from its side list to
    /// DeadManList.
    /// </summary>
    void RemoveDeth(List<GameObject> unilis)
    {
        for (int i = 0; i < unilis.Count; i++)
        {
            if (!unilis[i].GetComponent<CharacterBase>().CanAttack())
            {
                BattleLog.GetComponent<BattleLogManager>().LogSet(UNITACTION.DEATH, medicinePlayerUsed,
                                                                  unilis[i].GetComponent<CharacterBase>().Name, 500,
                                                                  unilis[i].GetComponent<CharacterBase>().isEnemy);
                DeadManList.Add(unilis[i]);
                unilis.RemoveAt(i);
                i--;
            }
        }
    }
    /// <summary>
    /// Ignored when no phase is running. RECOVERY and PLAYER_ATTACK go to ATTACK without moving
    /// turnIndex, so the fastest unit acts next. Only DAMAGE advances to the next unit. For any
    /// other state, battleState is unchanged, but actionStart is still cleared.
    /// </summary>
    public void ChangePhase()
    {
        if (!actionStart)
        {
            return;
        }
        switch (battleState)
        {
            case UNITACTION.ATTACK:
                battleState = UNITACTION.DAMAGE;
                break;
           
            case UNITACTION.RECOVERY:
            case UNITACTION.PLAYER_ATTACK:
                battleState = UNITACTION.ATTACK;
                break;

            case UNITACTION.DAMAGE:
                battleState = UNITACTION.ATTACK;
                turnIndex++;
                break;
        }
        Debug.Log("fa" + battleState);
        actionStart = false;
    }

    public void ListAllSelectClear()
    {
        for (int i = 0; i < SpeedSortList.Count; i++)
        {
            SpeedSortList[i].GetComponent<CharacterBase>().SelectedFlag = false;
        }
    }

    /// <summary>
    /// Returns the first unit with SelectedFlag set, or -1 if there is none.
    /// </summary>
    int InSelectedCharacter(List<GameObject> unilis )
    {
        for (int i = 0; i < unilis.Count; i ++)
        {
            if (unilis[i].GetComponent<CharacterBase>().SelectedFlag == true)
            {
                return i;
            }
        }
        return -1;
    }
    int SelectedCharacter(bool wantenemy)
    {
        if (wantenemy)
        {
            return InSelectedCharacter(EnemyList);
        }
        else
        {
          return InSelectedCharacter(GBacteriaList);
        }
    }

    /// <summary>
    /// Uses the player's selected target if there is one, otherwise a random index; the integer
    /// Random.Range excludes its max, giving 0..Count-1.
    /// </summary>
    int SelectCharacter(bool wantenemy)
    {
        int res = SelectedCharacter(wantenemy);
        if (res < 0)
        {
            if (wantenemy)
            {
                res = Random.Range(0, EnemyList.Count);
            }
            else
            {
                res = Random.Range(0, GBacteriaList.Count);
            }
        }
        return res;
    }

    bool isAnyLeft(List<GameObject> somelist)
    {
        if (somelist.Count != 0)
        {
            return true;
        }
        return false;
    }
    void ResetList()
    {
        for (int i = 0; i < EnemyList.Count; i++)
        {
            if (EnemyList[i] != null)
            {
                Destroy(EnemyList[i]);
            }
        }
        EnemyList.Clear();

        for (int i = 0; i < GBacteriaList.Count; i++)
        {
            if (GBacteriaList[i] != null)
            {
                Destroy(GBacteriaList[i]);
            }
        }
        GBacteriaList.Clear();
        SpeedSortList.Clear();
    }
    /// <summary>
    /// True only once no enemies remain and no dying units are still pending.
    /// </summary>
    public bool isYouWin()
    {
        return !(isAnyLeft(EnemyList) || isAnyLeft(DeadManList));
    }

    public bool isYouLoose()
    {
        return !(isAnyLeft(GBacteriaList) || isAnyLeft(DeadManList));
    }

    public bool AllUnitStateNone()
    {
        for (int i = 0; i < SpeedSortList.Count; i++)
        {
            if (SpeedSortList[i].GetComponent<CharacterBase>().ActionState != UNITACTION.NONE)
            {
                return false;
            }
        }
        return true;
    }

    public void CommandNoAction()
    {
        TurnInitialize();
    }

    public void Commandvaccine()
    {
        TurnInitialize();
    }

    public void CommandTreatment()
    {
        TurnInitialize();
    }

    public void CommandEscape()
    {
    }

    /// <summary>
    /// Destroys any units left from the previous battle, then instantiates each enemy entry and
    /// replaces the entry with its instance. Next it builds the bacteria, sorts all units by speed,
    /// resets the log and marks the battle started. BounusEXP is added to here, not reset.
    /// </summary>
    public void ButtleInitialize()
    {
        // dead and battle refresh
        for (int i = 0; i < SpeedSortList.Count; i++)
        {
            Destroy(SpeedSortList[i].gameObject);
        }
        SpeedSortList.Clear();

        // enemy
        for (int i = 0; i < EnemyList.Count; i++)
        {
            SpeedSortList.Add(Instantiate(EnemyList[i]) as GameObject);
            
            // SpeedSortList was just cleared, so index i is the enemy instance added on this pass.
            EnemyList[i] = SpeedSortList[i];
            EnemyList[i].GetComponent<CharacterBase>().initialize();
            EnemyList[i].GetComponent<CharacterBase>().RePosition(EnemyList.Count, i);

            BounusEXP += EnemyList[i].GetComponent<CharacterBase>().EXP;
        }

        // friend
        int bacterNum = gameManager.GetComponent<DataManager>().BacteriaNum;
        GBacteriaList.Clear();
        // The loop is inclusive, so BacteriaNum 2 creates three bacteria at levels 0, 1 and 2.
        for (int i = 0; i <= bacterNum; i ++)
        {
            SpeedSortList.Add(Instantiate(GBacteriaPrefabList[i]) as GameObject);
            // Bacteria sit after all enemies in SpeedSortList, hence the EnemyList.Count offset.
            GBacteriaList.Add(SpeedSortList[i + EnemyList.Count]);

            GBacteriaList[i].GetComponent<CharacterBase>().SetParameterByLevel(i);
            GBacteriaList[i].GetComponent<CharacterBase>().initialize();
            GBacteriaList[i].GetComponent<CharacterBase>().RePosition(bacterNum + 1, i);
            
            for (int j = 0; j < FriendWeakDamageLis.Count; j++)
            {
                GBacteriaList[i].GetComponent<CharacterBase>().CanEffectMedicine.Add(FriendWeakMediLis[j]);
            }

            for (int j = 0; j < FriendWeakDamageLis.Count; j++)
            {
                GBacteriaList[i].GetComponent<CharacterBase>().MedicineDamege.Add(FriendWeakDamageLis[j]);
            }
        }
        // Comparing i2 to i1 sorts by descending SPEED, so the fastest unit gets turnIndex 0.
        SpeedSortList.Sort((i1, i2) => i2.GetComponent<CharacterBase>().SPEED.CompareTo(i1.GetComponent<CharacterBase>().SPEED));

        BattleLog.GetComponent<BattleLogManager>().BattleStartIni();
        BattleLog.GetComponent<BattleLogManager>().LogSet("Battle Start!!");
        // Counts the battle on the DataManager attached to this same object.
        GetComponent<DataManager>().BattleNum++;
        CollectBounus = 0;
        battleStart = true;
    }

    public void TurnInitialize()
    {
        gameManager.GetComponent<GameManager>().EventStateMachine(EVENTSTATE.BATTLE_EFFECT);
        // Restarts the round at the fastest unit; the event state stays BATTLE_EFFECT until
        // EndFase finds the round over.
        turnIndex = 0;
        actionStart = false;
    }

    public void PlayerAction(UNITACTION atype, MEDICINE medi)
    {
        TurnInitialize();
        // Set after TurnInitialize, so the next Update starts the chosen phase with this medicine.
        battleState = atype;
        medicinePlayerUsed = medi;
    }

    /// <summary>
    /// Copies each element into lists this object owns, so later changes to the caller's lists do
    /// not touch the stored ones. bcb and bcc choose which TextEnable overload CheckBT uses.
    /// </summary>
    public void CopyAssets(List<Texture2D> btl, List<TextAsset> bttl, List<TEXTMODE> bm, List<Texture2D> bnb,
                            List<Texture2D> btb, List<Color> bnc, List<Color> btc, bool bcb, bool bcc)
    {
        beforeTexList.Clear();
        for (int i = 0; i < btl.Count; i ++)
        {
            beforeTexList.Add(btl[i]);
        }

        beforeTexts.Clear();
        for (int i = 0; i < bttl.Count; i++)
        {
            beforeTexts.Add(bttl[i]);
        }

        beforeMode.Clear();
        for (int i = 0; i < bm.Count; i++)
        {
            beforeMode.Add(bm[i]);
        }

        beforenamebox.Clear();
        for (int i = 0; i < bnb.Count; i++)
        {
            beforenamebox.Add(bnb[i]);
        }

        beforetexbox.Clear();
        for (int i = 0; i < btb.Count; i++)
        {
            beforetexbox.Add(btb[i]);
        }

        beforenamecolor.Clear();
        for (int i = 0; i < bnc.Count; i++)
        {
            beforenamecolor.Add(bnc[i]);
        }

        beforetexcolor.Clear();
        for (int i = 0; i < btc.Count; i++)
        {
            beforetexcolor.Add(btc[i]);
        }

        beforeChangeBox = bcb;
        beforeChangeColor = bcc;
    }

    public void ReReadBeforeTexts()
    {
        nowIndex = 0;
    }
    /// <summary>
    /// Starts playback from the given index; an index past the end plays nothing and is reset on
    /// the first CheckBT after stored texts exist.
    /// </summary>
    public void ReReadBeforeTexts(int index)
    {
        nowIndex = index;
    }

    /// <summary>
    /// Plays one stored text per frame while no event is running. The overload is chosen by the box
    /// and colour flags, and their lists must hold an entry at nowIndex. After the last text,
    /// nowIndex returns to -1.
    /// </summary>
    void CheckBT()
    {
        if (nowIndex < 0)
        {
            return;
        }
        if (nowIndex >= 0 && nowIndex < beforeTexts.Count && 
            gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.NOEVENT)
        {
            if (!beforeChangeBox)
            {
                if (!beforeChangeColor)
                {
                    gameManager.GetComponent<TextManager>().TextEnable(gameState, beforeTexts[nowIndex], 
                        beforeMode[nowIndex], beforeTexList, false);
                }
                else
                {
                    gameManager.GetComponent<TextManager>().TextEnable(gameState, beforeTexts[nowIndex], 
                        beforeMode[nowIndex], beforeTexList, beforenamecolor[nowIndex], beforetexcolor[nowIndex], false);
                }
            }
            else
            {
                if (!beforeChangeColor)
                {
                    gameManager.GetComponent<TextManager>().TextEnable(gameState, beforeTexts[nowIndex], 
                        beforeMode[nowIndex], beforeTexList, beforenamebox[nowIndex], beforetexbox[nowIndex], false);
                }
                else
                {
                    gameManager.GetComponent<TextManager>().TextEnable(gameState, beforeTexts[nowIndex], 
                        beforeMode[nowIndex], beforeTexList, beforenamebox[nowIndex], beforetexbox[nowIndex], 
                        beforenamecolor[nowIndex], beforetexcolor[nowIndex], false);
                }
            }
            nowIndex ++;
            if (nowIndex >= beforeTexts.Count)
            {
                nowIndex = -1;
            }
        }
    }

}
