using UnityEngine;
using System.Collections;

public class sdasd : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        // Hides and re-shows each child in turn, one second apart, so n children take n seconds.
        for(int i=0;i<transform.childCount;i++)
        { 
            transform.GetChild(i).gameObject.SetActive(false);
            yield return new WaitForSeconds(1);
            transform.GetChild(i).gameObject.SetActive(true);

        }
        yield break;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
