/*
 * Scrolls road parts as a treadmill. start records the first part's position as the recycle line
 * and runs moving. Each tick, moving shifts every part back by the bike's distance this frame.
 * Once the front part passes behind the line, it is moved to the last part's endPoint and to the
 * end of the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadPartManager : MonoBehaviour {

	public Vector3 endPos;

	public Transform trafficHolder;

	public List<RoadPart> parts = new List<RoadPart> ();

	public void start(){
		endPos = parts [0].transform.position;
		StartCoroutine ("moving");
	}
	
	IEnumerator moving(){
		RoadPart firstPart = parts [0];
			
		StartCoroutine("loadTraffic");
		
		while (true) {
			
			// At most one part is recycled per tick; parts must not be empty.
			if(firstPart.transform.position.z < endPos.z ){
				
				// rest the parts position
				parts.Remove(firstPart);
				firstPart.transform.position = parts[parts.Count-1].endPoint.position;
				parts.Add(firstPart);
				
				firstPart = parts [0];

			}
			
			for (int a = 0 ; a < parts.Count ;a++){
			
				parts[a].transform.localPosition -= new Vector3(0,0,Root.ins.character.bike.distanceThisFrame);
			}
			
			yield return new WaitForSeconds(Root.nw);
		}
	}
		
		IEnumerator loadTraffic(){
			
				yield return new WaitForSeconds(0.1f);
				
				for (int a = 0; a < trafficHolder.childCount; a++) {
					
					for (int b = 0; b < trafficHolder.GetChild(a).childCount; b++) {
						
						// Each point has a 1 in 4 chance of getting a v1 vehicle, which is spawned
						// but not started.
						if(Random.Range(0,4) == 1){
							
							Transform spawnPoint = trafficHolder.GetChild(a).GetChild(b);
							Root.ins.vehiclePool.spawn("v1",spawnPoint.position,trafficHolder,false,spawnPoint.eulerAngles);
							
						}
						
					}
					
				}
	}

	//temp way of loading vehicles without algorithm
	void loadAVehicle(){
		
		
		
				// Gives one or two vehicles, since the upper bound is exclusive.
				int laneCount = Random.Range(1,3);
				
				for (int a = 0; a < laneCount; a++) {
					
					
					int randomLane = Random.Range(0,trafficHolder.childCount);
					int randomPathPoint = Random.Range(0,trafficHolder.GetChild(randomLane).childCount);
					
					Transform spawnPoint = trafficHolder.GetChild(randomLane).GetChild(randomPathPoint);
					Root.ins.vehiclePool.spawn("v1",spawnPoint.position,trafficHolder,false,spawnPoint.eulerAngles);
					
				}
				
	}
}
