/*
 * Keeps one background track playing for the current game state. Every physics step, FixedUpdate
 * reads GameState from the GameManager on the same GameObject and passes it to CheckAudio.
 * CheckAudio maps groups of states to one of the four AudioSources and stops the other three. For
 * any state not listed, it stops all four. Because this runs repeatedly, each branch calls Play or
 * Stop only when the source is not already in the wanted state.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public AudioSource titleMusic, battleMusic, playMusic, resultMusic;

    void Start()
    {

    }

    void FixedUpdate()
    {
        // The state is polled every fixed step, not on a change event, so the music follows a
        // GameState change within one step. This needs a GameManager component on this GameObject.
        CheckAudio(GetComponent<GameManager>().GameState);
    }

    public void CheckAudio(GAMESTATE GameState)
    {
        switch (GameState)
        {
            // Title and tutorial share the title track. Checking isPlaying before Play matters
            // because this runs every step: an unconditional Play would restart the clip from the
            // beginning each time.
            case GAMESTATE.TITLE:
            case GAMESTATE.TUTORIAL:
                //チェック　状態すべて停止、タイトル再生***/
                if (!titleMusic.isPlaying)
                {
                    titleMusic.Play();
                }
                if (playMusic.isPlaying)
                {
                    playMusic.Stop();
                }
                if (resultMusic.isPlaying)
                {
                    resultMusic.Stop();
                }
                if (battleMusic.isPlaying)
                {
                    battleMusic.Stop();
                }
                break;
            // Menu, guide and status screens share the play track, so moving between them leaves
            // it running without a restart.
            case GAMESTATE.MENU:
            case GAMESTATE.GUIDE:
            case GAMESTATE.STATUS:
            case GAMESTATE.STATUS_CHILD:
                //チェック　状態すべて停止　プレイ音再生
                /***状態に対する、曲の挙動***/
                if (titleMusic.isPlaying)
                {
                    titleMusic.Stop();
                }
                if (!playMusic.isPlaying)
                {
                    playMusic.Play();
                }
                if (resultMusic.isPlaying)
                {
                    resultMusic.Stop();
                }
                if (battleMusic.isPlaying)
                {
                    battleMusic.Stop();
                }
                break;
            // Result, end roll and last states share the result track.
            case GAMESTATE.BATTLE_RESULT:
            case GAMESTATE.ENDROLL:
            case GAMESTATE.LAST:
                //チェック　状態すべて停止　リザルト音再生
                /***状態に対する、曲の挙動***/
                if (titleMusic.isPlaying)
                {
                    titleMusic.Stop();
                }
                if (playMusic.isPlaying)
                {
                    playMusic.Stop();
                }
                if (!resultMusic.isPlaying)
                {
                    resultMusic.Play();
                }
                if (battleMusic.isPlaying)
                {
                    battleMusic.Stop();
                }
                break;
            // Both battle states use the battle track, so entering the spinner during a battle
            // keeps the music going.
            case GAMESTATE.BATTLE:
            case GAMESTATE.BATTLE_SPINNER:
                if (titleMusic.isPlaying)
                {
                    titleMusic.Stop();
                }
                if (playMusic.isPlaying)
                {
                    playMusic.Stop();
                }
                if (resultMusic.isPlaying)
                {
                    resultMusic.Stop();
                }
                if (!battleMusic.isPlaying)
                {
                    battleMusic.Play();
                }
                break;

            // Any state not listed above silences all four sources.
            default:
                //チェック　状態すべて停止
                /***状態に対する、曲の挙動***/
                if (titleMusic.isPlaying)
                {
                    titleMusic.Stop();
                }
                if (playMusic.isPlaying)
                {
                    playMusic.Stop();
                }
                if (resultMusic.isPlaying)
                {
                    resultMusic.Stop();
                }
                if (battleMusic.isPlaying)
                {
                    battleMusic.Stop();
                }
                break;
        }
    }

}
