/*
 * Drives the rider. startBike moves the head onto the bike, starts it, and begins a coroutine that
 * raycasts ahead for traffic every 0.1 seconds while castRay holds. Hit acts once per ride because
 * of the isMoving guard. It raises the static imHit event, stops the bike and schedules a return
 * to the garage. With the hit effect it also plays a crash sound and turns the bike and head into
 * physics bodies thrown by impulses. reset undoes that physics state and zeroes adrenaline; the
 * static i holds the last instance to run Awake.
 */
using UnityEngine;
using System.Collections;
public class Character : MonoBehaviour
{
    public static Character i;
    public static event voidDel imHit;
    public delegate void voidDel();
    public string callString;
    public Transform rotationTransform;
    public Animation cameraMovemnt;
    Vector3 initPos;
    public float startSpeed, topSpeed, acceleration;
    public CharacterHead head;
    public Bike bike;
    public bool isMoving;
    public bool castRay;
    public int adrenalinePoints;
    public Color adrenalineColor;
    public Transform fotParent;
    public tk2dSprite flashLight;
     public Transform headTrans,bikeTrans;
    void Awake()
    {

        i = this;
    }
    void Start()
    {
        initPos = transform.localPosition;
    }
    public void goTo(Transform _transform)
    {
        transform.position = _transform.position;
        transform.rotation = _transform.rotation;
    }
    public void startBike()
    {
        // bikeTrans is first assigned here, and Hit and reset read it, so startBike must have run
        // before either.
        bikeTrans = bike.transform;
        // The head rides under the bike's head parent; stopBike puts it back under this transform.
        headTrans.SetParent(bike.headParent);
        bike.start();
        isMoving = true;
        castRay = true;
        StartCoroutine(ridingThings());
    }
    IEnumerator ridingThings()
    {
        Transform rayCastPoint = bike.rayCastPoint;
        RaycastHit hitInfo = new RaycastHit();
        // The cast reaches 50 units and only hits colliders on the game manager's traffic layer.
        LayerMask mask = Root.ins.game.trafficLayer;
        while (castRay)
        {
            Physics.Raycast(rayCastPoint.position, rayCastPoint.forward, out hitInfo, 50f, mask);
            if (hitInfo.collider != null)
            {
                if (hitInfo.collider.tag.Equals("trafficVehicleFront"))
                {
                }
                if (hitInfo.collider.tag.Equals("trafficVehicleBack"))
                {
                }
            }
            // Polls every 0.1 seconds rather than each frame; the loop ends at the first check
            // after stopBike clears castRay.
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void stopBike(bool makeHitEffect = false)
    {
        bike.stop();
        castRay = false;
        isMoving = false;
        headTrans.SetParent(transform);
        if (makeHitEffect)
        {
            // bikeIDUsed counts from one, so id 1 hides bikesModel[0]; any exception from the
            // lookup is swallowed.
            try { Root.ins.game.bikesModel[Root.ins.game.bikeIDUsed - 1].SetActive(false); } catch { }
        }

    }
    public void Hit(bool makeHitEffect = true,float reStartTime = 6)
    {

        // stopBike below clears isMoving, so a second Hit during the same crash returns here.
        if (!isMoving){
            return;
        }
        if(imHit!=null)
        imHit();
        print("AH!");
        stopBike(makeHitEffect);
        // The garage return is scheduled before the effect branch, so it happens after reStartTime
        // seconds, 6 by default, with or without the effect.
        StartCoroutine(restart(reStartTime));

       if(!makeHitEffect)
            return;
        Root.ins.audioHandler.bikeAudioOtherSingleTon.clip = Root.ins.audioHandler.bikeCrash;
        Root.ins.audioHandler.bikeAudioOtherSingleTon.Play();
        Root.ins.audioHandler.bikeAudioOtherSingleTon.loop = false;
        // Adds 10 degrees of yaw to the bike on impact.
        bikeTrans.localEulerAngles = bikeTrans.localEulerAngles+ new Vector3 (0,10,0);
        
     
          // Turns the bike's colliders from triggers to solid so the thrown bike collides with the
          // world; reset turns them back.
          BoxCollider[] test = bikeTrans.GetComponents<BoxCollider>();
          for (int i = 0; i < test.Length; i++)
          {
              test[i].isTrigger = false;
          }    
        Rigidbody rb = bikeTrans.GetComponent<Rigidbody>();
        Rigidbody headRb = headTrans.GetComponent<Rigidbody>();
            headRb.isKinematic = false;
            headRb.useGravity = true;
            // The head gets impulses of 200 along the bike's forward and 90 along its up. The bike
            // then gets smaller ones, 50 up and 5 forward, taken from the head's axes.
            headRb.AddForce(bikeTrans.forward*200, ForceMode.Impulse);
            headRb.AddForce(bikeTrans.up * 90, ForceMode.Impulse);
        headTrans.GetComponent<BoxCollider>().isTrigger = false;
       
        rb.useGravity = true;
            rb.isKinematic = false;
            rb.AddForce(headTrans.up * 50, ForceMode.Impulse);
            rb.AddForce(headTrans.forward * 5, ForceMode.Impulse);
    }
    IEnumerator restart(float time) {
        yield return new WaitForSeconds(time);
        Root.ins.game.gotoGarage();
        yield break;
    }
    IEnumerator reset_c ()
    {
        yield return new WaitForSeconds(5);
        reset();
        yield break;
    }
    public void reset()
    {

        // Moves to the world origin, not back to initPos.
        transform.position = new Vector3(0, 0, 0);
        BoxCollider[] test = bikeTrans.GetComponents<BoxCollider>();
        for (int i = 0; i < test.Length; i++)
        {
            test[i].isTrigger = true;
        }    
        // Restores kinematic, gravity-free bodies and trigger colliders so the bike and head
        // follow their parents again.
        bikeTrans.GetComponent<Rigidbody>().isKinematic = true;
        bikeTrans.GetComponent<Rigidbody>().useGravity = false;
        headTrans.GetComponent<BoxCollider>().isTrigger = true;
        headTrans.GetComponent<Rigidbody>().useGravity = false;
        headTrans.GetComponent<Rigidbody>().isKinematic = true;
        bike.glassCrack.SetActive(false);
        adrenalinePoints = 0;
        bike.reset();
        head.reset();
    }
    public void adrenalineEarned(int _points)
    {

        // Points build up until reset; each award also spawns an effect under fotParent with a 0.5
        // argument.
        adrenalinePoints += _points;
        Root.ins.fot.instantiate(Vector3.zero, fotParent, .50f);

    }
    public void adrenalineEarned(string _points)
    {
        // Spawns the same effect without changing adrenalinePoints.
        Root.ins.fot.instantiate(Vector3.zero, fotParent, .50f);
    }
    public void flashLightShow()
    {
        // Sets the flash to opaque white, then fades it out over 0.35 seconds.
        flashLight.color = new Color(1, 1, 1, 1f);
        Root.ins.animations.fadeOut(flashLight, .35f, false);
    }
}
