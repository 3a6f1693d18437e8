/*
 * Scrolls a material's texture offset by Speed every fixed step, wrapping each axis to stay within
 * -1 to 1. When ChengeParName is set, the named texture moves forward and the main texture moves
 * the opposite way.
 */
using UnityEngine;

public class OfsetChanger : MonoBehaviour {

    public Material ObjMaterial;
    public Vector2 Speed;

    private float nowX, nowY;

    public string ChengeParName;

	// Use this for initialization
	void Start () {
        nowX = 0;
        nowY = 0;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        OfsetChanege();
	}

    //呼び出したら、オフセットをずらす。その場でループ。エフェクトとか。
    private void OfsetChanege()
    {
        nowX = AjustRange(nowX, Speed.x);
        nowY = AjustRange(nowY, Speed.y);
        if (ChengeParName == string.Empty)
        {
            ObjMaterial.mainTextureOffset = new Vector2(nowX, nowY);
        }
        else {
            ObjMaterial.SetTextureOffset(ChengeParName, new Vector2(nowX, nowY));
            ObjMaterial.mainTextureOffset = new Vector2(-nowX, -nowY);
        }
    }

    //値の変化parameterChenge
    private float AjustRange(float arg, float argspeed)
    {
        arg += argspeed;
        if (arg > 1)
        {
            // The value wraps once per call: 0.95 + 0.1 = 1.05 becomes 0.05.
            arg--;
        }
        if (arg < -1)
        {
            arg++;
        }
        return arg;
    }
}
