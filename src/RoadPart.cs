/*
 * Builds and clears the contents of one road segment. assignLanes fills this part's four lane
 * lists from its lane holder children, and randomize relies on those lists. randomize sets the
 * traffic density and may place a police station, barricade or railway crossing. It then merges
 * the part's path points into the shared RoadManager lanes, may switch on checkpoint objects, and
 * spawns traffic along the points. empty removes those points again and despawns the placed
 * objects. changeVariation chooses which side scenery child is shown, using
 * RoadManager.pathCounter, which all parts share, to decide how long a desert variation lasts.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadPart : MonoBehaviour {

	public GameObject desertEnv,snowEnv;
	public RoadManager manager;
	public Transform selfTransform;
	/// <summary>
	/// Per-part lane lists. Indices 0 and 1 are filled by game mode in assignLanes, 2 and 3 always
	/// from lane holder children 2 and 3. Each list is merged into manager.lanes at the same index.
	/// </summary>
	public RoadManager.Lane[] lanes;

	public int farObjectsAvailable = 1,
	railingsAvailable = 2,
	nearObjectsAvailable = 3,
	fillersAvailable = 7;

	public Transform farObjectHolders, railingHolders, nearObjectHolders,
	fillerHolders,endPoint,snowEnvVariation,desertEnvVariation;
	public GameObject randomizerObject,checkPointStarter,checkPoint,trafficLanes,checkPointMode2;

	/// <summary>
	/// One more than the index of a lane that randomize leaves without traffic. The default 10
	/// points at index 9; a railway crossing sets 4, so lane 3 stays empty.
	/// </summary>
	private int stopTrafficInlane = 10;
	public Transform lanesHolder;

	public void randomize(){

		Pool vehiclePool = Root.ins.vehiclePool;
		Pool objectsPool = Root.ins.objectsPool ;
		// Reset on every call so a railway crossing only empties a lane on the part that received
		// it.
		stopTrafficInlane = 10;
		
		// Sets Root.ins.game.trafficDensity, which the spawn loop below uses as the exclusive
		// upper bound of a 1-in-N roll.
		trafficDensitySet ();
			
			// instantiating big buildings and police station instead of last buildings
			for(int a = 0;a<nearObjectHolders.childCount ;a++){
			
				
				
				// Barricade case: it consumes the policeStation flag and ends the event, so the
				// station check below fails for this and every later child.
				if(Root.ins.policeIntatiate.policeStation && Root.ins.policeIntatiate.barricates && Root.ins.policeIntatiate.policeActivated){
					if(transform.name == "p1 (0)" || transform.name == "p1 (1)" || transform.name == "p1 (2)"){
						
						Root.ins.policeIntatiate.policeStation = false;
						Root.ins.policeIntatiate.eventStopped ();
						objectsPool.spawn("PoliceBarricates",Vector3.zero,nearObjectHolders.GetChild(a),true);
						continue;
					}
				}
				
				
				// Only parts named p1 (0) to p1 (2) host these objects. Clearing the flag limits
				// this to one station, and break ends the child loop.
				if(Root.ins.policeIntatiate.policeStation && Root.ins.Bike.bikeState!= Bike.bikeStates.Nitro && Root.ins.policeIntatiate.policeActivated){
					if(transform.name == "p1 (0)" || transform.name == "p1 (1)" || transform.name == "p1 (2)"){
						
						Root.ins.policeIntatiate.policeStation = false ;
						objectsPool.spawn(manager.areaName+"_PoliceStation",Vector3.zero,nearObjectHolders.GetChild(a),true);
						break;
					}
				}
				
				
				
				// Clearing railwayCrossing means only the first matching near holder child gets
				// the crossing. Clearing switchLane stops vehicles changing lanes.
				if(Root.ins.game.railwayCrossing && !Root.ins.policeIntatiate.policeActivated && !Root.ins.game.firstTime){
					if(transform.name == "p1 (0)" || transform.name == "p1 (1)" || transform.name == "p1 (2)"){
						
						Root.ins.game.railwayCrossing = false ;
						Root.ins.game.switchLane = false ;
						stopTrafficInlane = 4;
						objectsPool.spawn(manager.areaName+"_RailWayObject",Vector3.zero,nearObjectHolders.GetChild(a),true);
					}
				}
			
			}
		
		// Single-side mode appends lanes 0 and 1 to the shared lists. Other modes insert them at
		// the front, so a newer part's points come before older ones there.
		for(int a = 0 ; a<2 ; a++){
		
			if(Root.ins.game.mode == GameManager.gameMode.singleSide){
				manager.lanes[a].pathPoints.AddRange(lanes[a].pathPoints);
			} else {
				manager.lanes[a].pathPoints.InsertRange(0,lanes[a].pathPoints);
			}
		}
		
		// Lanes 2 and 3 are appended in every mode.
		for(int a=2 ; a<4 ;a++){
		
			manager.lanes[a].pathPoints.AddRange(lanes[a].pathPoints);
		
		}
		
		// The first part after a start only clears the flag and returns, so it gets no checkpoints
		// and no traffic.
		if(Root.ins.game.justStarted){
			
			Root.ins.game.justStarted = false;
			return;
			
		}else {
			
			// A checkpoint starter appears on a 1 in 5 roll (Random.Range(0,5) gives 0 to 4). It
			// needs more than seven checkpoint counts and no checkpoint run, time trail or police
			// chase in progress.
			if(RoadManager.instance.lastIndexPart  < 3 && 
			   Root.ins.game.mode != GameManager.gameMode.timeTrail && 
			   !Root.ins.game.firstTime && 
			   RoadManager.instance.nextPartIndex < 3 && 
			   Random.Range(0,5) == 1 && 
			   RoadManager.instance.checkPointCounter >7 && 
			   !RoadManager.instance.checkPointStartBool && 
			   !Root.ins.policeIntatiate.timeTrail && 
			   !Root.ins.policeIntatiate.policeActivated){
					checkPointStarter.SetActive(true);
			}
			
			
			if(RoadManager.instance.checkPointStartBool && RoadManager.instance.checkPointBool){
					checkPoint.SetActive(true);
			}
			
			//for time trail mode 2
			if(RoadManager.instance.timeTrailMode2 && !Root.ins.game.firstTime){
				checkPointMode2.SetActive(true);
				RoadManager.instance.timeTrailMode2 = false;
			}
		}

		
		//populate traffic along lanes
		for (int a = 0; a < lanes.Length; a++) {

			// Skips lane index stopTrafficInlane-1; for example, 4 after a railway crossing leaves
			// lane 3 empty.
			if(a == stopTrafficInlane-1){
				continue;
			}
			for (int b = 0; b < lanes[a].pathPoints.Count; b++) {
				// Random.Range(0,N) returns 0 to N-1, so each point gets a vehicle with chance
				// 1/N. Density 5 gives 1 in 5; density 0 returns 0, so no traffic.
				if(Random.Range(0,Root.ins.game.trafficDensity) == 1){
				
					PoolObject spawnObject ;				
					
					
					// countVehicle decides the kind. With collectibleItem1 set, spawns 0, 3, 6 and
					// so on are Alarms. Otherwise every nitroDensity-th spawn after the first is a
					// Nitro, except on p1 (3) and p1 (4). Alarm and Nitro are not started, so they
					// stay where they spawn.
					if(RoadManager.instance.countVehicle % 3 == 0 && Root.ins.game.collectibleItem1){
						spawnObject = vehiclePool.spawn("Alarm",lanes[a].pathPoints[b].position,manager.vehicleHolder,false,lanes[a].pathPoints[b].eulerAngles);
					} else if(RoadManager.instance.countVehicle% RoadManager.instance.nitroDensity == 0 && RoadManager.instance.countVehicle > 0 && transform.name !="p1 (3)"&& transform.name !="p1 (4)"){
						spawnObject = vehiclePool.spawn("Nitro",lanes[a].pathPoints[b].position,manager.vehicleHolder,false,lanes[a].pathPoints[b].eulerAngles);
					} else {
						// Random.Range(2,13) yields names v2 to v12; only these vehicles are
						// started on lane a at this point.
						spawnObject = vehiclePool.spawn("v" + Random.Range(2,13),lanes[a].pathPoints[b].position,manager.vehicleHolder,false,lanes[a].pathPoints[b].eulerAngles);
						spawnObject.vehicle.start(a,lanes[a].pathPoints[b]);
					}
					
					
					
					RoadManager.instance.countVehicle++;
				}
			}
		}
	}

	
	//changing the variation of side Landscapes from the varitons that are in each part
	public void changeVariation(){
		// Desert: when pathCounter is below 1 a new variation is picked first. Then every
		// variation child is hidden and one is shown, chosen by part name.
		if(manager.areaName == "desert" && 0<desertEnvVariation.childCount){
			if (manager.pathCounter < 1) {
				changeVaraitionDesert();
			}
			
			//set inactive
			for (int a = 0; a <desertEnvVariation.childCount; a++) {
				desertEnvVariation.GetChild(a).gameObject.SetActive(false);
			}
			
			if(manager.desertV == RoadManager.desertVariation.mountain){
				
				// Reset to -1 so the increment at the end makes it 0 and the next call picks a new
				// variation. Mountain therefore spans counter values 0 to 15 (16 parts); the two
				// variations below span 0 to 8 (9 parts).
				if (manager.pathCounter >= 15) {
					manager.pathCounter = -1;
				}
				
				if(transform.name == "p1 (0)" || transform.name == "p1 (1)" || transform.name == "p1 (2)"){
					// rand is 0 to 9: values 0 to 6 show part2 (70%), 7 shows part5, 8 shows
					// part9, 9 shows part1.
					int rand = Random.Range(0,10);
					if(rand < 7){
						desertEnvVariation.FindChild("part2").gameObject.SetActive(true);
					}else if(rand < 8){
						desertEnvVariation.FindChild("part5").gameObject.SetActive(true);
					}else if(rand < 9){
						desertEnvVariation.FindChild("part9").gameObject.SetActive(true);
					} else {
						desertEnvVariation.FindChild("part1").gameObject.SetActive(true);
					}
				}else if(transform.name == "p1 (3)" || transform.name == "p1 (4)"){
					desertEnvVariation.FindChild("part12").gameObject.SetActive(true);
				}else {
					desertEnvVariation.FindChild("part13").gameObject.SetActive(true);
				}
				
			}else if(manager.desertV == RoadManager.desertVariation.mountain_near){
				
				if (manager.pathCounter >= 8) {
					manager.pathCounter = -1;
				}
				
				if(transform.name == "p1 (0)" || transform.name == "p1 (1)" || transform.name == "p1 (2)"){
					desertEnvVariation.FindChild("part3").gameObject.SetActive(true);
				}else if(transform.name == "p1 (3)" || transform.name == "p1 (4)"){
					desertEnvVariation.FindChild("part4").gameObject.SetActive(true);
				} else {
					desertEnvVariation.FindChild("part13").gameObject.SetActive(true);
				}
			}else if(manager.desertV == RoadManager.desertVariation.desert_full){
				

				
				if (manager.pathCounter >= 8) {
					manager.pathCounter = -1;
				}
				
				if(transform.name == "p1 (0)" || transform.name == "p1 (1)" || transform.name == "p1 (2)"){
					if(Random.Range(0,2) == 0){
						desertEnvVariation.FindChild("part6").gameObject.SetActive(true);
					}else{
						desertEnvVariation.FindChild("part7").gameObject.SetActive(true);
					}
				}else if(transform.name == "p1 (3)" || transform.name == "p1 (4)"){
					desertEnvVariation.FindChild("part8").gameObject.SetActive(true);
				} else {
					desertEnvVariation.FindChild("part13").gameObject.SetActive(true);
				}
			}
		}
			
			
			
		
		if(manager.areaName == "snow" && 0<snowEnvVariation.childCount){
			
			//set inactive
			for (int a = 0; a <snowEnvVariation.childCount; a++) {
				snowEnvVariation.GetChild(a).gameObject.SetActive(false);
			}
			
			// Snow shows one child chosen uniformly; the counter still advances below.
			snowEnvVariation.GetChild(Random.Range(0,snowEnvVariation.childCount)).gameObject.SetActive(true);
			
		}
		
		// Incremented for every area, not only desert.
		manager.pathCounter ++;
		
	}
	
	/// <summary>
	/// Always moves to one of the other two desert variations with equal odds, since a is 0 or 1.
	/// </summary>
	private void changeVaraitionDesert(){
		
		int a = Random.Range(0,2);
		if(manager.desertV == RoadManager.desertVariation.mountain){
			if(a == 0){
				manager.desertV = RoadManager.desertVariation.desert_full;
			}else{
				if (a == 1) {
					manager.desertV = RoadManager.desertVariation.mountain_near;
				}
			}
		} else if(manager.desertV == RoadManager.desertVariation.desert_full){
			if(a == 0){
				manager.desertV = RoadManager.desertVariation.mountain;
			}else{
				if (a == 1) {
					manager.desertV = RoadManager.desertVariation.mountain_near;
				}
			}
		} else {
			if(a == 0){
				manager.desertV = RoadManager.desertVariation.mountain;
			}else{
				if (a == 1) {
					manager.desertV = RoadManager.desertVariation.desert_full;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Undoes randomize: hides the checkpoint objects on p1 (0) to p1 (2), removes this part's
	/// points from the shared lanes, and returns the first child of each near holder to the object
	/// pool.
	/// </summary>
	public void empty(){
	
		Pool vehiclePool = Root.ins.vehiclePool;
		Pool objectsPool = Root.ins.objectsPool;
		
		if(gameObject.name == "p1 (0)" || gameObject.name == "p1 (1)" || gameObject.name == "p1 (2)"){
			checkPointStarter.SetActive(false);
			checkPoint.SetActive(false);
			checkPointMode2.SetActive(false);
		}
		
		//removes reference to self from traffic path points
		for (int a = 0; a < lanes.Length; a++) {
			for (int b = 0; b < lanes[a].pathPoints.Count; b++) {
				// Contains skips points that are not in the shared list.
				if(manager.lanes[a].pathPoints.Contains(lanes[a].pathPoints[b])){
					manager.lanes[a].pathPoints.Remove(lanes[a].pathPoints[b]);
				}
			}
		}
		
		for(int a = 0;a<nearObjectHolders.childCount ;a++){
				if(nearObjectHolders.GetChild(a).childCount > 0) {
			
					objectsPool.despawn(nearObjectHolders.GetChild(a).GetChild(0));
					
				}
			}
	}

	public void assignLanes() {

		if (Root.ins.game.mode == GameManager.gameMode.doubleSide || Root.ins.game.mode == GameManager.gameMode.timeTrail){
		
			for (int a = 0; a < 2; a++) {
				
				// doubleSide traffic
				lanes[a].pathPoints.Clear();
				// Double side and time trail read lane holder children 0 and 1 backwards,
				// reversing the point order of those lanes.
				for (int b = lanesHolder.GetChild(a).childCount - 1; b >= 0; b--) {
					lanes[a].pathPoints.Add(lanesHolder.GetChild(a).GetChild(b));
				}
			}
		}

		if (Root.ins.game.mode == GameManager.gameMode.singleSide) {
			int a = 0;
			int b = 4;
			while (a < 2) {
				
				//normal traffic
				lanes[a].pathPoints.Clear();
				for (int c = 0; c < lanesHolder.GetChild(a).childCount; c++) {
					// Single side fills lanes 0 and 1 from holder children 4 and 5 (b starts at
					// 4), with the count taken from child a.
					lanes[a].pathPoints.Add(lanesHolder.GetChild(b).GetChild(c));
				}

				a++;
				b++;
			}
		}

		for (int a = 2; a < 4; a++) {
			lanes[a].pathPoints.Clear();
			for (int b = 0; b < lanesHolder.GetChild(a).childCount; b++) {
				lanes[a].pathPoints.Add(lanesHolder.GetChild(a).GetChild(b));
			}
		}
	}
	
	//toggle the avialablity of the pathpoints
	public void togglePathPointMesh(){
	
		for (int a = 0; a < trafficLanes.transform.childCount; a++) {
			Transform trafficLane = trafficLanes.transform.GetChild(a).transform;
			
			for (int b = 0; b < trafficLane.childCount ; b++) {
				MeshRenderer  mesh = trafficLane.GetChild(b).GetComponent<MeshRenderer>();
				// Flips each renderer, so two calls restore the original visibility.
				mesh.enabled = !mesh.enabled;
			}
		}
	}
	
	
	// Depending upon the game situations the values change
	public void trafficDensitySet() {
		
		// The first matching case wins. 0 turns traffic off; higher values make it sparser.
		if(Root.ins.game.firstTime || Root.ins.policeIntatiate.dualAttack){
			Root.ins.game.trafficDensity = 0;
		} else if(Root.ins.policeIntatiate.timeTrail){
			Root.ins.game.trafficDensity = 3;
		} else if (Root.ins.policeIntatiate.policeActivated){
			Root.ins.game.trafficDensity = 20;
		} else if (name == "p1 (3)" || name == "p1 (4)"){
			Root.ins.game.trafficDensity = 10;
		} else if (Root.ins.game.mode == GameManager.gameMode.timeTrail){
			Root.ins.game.trafficDensity = 4;
		} else {
			Root.ins.game.trafficDensity = 5;
		}
		
	}
	
}
