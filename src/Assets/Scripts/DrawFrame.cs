/*
 * Draws a frame texture, plus an optional button texture and a labelled name box, for one OnGUI
 * pass per request. Callers request drawing through the StartDraw methods, and OnGUI draws
 * whatever was set and then calls EndDrawFrame. EndDrawFrame clears the flag and zeroes the button
 * and name rects, so drawing must be requested again every frame. The stored depth is one below
 * the caller's, and lower GUI.depth values draw in front.
 */
using UnityEngine;

public class DrawFrame : MonoBehaviour {
                            
    public Texture2D frame;
    private int frameDepth;

    private Rect frameRect;
    private Rect buttonRect;
    private Texture2D buttonTex;
    private Rect nameRect;
    private Texture2D nameTex;
    private bool flag;
    private string nameStr;
    private GUIStyle myCustomStyle= new GUIStyle();

    /// <summary>
    /// An all-zero rect means "not set". The button and name rects are compared against it to
    /// decide whether to draw them.
    /// </summary>
    private Rect nullRect;
    void Start ()
    {
        nullRect.Set(0,0,0,0);
    }
    
    void Update ()
    {
    }
    void OnGUI()
    {
        GUI.depth = frameDepth;

        if(flag)
        {
            GUI.DrawTexture(frameRect,frame);
            if(!buttonRect.Equals(nullRect))
                GUI.DrawTexture(buttonRect,buttonTex);

            if(!nameRect.Equals(nullRect))
            {
                GUI.DrawTexture(nameRect,nameTex);
                GUI.Label(nameRect,nameStr,myCustomStyle);
            }
        }
        EndDrawFrame();
    }

    private void IniStartDraw(int depth)
    {
        flag = true;
        // One below the caller's depth, so the frame draws above that caller's GUI.
        frameDepth = depth-1;
    }

    public void StartDrawFrame(Rect drawrect,int depth)
    {
        IniStartDraw(depth);
        frameRect = drawrect;
    }

    public void StartDrawButton(Rect drawrect,Texture2D dtex,int depth)
    {
        IniStartDraw(depth);
        StartDrawButton(drawrect,dtex);
    }
    /// <summary>
    /// Overloads without a depth don't set the flag; their parts appear only if a depth-taking call
    /// sets it in the same frame.
    /// </summary>
    public void StartDrawButton(Rect drawrect,Texture2D dtex)
    {
        buttonTex = dtex;
        buttonRect = drawrect;
    }

    public void StartDrawName(Rect drawrect, Texture2D dtex, GUIStyle mstyle, string names, int depth)
    {
        IniStartDraw(depth);
        StartDrawName(drawrect,dtex,mstyle,names);
    }

    public void StartDrawName(Rect drawrect, Texture2D dtex, GUIStyle mstyle, string names)
    {
        nameTex = dtex;
        nameRect = drawrect;
        nameStr = names;
        myCustomStyle = mstyle;
    }

    private void EndDrawFrame()
    {
        flag = false;
        nameRect.Set(0,0,0,0);
        buttonRect.Set(0,0,0,0);
    }


}
