/*
 * Holds one enemy's guide data: a detail text, two textures, a display name, and three cover flags
 * that Start sets to true.
 */
using UnityEngine;

public class EnemyData : MonoBehaviour {

    public TextAsset EnemyDataDetail;
    public Texture2D EnemyTextureDataA;
    public Texture2D EnemyTextureDataB;

    public bool RemedyCoverOnFlag;
    public bool SymptomsCoverOnFlag;
    public bool BacteriumInfoCoverOnFlag;

    public string ENEMY_NAME;


	// Use this for initialization
	void Start ()
    {
        RemedyCoverOnFlag = true;
        SymptomsCoverOnFlag = true;
        BacteriumInfoCoverOnFlag = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
