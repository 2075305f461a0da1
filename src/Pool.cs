using UnityEngine;


/// <summary>
/// Holds no state and does nothing at runtime.
/// </summary>
public class PoolManager : MonoBehaviour
{
	public PoolManager()
	{
	}

	void
	Start()
	{
	}

	void
	Update()
	{
	}
}

/// <summary>
/// Caches its own Transform and GameObject and carries a vehicle or FOT reference for whoever pools
/// it.
/// </summary>
public class PoolObject : MonoBehaviour
{
	//Transform variable
	public Transform					selfTransform;

	public GameObject					selfGameObject;

	public TrafficVehicle				vehicle;

	public FOTobject 					fotObject;
	
	//Assign variables.
	public void							AssignVariables()
	{
		selfTransform					=	transform;
		selfGameObject					=	gameObject;
	}

	void
	Awake()
	{
		// Only fills in references left empty, so values set through AssignVariables or the
		// Inspector are kept.
		if (this.selfTransform == null)
			this.selfTransform			=	transform;
		if (this.selfGameObject == null)
			this.selfGameObject			=	gameObject;
	}

	public void
		Shout(string	what)
	{
	}
}
