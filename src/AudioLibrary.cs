/*
 * Holds the game's audio sources and clips and offers two toggles. One mutes music and gameplay
 * sound, the other mutes button-press effects, and each also swaps a pair of red and green speaker
 * indicator objects.
 */
using UnityEngine;

public class AudioLibrary : MonoBehaviour {

    public AudioListener audioListner;
    public GameObject lightSpeakerRed;
    public GameObject lightSpeakerGreen;
    public GameObject lightSpeakerRedSFX;
    public GameObject lightSpeakerGreenSFX;
    public AudioSource Police;
    public AudioSource random;
    public AudioSource bikeAudio;
    public AudioSource bikeAudioOtherSingleTon;
    public AudioSource BgSound;              //empty UNDER CAMERA
    public AudioSource SFX;                   //button presses

    //register here all audio clips of request;

    public AudioClip[] bike1Clips;
    public AudioClip[] bike2Clips;
    public AudioClip[] bike3Clips;
    public AudioClip bikeCrash;
    public AudioClip bikeNitro;

    public AudioClip backGroundMusicGarage;
    public AudioClip inGame;
    public AudioClip inGameLoop;

    public AudioClip selectionSound;


    public bool playeGamePlaySound = true;

    /// <summary>
    /// Each source's mute is inverted separately, so the sources stay in step only if they start in
    /// the same mute state. The flag is flipped alongside them.
    /// </summary>
    public void toggleAudioLister() {
        playeGamePlaySound = !playeGamePlaySound;
        random.mute = !random.mute;
        bikeAudio.mute = !bikeAudio.mute;
        bikeAudioOtherSingleTon.mute = !bikeAudioOtherSingleTon.mute;
        BgSound.mute = !BgSound.mute;

        // Each indicator is set to the opposite of activeInHierarchy, so an indicator whose parent
        // is inactive is set active.
        lightSpeakerRed.SetActive(!lightSpeakerRed.activeInHierarchy);
        lightSpeakerGreen.SetActive(!lightSpeakerGreen.activeInHierarchy);
    }
    public void toggleSFX() {
        SFX.mute = !SFX.mute;

        lightSpeakerRedSFX.SetActive(!lightSpeakerRedSFX.activeInHierarchy);
        lightSpeakerGreenSFX.SetActive(!lightSpeakerGreenSFX.activeInHierarchy);
    }
}
