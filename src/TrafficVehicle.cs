/*
 * Moves a pooled traffic vehicle along the shared RoadManager lanes. start arms the triggers,
 * records the lane and path point, and launches move. move glides to the next point in 240 steps,
 * may switch lane, and restarts itself until stopMovement is set or the lane list runs out.
 * reportAdrenaline credits close calls once per start, and touching a trafficLimiter returns the
 * vehicle to the pool.
 */
using UnityEngine;
using System.Collections;

public class TrafficVehicle : MonoBehaviour {



	public float speed;
	public int lane,leftMostRightLane=1;

	public GameObject[] triggers;
	public Transform rayCast;
	LayerMask mask;
	public GameObject Indicatorleft,Indicatorright,jumpReSetting;


	bool stopMovement;

	public Animation tyre1,tyre2,tyre3;
	public AudioSource audios;

	/// <summary>
	/// previousLane is the lane whose list holds currentPathPoint; currentLane is where the next
	/// point is read, so a lane change applies on the next segment.
	/// </summary>
	int currentLane,previousLane;

	public Transform currentPathPoint,nextPathPoint;
	Vector3 nextPostion, currentPostion;
	
	
	void Start () {
		
		if(!Root.ins.audioHandler.playeGamePlaySound ){
			audios.mute = true;
		}else{
			audios.mute = false;
		}
		
	}
	
	void OnEnable(){
		
		if(!Root.ins.audioHandler.playeGamePlaySound ){
			audios.mute = true;
		}else{
			audios.mute = false;
		}
		
	}
	
	void OnDisable() {
		// move is started by name, so it can be stopped by name here.
		StopCoroutine ("move");
		if(name != "Fuel(Clone)"){
			tyre1.Stop();
			tyre2.Stop();
			if(name == "v11(Clone)"){
				tyre3.Stop();
			}
		}
		
	}
	
	
	public void start(int _lane,Transform _pathPoint){
		
		for (int a = 0; a < triggers.Length; a++) {
			triggers [a].SetActive (true);
		}
		
		
		lane = _lane;
		stopMovement = false;
		
		currentLane = _lane;
		previousLane = _lane;		
		
		currentPathPoint = _pathPoint;	
		currentPostion = transform.position;
		StartCoroutine ("move");
		
		//disable indicators
		Indicatorleft.SetActive(false);
		Indicatorright.SetActive(false);
		mask = Root.ins.game.trafficLayer;
		
		if(name != "Fuel(Clone)"){
			tyre1.Play();
			tyre2.Play();
			if(name == "v11(Clone)"){
				tyre3.Play();
			}
		}
	}

	IEnumerator move() {

		RoadManager road = Root.ins.game.road;

		try {
			// Takes the index of the current point in the previous lane, adds one, and reads that
			// entry from the current lane. Running past the end throws, and the vehicle is
			// despawned.
			nextPathPoint = road.lanes [currentLane].pathPoints [road.lanes [previousLane].pathPoints.IndexOf (currentPathPoint) + 1];
		} catch {
			Root.ins.vehiclePool.despawn(transform);
			yield break;
		}
		
		if (currentLane == previousLane && Random.Range(0,2) == 1) {
			// Integer Range gives -1, 0 or 1, a sideways offset used on half of the segments
			// without a lane change.
			float diversion = Random.Range(-1,2);
			nextPostion = new Vector3(nextPathPoint.position.x+ diversion,
					nextPathPoint.position.y,
					nextPathPoint.position.z);
		}else{
			nextPostion = nextPathPoint.position;
		}

		
		// b/240 reaches exactly 1 at b=240; with 0.01 s waits, a segment takes at least 2.4 s.
		for (int b=1; b < 241; b++) {
			if(stopMovement){
				break;
			}
			
			transform.position = Vector3.Lerp (currentPostion,
					nextPostion, b / 240f);
			transform.rotation = Quaternion.Lerp(currentPathPoint.transform.rotation,
				nextPathPoint.transform.rotation, b / 240f);
			yield return new WaitForSeconds (0.01f);
			
		}

		currentPathPoint = nextPathPoint;
		currentPostion = nextPostion;
		previousLane = currentLane;
		
		//sometimes lane switching and glowing indicators
		if ( Random.Range(0,6) == 0 && Root.ins.game.switchLane) {
			
			
			RaycastHit hitInfo;
			if( Root.ins.game.mode == GameManager.gameMode.singleSide) {
				if(currentLane == 1 || currentLane == 3) {
					if(!Physics.SphereCast(transform.position,2,-transform.right,out hitInfo,20f,(int)mask)){
						StartCoroutine(IndicatorGlow(Indicatorleft));
						currentLane -=1;
					}
				} else if(!Physics.SphereCast(transform.position,2,transform.right,out hitInfo,20f,(int)mask)){
						StartCoroutine(IndicatorGlow(Indicatorright));
						currentLane +=1;
				}//normal
				
			} else {
				
				// Double side pairs lane 0 with 1 and lane 2 with 3. Lanes 0 and 3 cast left, 1
				// and 2 cast right, and each moves to its partner.
				if(currentLane == 0 || currentLane == 3) {
					if(!Physics.SphereCast(transform.position,2,-transform.right,out hitInfo,20f,(int)mask)){
						if(currentLane == 0) {
							StartCoroutine(IndicatorGlow(Indicatorright));
							currentLane +=1;
						} else {
							StartCoroutine(IndicatorGlow(Indicatorleft));
							currentLane -=1;
						}
					}
				}else if(!Physics.SphereCast(transform.position,2,transform.right,out hitInfo,20f,(int)mask)){
						if(currentLane == 2) {
							StartCoroutine(IndicatorGlow(Indicatorright));
							currentLane +=1;
						} else {
							StartCoroutine(IndicatorGlow(Indicatorleft));
							currentLane -=1;
						}
				}
			}
			
		}
		
		// Starts a fresh move rather than looping, so stopping by name still works.
		if (!stopMovement) {
			StartCoroutine ("move");
		}

	}
	
	IEnumerator IndicatorGlow(GameObject indicator){
		
		for(int a = 0;a<3;a++){
			indicator.SetActive (true);
			yield return new WaitForSeconds(0.5f);
			indicator.SetActive(false);
			yield return new WaitForSeconds(0.25f);
		}
		
	}

	void OnTriggerEnter(Collider other) {

		if(other.CompareTag("trafficLimiter")) {
			
			stopMovement = false;
			
			// put the vehicle back into the pool
			Root.ins.vehiclePool.despawn(transform);
			
		}

	}
	
	//passing adrenaline into the character class
	public void reportAdrenaline(int points){
		
		// The triggers stay off until the next start, so a vehicle reports only once.
		for (int a = 0; a < triggers.Length; a++) {
			triggers [a].SetActive (false);
		}
		
		Root.ins.character.adrenalineEarned (points);


		Root.ins.policeIntatiate.closeCalls += points;
		// Reaching closeCallsLimit while police are inactive calls starsUpgrade.
		if (Root.ins.policeIntatiate.closeCalls >= Root.ins.policeIntatiate.closeCallsLimit && !Root.ins.policeIntatiate.policeActivated) {
			Root.ins.policeIntatiate.starsUpgrade ();
		}
		
	}
	
	
	public void stopVehicle(){

		// The move loop breaks on its next step and does not restart.
		stopMovement = true;
		if(name != "Fuel(Clone)"){
			tyre1.Stop();
			tyre2.Stop();
			if(name == "v11(Clone)"){
				tyre3.Stop();
			}
		}
	}
}
