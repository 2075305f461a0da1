/*
 * Plays randomly chosen clips from sounds on one AudioSource in a coroutine loop, with a pause
 * after each, until end clears the play flag or an optional play count runs out; with an empty
 * array it never starts on its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Audio_Randomiser : MonoBehaviour
{

    public AudioSource player;
    public AudioClip[] sounds;

    public bool playAutomatically;
    public bool play;

    int limitCounts;
    int i;

    public int interval = 30;

    void Start()
    {
        if (sounds.Length == 0)
        {
            return;
        }

        if (player == null)
        {
            player = GetComponent<AudioSource>();
        }

        if (playAutomatically)
        {
            begin();
        }
    }

    public void begin(int limitIterations = 0)
    {
        limitCounts = limitIterations;
        i = 0;
        StartCoroutine("begin_c");
    }

    IEnumerator begin_c()
    {
        play = true;
        while (play)
        {
            player.clip = sounds[Random.Range(0, sounds.Length)];
            player.Play();

            if (limitCounts != 0)
            {
                i++;
                // With a limit of 2, the third pass makes i 3 and calls end; the wait below still
                // runs before the loop exits.
                if (i > limitCounts)
                {
                    end();
                }
            }

            // Waits the clip length cut to whole seconds plus a random whole number from interval
            // up to but not including 1.5 times interval: with interval 30 and a 12.7 s clip, 42
            // to 56 seconds.
            yield return new WaitForSeconds(((int)player.clip.length) + Random.Range(interval, (interval + interval / 2)));
        }
    }

    public void end()
    {
        play = false;
    }
}
