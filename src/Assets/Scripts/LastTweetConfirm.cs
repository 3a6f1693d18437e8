/*
 * Final confirmation popup that either shares the player's results as text or saves clear data and
 * returns to the title. Yes builds a message by interleaving six TweetJapanese entries with the
 * DataManager's percentage, experience, battle count and score, then sends it through an Android
 * ACTION_SEND intent. No saves the clear data first, and it closes and returns to the title only
 * if the save reports success.
 */
using System.Collections.Generic;
using UnityEngine;

public class LastTweetConfirm : ConfirmPopUp
{
    public List<string> TweetJapanese;
    private GameObject subManager;

    private static AndroidJavaObject unityPlayer;
    private static AndroidJavaObject currentActivity;

    void Start()
    {
        initialize();
        subManager = GameObject.Find("SubManager");

        // Android only: the current activity is needed later to start the share intent.
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /***常時処理****/
    void Update()
    {
        if (onFlag && gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.CONFIRM)
        {
            TouchAction();
        }
    }
    void OnGUI()
    {
        if (onFlag && gameManager.GetComponent<GameManager>().EventState == EVENTSTATE.CONFIRM)
        {
            DrawTex();
        }
    }


    protected override void YesButtonActions()
    {
        string tweetstring = string.Empty;

        tweetstring += TweetJapanese[0] + TweetJapanese[1];
        // This rounds the percentage to the nearest whole number: 0.456 gives 45.6 + 0.5 = 46.1,
        // truncated to 46. TweetJapanese needs at least six entries.
        tweetstring += (int)(gameManager.GetComponent<DataManager>().GetPercent() * 100 +0.5f);
        tweetstring += TweetJapanese[2];
        tweetstring += gameManager.GetComponent<DataManager>().ExperiencePoint;
        tweetstring += TweetJapanese[3];
        tweetstring += gameManager.GetComponent<DataManager>().BattleNum;
        tweetstring += TweetJapanese[4];
        tweetstring += gameManager.GetComponent<DataManager>().GetScore();
        tweetstring += TweetJapanese[5];
        tweet(tweetstring);
    }




    protected override void NoButtonAction()
    {
        // A failed save leaves the popup open and stays on this screen.
        if (!gameManager.GetComponent<SaveManager>().ClearDataSave())
        {
            return;
        }
        base.NoButtonAction();
        subManager.GetComponent<BackTitleManager>().BackToTitle();
    }

    // 文字列を共有インテントで送信する。
    public void tweet(string text)
    {
        //呼び出すメソッドとクラス
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.SEND");// インテント起動  
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text);            // テキスト指定  
        intent.Call<AndroidJavaObject>("setType", "text/plain");                                  // テキストであることを指定  
        currentActivity.Call("startActivity", intent);                                            // 起動！
        intent.Dispose();
    }
}
