/*
 * Keeps unlock flags, a three-life counter and the achievement level in PlayerPrefs and pushes
 * them into shared game objects. Each lost life stamps the time of day in seconds, and a coroutine
 * gives back one life an hour later, while the start-up check credits time that passed while the
 * game was closed. A change in the stored day of the month refills lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerPrefs : MonoBehaviour {

    [HideInInspector] public bool bike2, bike3, modeTime; 
    [HideInInspector] public int achievementLevel;
    public tk2dTextMesh message;
    public bool liveCounter;

    void Start()
    {
        _check();
    }

    /// <summary>
    /// A missing or zero flag key leaves its bool as it was, so a flag once set stays true on this
    /// object.
    /// </summary>
    void _check()
    {
        if(PlayerPrefs.HasKey("bike2") && PlayerPrefs.GetInt("bike2") == 1)
        {
            bike2 = true;
        }

        if (PlayerPrefs.HasKey("bike3") && PlayerPrefs.GetInt("bike3") == 1)
        {
            bike3 = true;
        }

        if (PlayerPrefs.HasKey("modeTime") && PlayerPrefs.GetInt("modeTime") == 1)
        {
            modeTime = true;
        }

        // activeLives is written into game state first because checkForLivesUpdate reads it from
        // there, not from PlayerPrefs.
        if (!PlayerPrefs.HasKey("activeLives"))
        {
            refillLives();
        } 
        else
        {
            Root.ins.game.activeLives = PlayerPrefs.GetInt("activeLives");
            Root.ins.modeselection.setLivesSprite();
        }

        checkForLivesUpdate();
        

        if (PlayerPrefs.HasKey("FirstTime"))
        {
            Root.ins.game.firstTime = false;
        } 
        else
        {
            Root.ins.game.firstTime = true;
        }

        if (PlayerPrefs.HasKey("achievement"))
        {
            achievementLevel = PlayerPrefs.GetInt("achievement");
        }
        else
        {
            achievementLevel = 0;
        }

        Root.ins.Achivement.achivementSetup( achievementLevel );
    }

    public void changeliveCount(int count)
    {
        // Reaching three goes through refillLives, which also stops the countdown and stores
        // today's day.
        if (count == 3)
        {
            refillLives();
        } 
        else
        {
            PlayerPrefs.SetInt("activeLives", count);
            Root.ins.game.activeLives = count;
            Root.ins.modeselection.setLivesSprite();

            // Every drop below three restamps the timer and restarts the countdown, so the next hour
            // counts from now.
            if (count <= 2)
            {
                PlayerPrefs.SetInt("activeLivesTimer", calculateSeconds());
                // liveCounter is cleared after stopping the old countdown so the new coroutine
                // passes its guard instead of ending at once.
                StopCoroutine("getOneLife");
                liveCounter = false;
                StartCoroutine("getOneLife");
            }
        }
    }

    /// <summary>
    /// Returns early at full lives. A missing day or timer key, or a different day, refills;
    /// otherwise the seconds since the stamp decide: over two hours at one life or fewer refills,
    /// over one hour adds a life, and less starts the countdown for the rest of the hour.
    /// </summary>
    public void checkForLivesUpdate()
    {
        if(Root.ins.game.activeLives == 3)
        {
            return;
        }

        if (PlayerPrefs.HasKey("activeLivesDate"))
        {
            // Only the day of the month is stored. When today's day differs, the lives refill.
            if(PlayerPrefs.GetInt("activeLivesDate") == System.DateTime.Today.Date.Day)
            {
                if (PlayerPrefs.HasKey("activeLivesTimer"))
                {
                    // Both values are seconds since midnight: stamped at 50730 and checked at
                    // 58000 gives 7270, over 7200, so lives refill.
                    if(Root.ins.game.activeLives <= 1 && calculateSeconds() - PlayerPrefs.GetInt("activeLivesTimer") > 2*60*60)
                    {
                        print(calculateSeconds() + "Timer Differ More Than 120 Seconds" + PlayerPrefs.GetInt("activeLivesTimer"));
                        refillLives();
                    }
                    else if (Root.ins.game.activeLives <= 1 && calculateSeconds() - PlayerPrefs.GetInt("activeLivesTimer") > 1 * 60 * 60)
                    {
                        print("Timer Differ More Than 60 Seconds for 1 life");
                        // changeliveCount stamps the timer again with the current time, so the
                        // next life counts a full hour from this call.
                        changeliveCount(Root.ins.game.activeLives + 1);
                    }
                    else if (Root.ins.game.activeLives == 2 && calculateSeconds() - PlayerPrefs.GetInt("activeLivesTimer") > 1 * 60 * 60)
                    {
                        print("Timer Differ More Than 120 Seconds for 2 life");
                        refillLives();
                    }
                    else
                    {
                        print("Case Else");
                        StartCoroutine("getOneLife");
                    }
                } 
                else
                {
                    refillLives();
                }
            } 
            else
            {
                refillLives();
            }
        } 
        else
        {
            refillLives();
        }

        Root.ins.modeselection.setLivesSprite();
    }

    public void refillLives()
    {
        print("Live Full fill");
        // Ending any pending countdown here and clearing its guard lets a later loss start a fresh
        // one.
        liveCounter = false;
        PlayerPrefs.SetInt("activeLives", 3);
        PlayerPrefs.SetInt("activeLivesDate", System.DateTime.Today.Date.Day);
        Root.ins.game.activeLives = 3;
        StopCoroutine("getOneLife");
        Root.ins.modeselection.setLivesSprite();
    }

    IEnumerator getOneLife()
    {
        // The guard makes a second start end immediately rather than run a parallel countdown.
        if (!liveCounter)
        {
            liveCounter = true;
            // Waits out the rest of the hour since the stamp: stamped at 50730 and started at
            // 52000, it waits 3600 + 50730 − 52000 = 2330 seconds.
            yield return new WaitForSeconds(1 * 60 * 60 + PlayerPrefs.GetInt("activeLivesTimer") - calculateSeconds());

            liveCounter = false;
            if(Root.ins.game.activeLives < 3)
            {
                // Unless this brings lives to three, changeliveCount restamps the timer and starts
                // the next countdown.
                changeliveCount(Root.ins.game.activeLives + 1);
            }
        }
    }

    public void prefsChange(string element, bool showMessage = false)
    {
        switch(element)
        {
            case "bike_ride_blue_bike":
                PlayerPrefs.SetInt("bike2", 1);
                break;

            case "bike_ride_orange_bike":
                PlayerPrefs.SetInt("bike3", 1);
            break;

            case "bike_ride_time_trail":
                PlayerPrefs.SetInt("modeTime", 1);
            break;

            case "firsttime":
                PlayerPrefs.SetInt("FirstTime", 1);
            break;
        }

        // Rerunning _check picks up the flag written above but also reloads lives and achievements
        // and reruns the lives check.
        _check();

        if (showMessage)
        {
            StartCoroutine("messageShow");
        }
    }
    
    public void setAchivement(int level)
    {
        // The stored level only rises; a level at or below the saved one is ignored.
        if (PlayerPrefs.HasKey("achievement") && PlayerPrefs.GetInt("achievement") >= level)
        {
            return;
        }

        PlayerPrefs.SetInt("achievement", level);
        achievementLevel = level;
    }

    /// <summary>
    /// Levels other than 1, 2 and 3 write nothing.
    /// </summary>
    public void achivementUnlock(int level)
    {
        if (level == 1)
        {
            PlayerPrefs.SetInt("beginner", 1);
        }
        else if (level == 2)
        {
            PlayerPrefs.SetInt("intermediate", 1);
        }
        else if (level == 3)
        {
            PlayerPrefs.SetInt("expert", 1);
        }
    }

    IEnumerator messageShow()
    {
        // The message fades in over one second, stays two seconds, then fades out over half a
        // second.
        message.gameObject.SetActive(true);
        Root.ins.animations.fadeIn(message, 1.0f);
        yield return new WaitForSeconds(2);
        Root.ins.animations.fadeOut(message, 0.5f, true);
    }

    /// <summary>
    /// Seconds since local midnight, so 14:05:30 gives 50730.
    /// </summary>
    int calculateSeconds()
    {
        return (System.DateTime.Now.Hour * (60 * 60) + System.DateTime.Now.Minute * (60) + System.DateTime.Now.Second);
    }
}
