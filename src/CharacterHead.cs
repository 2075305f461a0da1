/*
 * Reads the tracked head pose from stored on each physics step while the character is moving. It
 * shakes cameraShake by a random offset scaled from shake_intensity. It also steers the bike with
 * a lean angle zr, taken from the left analog stick when gamepad support is on and otherwise from
 * the stored head's z roll. LateUpdate copies the stored rotation onto rotatingHead while follow
 * is set, and reset zeroes rotations and limits and recenters the headset view.
 */
using UnityEngine;
using System;


public class CharacterHead : MonoBehaviour
{
    public Character character;
    public Transform stored;
    public Transform cardBoardHead;
    public Transform pesudoHead;
    public Transform rotatingHead;
	public Transform cameraShake;
	public Vector3 initPos;
	public Quaternion initRot;
    public bool follow;
    public bool onBike;
    public float currentRotation;
    public float leftYLimit = 270, rightYLimit = 90, upperLimit = 10, lowerLimit = 340, yHeadEdit;
    float zr, yr, xr;
    public float fuelChange = -0.001f;
    public Bike bike;
    Quaternion _bikeRotation;
    [HideInInspector]
    public Animation cameraAnim;
	[HideInInspector]
	public float shake_intensity = 0.008f;
    void Start()
    {
        cameraAnim = GetComponent<Animation>();
		initPos = transform.localPosition;
		initRot = rotatingHead.localRotation;
    }
	public void _changeShakeIntensity(float _shake = 0)
	{
		shake_intensity = _shake;
	}
    void FixedUpdate()
    {
        
		if (character.isMoving) { 
		if (shake_intensity > 0)
		{
			// With the default intensity of 0.008, each position axis lands within ±0.0006 after
			// the 0.075 scale.
			cameraShake.localPosition = new Vector3(UnityEngine.Random.Range(-shake_intensity, shake_intensity), UnityEngine.Random.Range(-shake_intensity, shake_intensity), UnityEngine.Random.Range(-shake_intensity, shake_intensity))*0.075f;
			// Builds a raw quaternion with w of 1 and random x, y, z of at most 0.00072, which
			// gives a near-identity tilt.
			cameraShake.localRotation = new Quaternion(UnityEngine.Random.Range(-shake_intensity, shake_intensity) * 0.09f, UnityEngine.Random.Range(-shake_intensity, shake_intensity) * 0.09f, UnityEngine.Random.Range(-shake_intensity, shake_intensity) * 0.09f, 1);

                
		}
            yr = -(360f - stored.localEulerAngles.y);
            if (Root.ins.game.gamePadSupport)
            {
                // The stick value is scaled by 25, so a full deflection of 1 gives a 25 degree
                // lean.
                zr = controller.ins.leftAnalog * 25f;
            } else {
                zr = stored.localEulerAngles.z;
            }
            xr = stored.localEulerAngles.x;
            if (bike != null)
            {
                _bikeRotation = Quaternion.Euler(new Vector3(0, -zr, zr * 2f));
                // The same zr is passed as both arguments to bike.rotate.
                bike.rotate(zr, zr);

            }
        }
    }
    void LateUpdate()
    {

        if (follow)
            rotatingHead.rotation = stored.localRotation;
    }
    public void rotateLimitReset(float changeInLimit)
    {
        // Adds to a running offset; reset sets it back to zero.
        currentRotation += changeInLimit;
    }

    public void trackingHead()
    {

    }
    public void normalHead()
    {

    }
    public void reset()
    {
		currentRotation = 0;
        // Restores the same y limits as the field defaults; upperLimit and lowerLimit are left as
        // they are.
        leftYLimit = 270;
        rightYLimit = 90;
		transform.localPosition = Vector3.zero;
        transform.eulerAngles = Vector3.zero;
        rotatingHead.eulerAngles = Vector3.zero;
        stored.eulerAngles = Vector3.zero;
		Root.ins.CB.Recenter ();
		cameraShake.localPosition = new Vector3 (0, 0, 0);
		cameraShake.rotation = Quaternion.identity;
    }
}
