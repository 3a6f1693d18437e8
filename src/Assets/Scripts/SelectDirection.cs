/*
 * A two-choice panel that appears once something enters its trigger. It draws left and right
 * buttons side by side in the top third of the screen and reads taps or the m and n keys. The
 * chosen side is compared with trueRoot to set GameManager.storyLineFlag. Then the text is turned
 * off, the destination is set, and this object's Button action runs. The panel stays hidden until
 * it is triggered again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectDirection : BaseButton
{
    public float BLANK_PER;

    public List<Texture2D> ButtonNames = new List<Texture2D>();

    public RECTPOS trueRoot;
    private List<Rect> listRect = new List<Rect>();
    private List<bool> pushFlags = new List<bool>();

    /// <summary>
    /// Gates both input handling and drawing; the trigger sets it, and a choice clears it.
    /// </summary>
    private bool onFlag;

    // Use this for initialization
    private void Start()
    {
        initialize();

    }

    // Update is called once per frame
    private void Update()
    {
        if (onFlag)
        {
            InUpdate();
        }
    }

    private void OnGUI()
    {
        if (onFlag)
        {
            InGUI();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        onFlag = true;
    }

    public override void initialize()
    {
        base.initialize();
        // Two slots: index 0 is left and index 1 is right. They pair with pushFlags and
        // ButtonNames by index.
        for (int k = 0; k < 2; k++)
        {
            listRect.Add(new Rect(0, 0, 0, 0));
            pushFlags.Add(false);
        }
        ButtonsRect();

    }

    public override void InGUI()
    {
        if (isInStateList(ViewOnState, buttonState))
        {
            DrawTex(true);
        }
    }

    public override void TouchAction()
    {
        // On a keyboard, m picks left and n picks right.
        if (Input.GetKeyUp("m"))
        {
            ButtonAction(0);
        }
        if (Input.GetKeyUp("n"))
        {
            ButtonAction(1);
        }

        for (int k = 0; k < Input.touchCount; k++)
        {
            Touch tch = Input.GetTouch(k);
            Vector2 pos = tch.position;
            pos.y = Screen.height - pos.y;

            // A choice needs the same finger to begin and end inside one rect. Each rect has its
            // own push flag, so only the pressed button is highlighted.
            for (int j = 0; j < listRect.Count; j++)
            {
                if (isInRectangle(pos, listRect[j]))
                {
                    //アクションのほう
                    if (tch.phase == TouchPhase.Began)
                    {
                        pushFlags[j] = true;
                        fingerID = tch.fingerId;
                    }

                    if (tch.phase == TouchPhase.Ended && pushFlags[j] && fingerID == tch.fingerId)
                    {
                        pushFlags[j] = false;
                        ButtonAction(j);
                    }
                }
                else
                {
                    if (fingerID == tch.fingerId)
                    {
                        pushFlags[j] = false;
                    }
                }
            }
        }

    }

    public override void DrawTex(bool onoff)
    {
        GUI.depth = ButtonDepth;

        for (int k = 0; k < listRect.Count; k++)
        {
            GUI.DrawTexture(listRect[k], ButtonNames[k]);
            if (pushFlags[k])
            {
                GUI.DrawTexture(listRect[k], top);
            }
        }

    }

    private void ButtonAction(int k)
    {
        // Any index other than 0 or 1 counts as RIGHT.
        RECTPOS temp = RECTPOS.RIGHT;

        switch (k)
        {
            case 0:
                temp = RECTPOS.LEFT;
                break;
            case 1:
                temp = RECTPOS.RIGHT;
                break;
        }

        if (temp == trueRoot)
        {
            gameManager.GetComponent<GameManager>().storyLineFlag = true;
        }
        else
        {
            gameManager.GetComponent<GameManager>().storyLineFlag = false;
        }

        gameManager.GetComponent<TextManager>().TextOff();
        gameObject.GetComponent<DestinationPoint>().SetDestination();
        // Runs whichever Button component this object carries, passing this object as the presser.
        gameObject.GetComponent<Button>().ButtonAction(gameObject);
        onFlag = false;
    }

    private void ButtonsRect()
    {
        // Each button is half the screen width minus a gap on each side, and one third of the
        // height minus two gaps. With width 800 and BLANK_PER 40, the gap is 20, so the left
        // button spans x 20–380 and the right one spans x 400–760.
        listRect[0] = new Rect(
            Screen.width / BLANK_PER,
            Screen.width / BLANK_PER,
            Screen.width / 2 - 2 * (Screen.width / BLANK_PER),
            Screen.height / 3 - 2 * (Screen.width / BLANK_PER)
        );

        listRect[1] = new Rect(
            listRect[0].xMax + Screen.width / BLANK_PER,
            Screen.width / BLANK_PER,
            Screen.width / 2 - 2 * (Screen.width / BLANK_PER),
            Screen.height / 3 - 2 * (Screen.width / BLANK_PER)
        );
    }

}
