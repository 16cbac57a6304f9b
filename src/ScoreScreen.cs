/*
 * Watches each frame for the player's death and calls ScoreMenu.OnDeath once per loaded level,
 * after a short delay. It skips this while Player.ANKHED is set and in the DeadLand scene, and in
 * LimboMerchant it waits until the player has been up. OnLevelWasLoaded clears both flags for the
 * next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreScreen : MonoBehaviour
{
    StateSaver stats;

    bool playerdead;
    bool gotup;
    float delay;
    // Use this for initialization
    void Start ()
    {
        
    }


    void OnLevelWasLoaded(int i)
    {

        playerdead = false;
        gotup = false;
    }


    // Update is called once per frame
    void Update ()
    {
        // delay is zeroed on every frame the player is not wrecked, so the 0.1-second wait only
        // builds up while they are.
        if (!GameControls.player.WRECKED)
        {
            gotup = true;
            delay = 0;
        }

        if(!Player.ANKHED && !playerdead && GameControls.player.life.DEAD)
        {
            if(delay < 0.1f)
            {
                delay += Time.deltaTime;
            }
            else
            {
                if (SceneManager.GetActiveScene().name != "DeadLand")
                {
                    if(SceneManager.GetActiveScene().name != "LimboMerchant" || gotup)
                    {

                        OnDeath();
                    }
                }
            }
        }
    }

    void OnDeath()
    {
        playerdead = true;
        ScoreMenu sm = FindObjectOfType<ScoreMenu>();
        sm.OnDeath();
    }
}
