/*
 * Initialises Google Play Games on Start and signs the local user in, keeping the result.
 * achivement(level) fades in a bronze, silver or gold notice when the level rises above the stored
 * one, then saves the level through refs.Prefs. When signed in and the PlayerPrefs key for that
 * tier is absent, it reports the achievement at 100 percent. Each report callback redraws the star
 * panel through achivementSetup, and records the unlock in Prefs only if the report succeeded.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi ;

public class AchivementHandler: MonoBehaviour {



	public Root refs;

	public tk2dSprite[] stars;
	public tk2dSprite empty,filled;
	public tk2dSprite goldNotification,silverNotification,bronzeNotification;
    public GameObject gold,silver,bronze;
    PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
    /// <summary>
    /// Set later by the Authenticate callback; until then, achivement saves the level but skips all
    /// reporting.
    /// </summary>
    bool singnedIn = false;
	// Use this for initialization
	void Start () {
       
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {
            singnedIn = success;
            if (success) print("Signed In");
        });


    }
	public void achivement (int level) {
		// A notice shows only on a rise: with stored level 1, a call with 2 fades in silver, while
		// a repeat call with 1 shows nothing. Levels outside 1 to 3 show no notice.
		if (refs.Prefs.achievementLevel < level) {
			if (level == 1) {
				refs.animations.fadeIn (bronzeNotification, 3f, true);
			} else if (level == 2) {
				refs.animations.fadeIn (silverNotification, 3f, true);
			} else if (level == 3) {
				refs.animations.fadeIn (goldNotification, 3f, true);
			}
		}
      // Saved before the sign-in check, so the local level advances even when the user is not
      // signed in.
      refs.Prefs.setAchivement(level);
        if (!singnedIn) {
            return;
        }
        // An existing PlayerPrefs key for the tier skips the report, and with it the panel
        // refresh.
        if (level == 1 && !PlayerPrefs.HasKey("beginner"))
        {
            Social.ReportProgress(AchivementConstant.achievement_beginner, 100,
                (bool success) => {
                    // The panel is redrawn even when the report fails; only the Prefs unlock
                    // depends on success.
                    achivementSetup(level);
                    if (success) refs.Prefs.achivementUnlock(level);
                });
        }
        else if (level == 2 && !PlayerPrefs.HasKey("intermediate"))
        {
            Social.ReportProgress (AchivementConstant.achievement_intermediate, 100f, 
				(bool success) => {
                achivementSetup(level);
                if (success) refs.Prefs.achivementUnlock(level);
                });
          
        }
        else if (level == 3 && !PlayerPrefs.HasKey("expert"))
        {

            Social.ReportProgress ("ACHIEVEMENT_EXPERT_ID", 100f, 
				(bool success) => {
                achivementSetup(level);
                if (success) refs.Prefs.achivementUnlock(level);
                });
        }

    }

    /// <summary>
    /// Clears every star to the empty sprite first, then fills the first level stars and shows only
    /// the matching medal; level 2 fills stars 0 and 1 and shows silver. Any other level leaves all
    /// stars empty and the medals as they were. Level 3 needs at least three stars.
    /// </summary>
    public void achivementSetup(int level) { 
        for(int i =0;i<stars.Length;i++){ 
            stars[i].SetSprite(empty.spriteId);
        }
        if(level == 1){ 
            bronze.SetActive(true);
            gold.SetActive(false);
            silver.SetActive(false);
            stars[0].SetSprite(filled.spriteId);
        }else if(level == 2){
            bronze.SetActive(false);
            gold.SetActive(false);
            silver.SetActive(true);
            stars[0].SetSprite(filled.spriteId);
            stars[1].SetSprite(filled.spriteId);
        }
       else  if(level == 3){
            bronze.SetActive(false);
            gold.SetActive(true);
            silver.SetActive(false);
            stars[0].SetSprite(filled.spriteId);
            stars[1].SetSprite(filled.spriteId);
            stars[2].SetSprite(filled.spriteId);
        }
    }
  

}
