using UnityEngine;

public class MusicController : MonoBehaviour {
    public AudioSource alertSounds; //sounds like the clap
    public AudioSource backgroundMusic; //long tracks that play the entire time
    public AudioSource ambientSounds; //sounds like the ocean or city, so there's always a background noise
    public Audio_Randomiser randomBG; //random background sounds, like a plane flying by, or a kitty meow

    public void alert(AudioClip clip){
        // PlayOneShot layers the clip over alerts still playing instead of replacing them.
        alertSounds.PlayOneShot (clip);
    }

    public void changeMusic(AudioClip clip){
        backgroundMusic.Stop ();
        backgroundMusic.clip = clip;
        backgroundMusic.Play ();
    }

    public void stopMusic(){
        backgroundMusic.Stop ();
    }

    public void stopAllSounds(){
        alertSounds.Stop ();
        backgroundMusic.Stop ();
        ambientSounds.Stop ();
        // Random background sounds stop through randomBG, not through these three sources.
        randomBG.end ();
    }
}
