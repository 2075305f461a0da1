/*
 * In Awake, deactivates its object if the object is active within 0.1 s of level load. It logs a
 * path of up to six names, from the object up through its parents.
 */
using UnityEngine;

public class deactiveOnStart : MonoBehaviour {
	void Awake() {
		// Awake runs on first activation, so an object first activated after 0.1 s stays on.
		if(gameObject.activeSelf && Time.timeSinceLevelLoad < 0.1f){
			print("deactivate " + getHir());
			gameObject.SetActive(false);			
		}
	}

	string getHir(){

		string col = string.Empty;

		try{
			col = transform.gameObject.name ;
		}catch(System.Exception){
			return col;
		}
		
		try{
			// At the root, parent is null and the access throws, which is caught here and ends the
			// path, giving "parentName/objectName" for a child of a root object.
			col = transform.parent.gameObject.name + "/" + col;
		}catch(System.Exception){
			return col;
		}
		
		try{
			col = transform.parent.parent.gameObject.name + "/" + col;
		}catch(System.Exception){
			return col;
		}
		
		try{
			col = transform.parent.parent.parent.gameObject.name + "/" + col;
		}catch(System.Exception){
			return col;
		}

		try{
			col = transform.parent.parent.parent.parent.gameObject.name + "/" + col;
		}catch(System.Exception){
			return col;
		}

		try{
			col = transform.parent.parent.parent.parent.parent.gameObject.name + "/" + col;
		}catch(System.Exception){
			return col;
		}

		return col;
	}
}
