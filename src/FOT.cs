using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the pooled "FOT" effect under a parent for a while, then returns it to the common pool.
/// </summary>
public class FOT : MonoBehaviour {

	public void instantiate(Vector3 position, Transform parent, float time){
		PoolObject fot = Root.ins.commonPool.spawn("FOT", position, parent, true);
		StartCoroutine(despawnAfter(fot.transform, time));
	}

	IEnumerator despawnAfter(Transform fot, float time){
		yield return new WaitForSeconds(time);
		Root.ins.commonPool.despawn(fot);
	}
}
