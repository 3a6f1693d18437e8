/*
 * Shared character data and helpers: finds a medicine's index in a list, computes randomised
 * damage as a negative number, and maps a MEDICINE value to its display name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacerManager : MonoBehaviour {

    public Texture2D Frame;
    public List<Texture2D> PropertyTex = new List<Texture2D>();
    public List<string> MedicineName = new List<string>();
    public List<GameObject> EnemyPrefabList = new List<GameObject>();

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Returns the index of the first match, or -1.
    /// </summary>
    public int WeekToleranceCheker(List<MEDICINE> medilis, MEDICINE usemedi)
    {
        for (int i = 0; i < medilis.Count; i++)
        {
            if (medilis[i] == usemedi)
            {
                return i;
            }
        }
        return -1;
    }

    public int CalDamage(int def, int att, int luck)
    {
        // Damage is negative. Example: def 10, att 30 and a roll of 0 give -(int)(20 * 1.3) = -26.
        // Any result above -1, such as when att <= def, is raised in magnitude to -1.
        int damage = -(int)((att - def) * (1 + (att + Random.Range(0, luck)) / 100.0f));
        if (damage > -1)
        {
            return -1;
        }
        return damage;
    }

    public string GetMedicineNameByID(MEDICINE medi)
    {
        // Indexed by the enum's integer value, so MedicineName must follow MEDICINE's order.
        return MedicineName[(int)medi];
    }
}
