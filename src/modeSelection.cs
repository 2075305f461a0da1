/*
 * Drives the game-mode selection screen. Enabling it clears the in-game text, fades out the
 * black-out sprites, starts the gear animation and hides the child mode buttons; showModes later
 * reveals them. Each mode button writes its mode into the shared Root game manager and flashes a
 * localized label through the shared AnimationsLibrary. setEnvBalck and setEnvSame fade the
 * black-out sprites in and out and switch the side collider's layer between 8 and 0.
 */
using UnityEngine;
using System.Collections;
using Google.ProtocolBuffers;
using UnityEngine.UI;
using com.britenia;
public class modeSelection : MonoBehaviour {

    public GameObject bikes;
    public GameObject Env;
    public GameObject modes;
    public GameObject textBikeSelect;
    public GameObject sideCollider;
    public GameObject blackOut;
    public GameObject timeTrailBuy;

    public Animation GearAnim;
    public Animation gameMOde;

    public tk2dSprite crossHair;

    public GameObject[] lives;
    public tk2dTextMesh text;
    public tk2dTextMesh livestext;
    public Material showRoom;

    public Color normal;
    public Color selected;
    bool canGo;


    public void showModes() {
        sideCollider.SetActive(true);
        GearAnim.Stop();
        gameMOde.Play();

        // The time-trail purchase object is shown only while Prefs.modeTime is false.
        if (!Root.ins.Prefs.modeTime) {
            timeTrailBuy.SetActive(true);
        }
        else {
            timeTrailBuy.SetActive(false);
        }
        for (int i = 0; i < transform.childCount; i++)                  //make children of game mode visible
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }


    }

    public void setEnvBalck() {
        sideCollider.layer = 8;                                        //for fade out on gear switch to make side also fade
        for (int i = 0; i < blackOut.transform.childCount; i++) {
            // Every child of blackOut needs a tk2dSprite component, and each one fades in over
            // half a second.
            Root.ins.animations.fadeIn(blackOut.transform.GetChild(i).transform.GetComponent<tk2dSprite>(), .5f);
        }

    }
    public void setEnvSame() {
        GearAnim.Play(); //start gear animation
        // Layer 0 undoes the layer 8 set by setEnvBalck.
        sideCollider.layer = 0;
        for (int i = 0; i < blackOut.transform.childCount; i++) {
            Root.ins.animations.fadeOut(blackOut.transform.GetChild(i).transform.GetComponent<tk2dSprite>(), .5f);
        }

    }
    void OnEnable() {
        onEnabledWork();
    }

    public void onEnabledWork() {
        // Clears any in-game text left from earlier play before the screen is shown.
        Root.ins.Bike.inGameText.text = string.Empty;

        setEnvSame();
        GearAnim.Play(); //start gear animation
        // Children are hidden on every enable, so the mode buttons appear only after showModes
        // runs.
        HideModes();
       
        
        
    }
    public void HideModes() {
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    //CROSS_HAIR_VISIBILITY_TOGGLE
    public void onFocusEnter() {
        // The crosshair is hidden by making its colour fully transparent rather than by
        // deactivating it.
        crossHair.color = new Color(0, 0, 0, 0);
    }
    public void onFocusExit() {
        crossHair.color = new Color(1, 1, 1, 1);
    }
    //************************************************************

    /***************BUTTONS CLICK MODES************************/
    public void modeChangeSingle() {
        crossHair.color = new Color(1, 1, 1, 1);//CROSS_HAIR_VISIBILITY_TOGGLE

        // The mode is stored before the label coroutine starts, so it takes effect even if the
        // label is interrupted.
        Root.ins.game.mode = GameManager.gameMode.singleSide;

        StartCoroutine(modeSelectionText(Root.ins.text.curentlyUsed[15]));//"Single Track"
    }
    public void modeChangeDouble() {
        crossHair.color = new Color(1, 1, 1, 1);//CROSS_HAIR_VISIBILITY_TOGGLE
        Root.ins.game.mode = GameManager.gameMode.doubleSide;

        StartCoroutine(modeSelectionText(Root.ins.text.curentlyUsed[16]));//"Double Track"
    }
    public void modeChangeTime() {
        crossHair.color = new Color(1, 1, 1, 1);//CROSS_HAIR_VISIBILITY_TOGGLE
        Root.ins.game.mode = GameManager.gameMode.timeTrail;

        StartCoroutine(modeSelectionText(Root.ins.text.curentlyUsed[17]));//"Time Trail"

    }

    IEnumerator modeSelectionText(string textString) {
        Root.ins.Bike.inGameTextBigger.text = textString;
        Root.ins.animations.fadeIn(Root.ins.Bike.inGameTextBigger, .5f);
        // The half-second fade-in runs alongside this wait. The label is therefore fully visible
        // for about 2 seconds, then fades over 0.25 seconds and is deactivated; the next
        // selection's fadeIn reactivates it.
        yield return new WaitForSeconds(2.5f);
        Root.ins.animations.fadeOut(Root.ins.Bike.inGameTextBigger, .25f, true);
    }

    public void setLivesSprite() {
        // Indexes 0 to 2 are cleared first, so lives needs at least three entries. Then the first
        // activeLives entries are shown: for example, 2 lives shows entries 0 and 1 and leaves
        // entry 2 hidden.
        for (int i = 0; i < 3; i++) {
            lives[i].SetActive(false);
        }
        for (int i = 0; i < Root.ins.game.activeLives; i++) {
            lives[i].SetActive(true);
        }

        livestext.text = "Active Lives";
    }
    /***************************************************************/
}
