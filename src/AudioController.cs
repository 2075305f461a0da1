/*
 * Routes game audio through two AudioSources: effects play as one-shots on sfxPlayer, while the
 * music source is stopped, given a new clip and restarted.
 */
using System;
using UnityEngine;

public class AudioController : MonoBehaviour {

    public Library lib;
    public AudioSource sfxPlayer;
    public AudioSource bgMusicPlayer;


    public void playSfx(AudioClip clip)
    {
        // PlayOneShot leaves the source's own clip untouched, so several effects can overlap.
        sfxPlayer.PlayOneShot( clip );
    }

    public void changeMusic(AudioClip clip)
    {
        bgMusicPlayer.Stop();
        bgMusicPlayer.clip = clip;
        bgMusicPlayer.Play();
    }

    public void stopMusic()
    {
        bgMusicPlayer.Stop();
    }

    public void stopAllSounds()
    {
        sfxPlayer.Stop();
        bgMusicPlayer.Stop();
    }

    [Serializable]
    public class Library
    {
        public AudioClip notifAlert;
        public AudioClip bgMusic;
    }
}
