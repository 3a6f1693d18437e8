/*
 * A battle unit drawn with immediate-mode GUI. It holds base stats, an HP gauge, status property
 * icons with turn limits, and an action state that drives short animations. FixedUpdate runs
 * InUpdate, which plays the current action's animation and eases the displayed HP toward the real
 * HP. OnGUI draws the card, the gauges and the icons. Damage and medicine calls change gageHP and
 * start an animation through ActionAwake. When an attack, damage or recovery animation ends, it
 * calls BattleManager.ChangePhase. initialize must run before drawing, because it lays out every
 * rect and fills both HP counters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterBase : BaseButton
{

    public Texture2D HPFrame;
    public Texture2D HPgage;
    public Texture2D HPgageUnder;

    public Texture2D CheckMark;

    /// <summary>
    /// HP is the maximum; the current value lives in gageHP.
    /// </summary>
    public int HP;
    public int POWER;
    public int SP_POWER;
    public int SPEED;
    public int DEFFENCE;
    public int SP_DEFFENCE;
    public int LUCK;
    public int LEVEL;
    public int EXP;

    public float BLANK_PER;

    public bool isEnemy;
    public string Name;
    public ENEMY_TYPE CharaType;
    private bool selectedFlag;

    public bool SelectedFlag
    {
        get { return selectedFlag; }
        set { selectedFlag = value; }
    }

    /// <summary>
    /// gageHP is the real current HP, clamped to 0..HP. tempHP trails it by one point per tick, so
    /// the under-gauge shows HP just lost.
    /// </summary>
    private int tempHP;
    private int gageHP;
    private Rect hpframeDrawRect;
    private Rect hpgageDrawRect;
    /// <summary>
    /// The fraction of alpha removed per tick during the death fade.
    /// </summary>
    private float alphaSpeed;
    private float effectTime;
    /// <summary>
    /// The Time.time at which ActionAwake started the current animation; every animation measures
    /// its phases from it.
    /// </summary>
    private float effectStartTime;
    private UNITACTION actionState;
    public UNITACTION ActionState
    {
        get { return actionState; }
        set { actionState = value; }
    }

    public List<PROPERTY> CharacterProperty = new List<PROPERTY>();
    public List<MEDICINE> CanEffectMedicine = new List<MEDICINE>();
    /// <summary>
    /// Indexed by the value WeekToleranceCheker returns in EffectThis. Each entry is added to
    /// gageHP, so a negative entry damages and a positive one heals.
    /// </summary>
    public List<int> MedicineDamege = new List<int>();

    /// <summary>
    /// Stat tables indexed by level values from DataManager in SetParameterByLevel.
    /// </summary>
    public List<int> HPList = new List<int>();
    public List<int> POWERList = new List<int>();
    public List<int> SP_POWERList = new List<int>();
    public List<int> SPEEDList = new List<int>();
    public List<int> DEFFENCEList = new List<int>();
    public List<int> SP_DEFFENCEList = new List<int>();

    /// <summary>
    /// propertyRectList, propertyLimitList, PropertyTex and CharacterProperty are read by the same
    /// index, and TurnEnd removes that index from all four together.
    /// </summary>
    private List<Rect> propertyRectList = new List<Rect>();
    private List<int> propertyLimitList = new List<int>();

    private List<Texture2D> PropertyTex = new List<Texture2D>();

    /// <summary>
    /// The rect actually drawn, which animations move and resize; bottomDrawRect is the rest
    /// position it snaps back to.
    /// </summary>
    private Rect actualRect;
    /// <summary>
    /// Its alpha fades to 0 on death, and Deth tests for exactly 0.
    /// </summary>
    private Color guiColor;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Logic runs per physics step, so the per-tick amounts (HP easing, fade, movement) are counted
    /// in fixed steps, not frames.
    /// </summary>
    private void FixedUpdate()
    {
        InUpdate();
    }

    private void OnGUI()
    {
        InGUI();
    }

    /// <summary>
    /// Sizes the card to a square of Screen.width/4.5. The HP frame is 1/8 of the card's height at
    /// a 7:1 aspect, and the gauge has the same height at 5:1. With a 900 px wide screen: card 200,
    /// frame 25×175, gauge 125 wide.
    /// </summary>
    public override void initialize()
    {
        effectTime = 1f;
        // A full fade from alpha 1 takes 50 ticks.
        alphaSpeed = 0.02f;

        base.initialize();
        //座標設定
        bottomDrawRect = new Rect(0, 0, Screen.width / 4.5f, Screen.width / 4.5f);
        hpframeDrawRect.height = bottomDrawRect.height / 8;
        hpframeDrawRect.width = hpframeDrawRect.height * 7;
        hpgageDrawRect.height = hpframeDrawRect.height;
        hpgageDrawRect.width = hpgageDrawRect.height * 5;

        // An enemy's bottom edge sits at one third of the screen height; an ally's sits one gap
        // (Screen.width / BLANK_PER) above two thirds.
        if (isEnemy)
        {
            bottomDrawRect.y = Screen.height / 3 - bottomDrawRect.height;
        }
        else
        {
            bottomDrawRect.y = 2 * Screen.height / 3 - (bottomDrawRect.height) - (Screen.width / BLANK_PER);
        }

        propertyRectList.Clear();
        propertyLimitList.Clear();

        for (int k = 0; k < CharacterProperty.Count; k++)
        {
            // Each starting property takes its icon from CharacerManager.PropertyTex, indexed by
            // the enum value.
            PropertyTex.Add(gameManager.GetComponent<CharacerManager>().PropertyTex[(int)CharacterProperty[k]]);
        }

        for (int k = 0; k < PropertyTex.Count; k++)
        {

            propertyRectList.Add(new Rect(0, bottomDrawRect.y, hpframeDrawRect.height * 2, hpframeDrawRect.height * 2));
            // Starting properties get a limit of 10000, so TurnEnd removes them only after 10000
            // calls.
            propertyLimitList.Add(10000);
        }

        // The frame and gauge sit along the bottom edge of the card.
        hpframeDrawRect.y = bottomDrawRect.yMax - hpframeDrawRect.height;
        hpgageDrawRect.y = hpframeDrawRect.y;

        actualRect.width = bottomDrawRect.width;
        actualRect.height = bottomDrawRect.height;
        actualRect.y = bottomDrawRect.y;
        actualRect.x = bottomDrawRect.x;


        // Both counters start full, so the gauge shows no pending change.
        gageHP = HP;
        tempHP = HP;

        guiColor = new Color(1f, 1f, 1f, 1f);

        if (isEnemy)
        {
            // Marks this enemy type as met in DataManager.Encounted, indexed by CharaType.
            gameManager.GetComponent<DataManager>().Encounted[(int)CharaType] = true;
        }
    }

    /// <summary>
    /// Only one action animation runs at a time. The death branch fires only when no other action
    /// is running and the unit is still visible, so a killing hit plays its damage shake before the
    /// fade starts.
    /// </summary>
    public override void InUpdate()
    {
        base.InUpdate();

        if (actionState == UNITACTION.ATTACK)
        {
            AttackAction();
        }
        else if (actionState == UNITACTION.DAMAGE)
        {
            DamageAction();
        }
        else if (actionState == UNITACTION.RECOVERY)
        {
            RecoveryAction();
        }
        else if (actionState == UNITACTION.DEATH)
        {
            DethAction();
        }
        else if ( gageHP <= 0 && guiColor.a > 0)
        {
            ActionAwake(UNITACTION.DEATH);
        }

        // The displayed HP moves one point per tick toward the real HP; for example, going from 50
        // to 30 takes 20 ticks.
        if (tempHP != gageHP)
        {
            if (tempHP - gageHP > 0)
            {
                tempHP--;
            }
            else
            {
                tempHP++;
            }
        }
    }

    public override void InGUI()
    {
        base.InGUI();
    }

    /// <summary>
    /// Each bar's width is the gauge width times its fraction of max HP. With HP 100, tempHP 60 and
    /// gageHP 40, the under-bar is 60% wide and the gauge 40%, which exposes the last loss in
    /// HPgageUnder.
    /// </summary>
    public override void DrawTex(bool onoff)
    {
        // GUI.color tints everything drawn after it, so the death fade applies to the card, the
        // bars and the icons.
        GUI.color = guiColor;

        Rect _tempRect = new Rect(
            hpgageDrawRect.x, hpgageDrawRect.y,
            (hpgageDrawRect.width) * ((float)tempHP / HP), hpgageDrawRect.height);

        Rect _gageRect = new Rect(
            hpgageDrawRect.x, hpgageDrawRect.y,
            (hpgageDrawRect.width) * ((float)gageHP / HP), hpgageDrawRect.height);

        GUI.DrawTexture(actualRect, bottom);

        if (selectedFlag)
        {
            // The check mark is drawn at the rest rect, so it stays still while the card shakes.
            GUI.DrawTexture(bottomDrawRect, CheckMark);
        }

        GUI.DrawTexture(_tempRect, HPgageUnder);
        GUI.DrawTexture(_gageRect, HPgage);
        GUI.DrawTexture(hpframeDrawRect, HPFrame);

        for (int k = 0; k < PropertyTex.Count; k++)
        {
            GUI.DrawTexture(propertyRectList[k], PropertyTex[k]);
        }

    }

    /// <summary>
    /// A tap counts only when the same finger begins and ends on the card. Touch y is flipped
    /// because touch positions start at the bottom of the screen, while GUI positions start at the
    /// top.
    /// </summary>
    public override void TouchAction()
    {

        for (int k = 0; k < Input.touchCount; k++)
        {
            Touch tch = Input.GetTouch(k);
            Vector2 pos = tch.position;
            pos.y = Screen.height - pos.y;
            if (isPush(pos))
            {
                if (tch.phase == TouchPhase.Began)
                {
                    pushFlag = true;
                    fingerID = tch.fingerId;
                }

                if (tch.phase == TouchPhase.Ended && pushFlag && fingerID == tch.fingerId)
                {
                    pushFlag = false;
                    ButtonAction();
                }
            }
            else
            {
                // Moving the tracking finger off the card cancels the press.
                if (fingerID == tch.fingerId)
                {
                    pushFlag = false;
                }
            }

        }
    }

    /// <summary>
    /// The first tap clears every selection through BattleManager and selects this unit. A second
    /// tap deselects it, and for an enemy it first opens the detail view.
    /// </summary>
    protected virtual void ButtonAction()
    {
        if (!selectedFlag)
        {

            gameManager.GetComponent<BattleManager>().ListAllSelectClear();
            selectedFlag = true;
        }
        else
        {
            if (isEnemy)
            {
                gameManager.GetComponent<GuideDetailManager>().ShowDetail(gameObject);

            }
            selectedFlag = false;
        }

    }

    /// <summary>
    /// Lowers alpha by alphaSpeed each tick, floored at 0. The state stays DEATH, so this keeps
    /// running after the fade ends.
    /// </summary>
    protected virtual void DethAction()
    {
        float _alpha = guiColor.a - alphaSpeed;
        if (_alpha < 0)
        {
            _alpha = 0;
        }

        guiColor = new Color(1, 1, 1, _alpha);
    }

    /// <summary>
    /// For effectTime seconds, the card jitters up to 5 px on each axis around its rest position.
    /// Then it snaps back, returns to NONE and advances the battle phase.
    /// </summary>
    protected virtual void DamageAction()
    {
        if (Time.time < effectStartTime + effectTime)
        {
            actualRect.y = bottomDrawRect.y + UnityEngine.Random.Range(-5f, 5f);
            actualRect.x = bottomDrawRect.x + UnityEngine.Random.Range(-5f, 5f);
        }
        else
        {
            actualRect.y = bottomDrawRect.y;
            actualRect.x = bottomDrawRect.x;
            actionState = UNITACTION.NONE;
            gameManager.GetComponent<BattleManager>().ChangePhase();
        }
    }

    protected virtual void AttackAction()
    {
        // The step is 1/60 of the card height per tick. An enemy moves down the screen and an ally
        // moves up, each toward the other side.
        float _dif = bottomDrawRect.height / 60;

        if (!isEnemy)
        {
            _dif *= -1;
        }


        // The card advances for the first quarter of effectTime and retreats 1.2 times as fast for
        // the second quarter. At half of effectTime it snaps back and the phase advances.
        if (Time.time < effectStartTime + effectTime / 4)
        {
            actualRect.y += _dif;
        }
        else if (Time.time < effectStartTime + effectTime / 2)
        {
            actualRect.y -= _dif * 1.2f;
        }
        else
        {

            actualRect.y = bottomDrawRect.y;
            actionState = UNITACTION.NONE;
            gameManager.GetComponent<BattleManager>().ChangePhase();
        }
    }

    /// <summary>
    /// Pulses twice. During the first and third quarters, the card grows by 1/120 of its height on
    /// each side per tick; during the second and fourth, it shrinks by the same step. After
    /// effectTime it resets to the rest rect and advances the phase.
    /// </summary>
    protected virtual void RecoveryAction()
    {
        float _dif = bottomDrawRect.height / 120;

        if (Time.time < effectStartTime + effectTime / 4
            || (Time.time >= effectStartTime + effectTime / 2 && Time.time < effectStartTime + 3 * effectTime / 4)
        )
        {
            actualRect.y -= _dif;
            actualRect.x -= _dif;
            actualRect.width += _dif * 2;
            actualRect.height += _dif * 2;
        }
        else if (
            (Time.time >= effectStartTime + effectTime / 4 && Time.time < effectStartTime + effectTime / 2) ||
            (Time.time >= effectStartTime + 3 * effectTime / 4 && Time.time < effectStartTime + effectTime)
        )
        {
            actualRect.y += _dif;
            actualRect.x += _dif;
            actualRect.width -= _dif * 2;
            actualRect.height -= _dif * 2;
        }
        else if (Time.time >= effectStartTime + effectTime)
        {
            actualRect.y = bottomDrawRect.y;
            actualRect.x = bottomDrawRect.x;
            actualRect.width = bottomDrawRect.width;
            actualRect.height = bottomDrawRect.height;

            actionState = UNITACTION.NONE;
            gameManager.GetComponent<BattleManager>().ChangePhase();
        }
    }

    /// <summary>
    /// Adds a property with its turn limit, appending to all four lists together. The new icon goes
    /// one frame-height to the right of the last icon, or at the card's corner if there are none.
    /// Icons added here are one frame-height square, half the size of the starting icons.
    /// </summary>
    public void SetProperty(PROPERTY pro, int limit)
    {
        CharacterProperty.Add(pro);
        PropertyTex.Add(gameManager.GetComponent<CharacerManager>().PropertyTex[(int)pro]);
        propertyLimitList.Add(limit);
        if (propertyRectList.Count > 0)
        {
            propertyRectList.Add(new Rect(
                propertyRectList[propertyRectList.Count - 1].x + hpframeDrawRect.height,
                propertyRectList[0].y,
                hpframeDrawRect.height,
                hpframeDrawRect.height
            ));
        }
        else
        {
            propertyRectList.Add(new Rect(bottomDrawRect.x, bottomDrawRect.y, hpframeDrawRect.height, hpframeDrawRect.height));
        }

    }

    /// <summary>
    /// Centres allnum cards, with this card in slot num: x = width/2 − (allnum/2 − num) ×
    /// cardWidth. With a 900 px wide screen, 200 px cards and allnum 3, slots 0, 1 and 2 land at x
    /// 150, 350 and 550.
    /// </summary>
    public void RePosition(int allnum, int num)
    {
        bottomDrawRect.x = Screen.width / 2 - (allnum / 2.0f - num) * bottomDrawRect.width;
        actualRect.x = bottomDrawRect.x;
        actualRect.y = bottomDrawRect.y;
        actualRect.width = bottomDrawRect.width;
        actualRect.height = bottomDrawRect.height;

        // The HP frame is right-aligned on the card, and the gauge starts one frame-height inside
        // it.
        hpframeDrawRect.x = bottomDrawRect.xMax - hpframeDrawRect.width;
        hpgageDrawRect.x = hpframeDrawRect.x + hpframeDrawRect.height;

        for (int k = 0; k < PropertyTex.Count; k++)
        {
            Rect _temp = propertyRectList[k];
            // Icons are laid side by side from the card's left edge, each offset by its own width.
            _temp.x = bottomDrawRect.x + propertyRectList[k].width * k;
            propertyRectList[k] = _temp;
        }
    }

    public void ActionAwake(UNITACTION state)
    {
        // Restarts the animation clock that all action animations time against.
        effectStartTime = Time.time;
        actionState = state;
    }

    /// <summary>
    /// Normal attacks use DEFFENCE and bacteria attacks use SP_DEFFENCE, both through
    /// CharacerManager.CalDamage. A vaccine takes HP/1.5 regardless of defence; for example, HP 90
    /// loses 60. Any other type leaves HP unchanged but still plays the damage animation.
    /// </summary>
    public virtual void AttackThis(int attack, ATTACKTYPE atype)
    {
        switch (atype)
        {
            case ATTACKTYPE.NOMAL:
                gageHP -= CalDamage(DEFFENCE, attack);
                break;

            case ATTACKTYPE.BACTERIA:
                gageHP -= CalDamage(SP_DEFFENCE, attack);
                break;

            case ATTACKTYPE.VACCINE:
                gageHP -= (int)(HP / 1.5f);
                break;
        }

        if (gageHP < 0)
        {
            gageHP = 0;
        }

        ActionAwake(UNITACTION.DAMAGE);
    }

    public virtual int EffectThis(int attack, MEDICINE atype)
    {
        int _check = gameManager.GetComponent<CharacerManager>().WeekToleranceCheker(CanEffectMedicine, atype);

        // If a damage or recovery animation is still running, the displayed HP snaps to the real
        // value first, so the comparison below sees only this medicine's change.
        if (actionState == UNITACTION.DAMAGE || actionState == UNITACTION.RECOVERY)
        {
            tempHP = gageHP;
        }

        int _rtn;
        // A match (index ≥ 0) uses the fixed MedicineDamege entry; otherwise the CalDamage result
        // from DEFFENCE is added to gageHP.
        if (_check >= 0)
        {
            _rtn = GageHPAjuster(MedicineDamege[_check]);
        }
        else
        {
            _rtn = GageHPAjuster(CalDamage(DEFFENCE, attack));
        }
        

        // Real HP below the displayed HP means a loss and picks the damage animation; a gain or no
        // change picks recovery.
        if (tempHP - gageHP > 0)
        {
            ActionAwake(UNITACTION.DAMAGE);
        }
        else
        {
            ActionAwake(UNITACTION.RECOVERY);
        }
        Debug.Log("mark" + _rtn + actionState);
        // Returns the change before clamping, not the HP actually gained or lost.
        return _rtn;
    }

    public virtual void SpecialEffect(MEDICINE mtype)
    {

    }

    protected int CalDamage(int def, int att)
    {
        return gameManager.GetComponent<CharacerManager>().CalDamage(def, att, LUCK);
    }

    /// <summary>
    /// Heals a fraction of max HP, capped at HP. For example, with HP 80, arg 0.25 and gageHP 70,
    /// the total of 90 is capped to 80.
    /// </summary>
    protected void Recovery(float arg)
    {
        int _temp = gageHP + (int)(HP * arg);

        if (_temp > HP)
        {
            gageHP = HP;
        }
        else
        {
            gageHP = _temp;
        }
    }

    public bool CanAttack()
    {
        if (gageHP > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A unit counts as dead only when its HP is 0 and the fade has fully finished, so it stays on
    /// screen during DethAction.
    /// </summary>
    public bool Deth()
    {
        return (!CanAttack() && guiColor.a == 0);
    }

    /// <summary>
    /// Counts down each property's limit. When a limit drops below 1, that entry is removed from
    /// all four lists, and k steps back so the element shifted into slot k is not skipped.
    /// </summary>
    public void TurnEnd()
    {
        for (int k = 0; k < propertyLimitList.Count; k++)
        {
            propertyLimitList[k] = propertyLimitList[k] - 1;

            if (propertyLimitList[k] < 1)
            {
                propertyRectList.RemoveAt(k);
                propertyLimitList.RemoveAt(k);
                PropertyTex.RemoveAt(k);
                CharacterProperty.RemoveAt(k);
                k--;
            }
        }
    }

    /// <summary>
    /// Enemies return before any stat changes. Allies copy their level values from DataManager's
    /// list for their tag. The DEFFENCE value picks HP, DEFFENCE and SP_DEFFENCE; POWER picks POWER
    /// and SP_POWER; SPEED picks SPEED. An index that matches no tag leaves _list empty, and the
    /// reads below then throw.
    /// </summary>
    public void SetParameterByLevel(int index)
    {
        gameManager = GameObject.Find("GameManager");

        List<int> _list = new List<int>();

        if (isEnemy) { return; }

        switch (index)
        {
            case (int)MyCharaTag.A:
                CopyList(_list, gameManager.GetComponent<DataManager>().BacteriaA);
                break;
            case (int)MyCharaTag.B:
                CopyList(_list, gameManager.GetComponent<DataManager>().BacteriaB);
                break;
            case (int)MyCharaTag.C:
                CopyList(_list, gameManager.GetComponent<DataManager>().BacteriaC);
                break;
            case (int)MyCharaTag.D:
                CopyList(_list, gameManager.GetComponent<DataManager>().BacteriaD);
                break;
        }

        HP = HPList[_list[(int)StatusType.DEFFENCE]];
        DEFFENCE = DEFFENCEList[_list[(int)StatusType.DEFFENCE]];
        SP_DEFFENCE = SP_DEFFENCEList[_list[(int)StatusType.DEFFENCE]];

        POWER = POWERList[_list[(int)StatusType.POWER]];
        SP_POWER = SP_POWERList[_list[(int)StatusType.POWER]];

        SPEED = SPEEDList[_list[(int)StatusType.SPEED]];

    }

    /// <summary>
    /// Fills acceptlist with the elements of setterlist, leaving the source list unchanged.
    /// </summary>
    private void CopyList(List<int> acceptlist, List<int> setterlist)
    {
        acceptlist.Clear();
        for (int k = 0; k < setterlist.Count; k++)
        {
            acceptlist.Add(setterlist[k]);
        }

    }

    /// <summary>
    /// Adds a signed change to gageHP and clamps the result to 0..HP, but returns the unclamped
    /// change. For example, with HP 100, gageHP 90 and +30, gageHP becomes 100 and the return is
    /// 30.
    /// </summary>
    private int GageHPAjuster(int damage)
    {
        gageHP += damage;
        if (gageHP < 0)
        {
            gageHP = 0;
        }
        else if (gageHP > HP)
        {
            gageHP = HP;
        }

        return damage;

    }

}
