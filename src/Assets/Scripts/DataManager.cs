/*
 * Holds the player's progress: bacteria counts, experience, the route of destination points, story
 * and battle counters, and the clear flag. LoadMainData copies another DataManager into this one
 * while validating ranges. LoadToRestart and LoadToStart push the route into the FieldManager on
 * the "DestinationPoints" object. GetPercent and GetScore derive the results shown after clearing
 * the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataManager : MonoBehaviour {
        
    public int BacteriaNum;
    public long ExperiencePoint;

    public List<int> BacteriaA = new List<int>();
    public List<int> BacteriaB = new List<int>();
    public List<int> BacteriaC = new List<int>();
    public List<int> BacteriaD = new List<int>();

    public List<bool> Encounted = new List<bool>();
    
    public List<int> RemainDetinationPoints = new List<int>();
    public int NowDestinationPointIndex;
    public float Rotation;


    public STORYSTATE StoryState;
    public int BattleNum;
    public int MediSuccesNum;
    public int AttackNum;
    public bool ClearFlag;
     
    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns false at the first out-of-range value. By then, earlier fields are already
    /// overwritten and the current list may be partly filled. Allowed ranges: BacteriaNum 0–4;
    /// ExperiencePoint, NowDestinationPointIndex and every list entry must be non-negative.
    /// Rotation and Encounted are copied without checks.
    /// </summary>
    public bool LoadMainData(DataManager dm)
    {
        //BacteriaNum
        if(dm.BacteriaNum>=0 && dm.BacteriaNum<5)
            BacteriaNum = dm.BacteriaNum;
        else
            return false;

        //ExperiencePoint
        if(dm.ExperiencePoint>=0)
            ExperiencePoint = dm.ExperiencePoint;
        else 
            return false;

        //NowDestinationPointIndex
        if(dm.NowDestinationPointIndex>=0)
            NowDestinationPointIndex = dm.NowDestinationPointIndex;
        else
            return false;

        //Rotation
        Rotation = dm.Rotation;

        //BackteriaA
        BacteriaA.Clear();
        for(int i=0;i<dm.BacteriaA.Count;i++){
            if(dm.BacteriaA[i]<0)
                return false;
            BacteriaA.Add(dm.BacteriaA[i]);
        }
        //BackteriaB
        BacteriaB.Clear();
        for(int i=0;i<dm.BacteriaB.Count;i++){
            if(dm.BacteriaB[i]<0)
                return false;
            BacteriaB.Add(dm.BacteriaB[i]);
        }
        //BackteriaC
        BacteriaC.Clear();
        for(int i=0;i<dm.BacteriaC.Count;i++){
            if(dm.BacteriaC[i]<0)
                return false;
            BacteriaC.Add(dm.BacteriaC[i]);
        }
        //BacteriaD
        BacteriaD.Clear();
        for(int i=0;i<dm.BacteriaD.Count;i++){
            if(dm.BacteriaD[i]<0)
                return false;
            BacteriaD.Add(dm.BacteriaD[i]);
        }
        //RemainDestination
        RemainDetinationPoints.Clear();
        for(int i=0;i<dm.RemainDetinationPoints.Count;i++){
            if(dm.RemainDetinationPoints[i]<0)
                return false;
            RemainDetinationPoints.Add(dm.RemainDetinationPoints[i]);
        }

        // The story state goes to the GameManager on the same GameObject, not to this component's
        // own StoryState field.
        gameObject.GetComponent<GameManager>().StoryState = dm.StoryState;
        Encounted.Clear();
        for(int i=0;i<dm.Encounted.Count;i++)
            Encounted.Add(dm.Encounted[i]);


         // Counters at zero or below become 0 instead of failing the load.
         if(dm.BattleNum>0)BattleNum = dm.BattleNum;
         else BattleNum = 0;
         if(dm.MediSuccesNum>0)MediSuccesNum = dm.MediSuccesNum;
         else MediSuccesNum = 0;
         if(dm.AttackNum>0)AttackNum = dm.AttackNum;
         else AttackNum = 0;

        // Set only after every earlier check has passed.
        ClearFlag = dm.ClearFlag;
         
        return true;

    }

    /// <summary>
    /// Differs from LoadToStart only in skipping SetDestinationIni.
    /// </summary>
    public bool LoadToRestart()
    {
        GameObject g = GameObject.Find("DestinationPoints");
        g.GetComponent<FieldManager>().SetDestination(NowDestinationPointIndex,Rotation,RemainDetinationPoints);
        return true;
    }

    public bool LoadToStart()
    {
        GameObject g = GameObject.Find("DestinationPoints");
        g.GetComponent<FieldManager>().SetDestination(NowDestinationPointIndex,Rotation,RemainDetinationPoints);
        g.GetComponent<FieldManager>().SetDestinationIni();
        return true;
    }

    public long GetScore()
    {
        // Example: BattleNum 3, ExperiencePoint 1000, percent 0.75 gives 1500+750 = 2250.
        return (long)(BattleNum*500+ExperiencePoint*GetPercent());
    }

    public float GetPercent()
    {
        // Success ratio, e.g. 6 successes over 8 attacks is 0.75. It returns 0 when there were no
        // attacks, which avoids dividing by zero.
        if(AttackNum>0)
            return Mathf.Abs(MediSuccesNum)/Mathf.Abs((float)AttackNum);
        return 0.0f;
    }
}
