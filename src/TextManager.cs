/*
 * Chooses the German, Spanish or English string table from the system language in Awake. It writes
 * fixed indices into the buy buttons, the character's call text, the time trial strings on Root,
 * the four tutorial labels and the skills label.
 */
using UnityEngine;


public class TextManager : MonoBehaviour
{
    public Root refs;
    public string[] English, spanish, german, curentlyUsed;
    public tk2dTextMesh[] buyNow,tutText;
    public tk2dTextMesh skills;
    void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.German)
        {
            curentlyUsed = german;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            curentlyUsed = spanish;
        }
        else
            curentlyUsed = English;
        foreach (tk2dTextMesh _text in buyNow)
        {
            _text.text = curentlyUsed[0];
        }
        refs.character.callString = curentlyUsed[1];
        refs.timeTrailOneText = curentlyUsed[2];
        refs.timeTrailOneDieText = curentlyUsed[3];
        refs.timeTrailTwoText = curentlyUsed[4];
        refs.timeTrailTwoDieText = curentlyUsed[5];
        tutText[0].text = curentlyUsed[6];
        tutText[1].text = curentlyUsed[7];
        tutText[2].text = curentlyUsed[8];
        tutText[3].text = curentlyUsed[9];
        // Index 13 is read while 10 to 12 are not used here, so each table needs at least 14
        // entries.
        skills.text = curentlyUsed[13];
    }

}
