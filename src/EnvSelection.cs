/*
 * Drives the environment choice menu: its children are hidden each time the object is enabled and
 * shown with an animation by showEnv. Gaze focus hides the crosshair by making it fully
 * transparent. Picking desert or snow makes the crosshair visible again and writes the choice to
 * the game manager.
 */
using UnityEngine;

public class EnvSelection : MonoBehaviour {

    public GameObject env,mode;
    public GameObject textBikeSelect;
    public tk2dSprite crossHair;
    public Animation EnvAnim;
    public Animation mazineAnim;
	// Use this for initialization
	void Start () {
	
	}

    public void showEnv() {
        mazineAnim.Stop();
        EnvAnim.Play();
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    private void OnEnable()
    {
        // Runs on every enable, so the menu starts collapsed until showEnv is called.
        HideEnv();
    }
    public void HideEnv() {
        EnvAnim.Stop();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    public void onFocusEnter() {
        crossHair.color =  new Color(0f, 0f, 0f, 0f);
    }
    public void onFocusExit() {
        crossHair.color = new Color(1, 1, 1, 1);

    }
    public void envDesert() {
        crossHair.color = new Color(1, 1, 1, 1);

        Root.ins.game.env = GameManager.Env.Desert;
    }
    public void envSnow()
    {
        crossHair.color = new Color(1, 1, 1, 1);
        Root.ins.game.env = GameManager.Env.Snow;
    }
}
