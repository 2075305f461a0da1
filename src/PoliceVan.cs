/*
 * Drives a police van that chases the player's bike. Enabling the component starts a
 * flashing-light loop and the first chase. makeChase puts the van at the back anchor and arms it.
 * FollowBike then picks the left or right anchor once and keeps the van there, and touching a
 * trigger named "left" or "right" starts one of three timed manoeuvres. Each manoeuvre ends by
 * starting another chase or by calling resetVan, which stops all coroutines and tells the shared
 * police controller the event is over. The flags goleft, goRight, moveAhead, triggered and delay
 * are shared state that these steps set and clear in turn.
 */
using UnityEngine;
using System.Collections;

public class PoliceVan : MonoBehaviour
{
    /// <summary>
    /// Anchor transforms whose positions FollowBike copies into targetPostion; back is also where
    /// every chase starts.
    /// </summary>
    public Transform forward;
    public Transform left;
    public Transform right;
    public Transform back;

    /// <summary>
    /// Both are put back to vanHolderPostion at each chase start, so the turn animations begin from
    /// the same local pose.
    /// </summary>
    public Transform vanHolder;
    public Transform vanChildTransform;

    public GameObject flashLightRed;
    public GameObject flashLightBlue;
    public GameObject flashLightRed2;
    public GameObject flashLightBlue2;

    public GameObject backLight;
    public GameObject backLight2;

    public Animation tyre1;
    public Animation tyre2;
    public Animation tyre3;
    public Animation tyre4;
    public Animation turnVan;
    public Animation vanChild;

    public float animLength;

    private Transform targetBike;
    /// <summary>
    /// While true, FollowBike turns the van to the bike's heading; manoeuvres clear it and
    /// makeChase sets it again.
    /// </summary>
    private bool trackRotation = true;
    public LayerMask Mask;

    public static PoliceVan instance;

    private Vector3 targetPostion;
    private Vector3 vanHolderPostion;

    /// <summary>
    /// moveAhead arms a one-time side choice in FollowBike; triggered lets OnTriggerEnter start
    /// only one manoeuvre per chase.
    /// </summary>
    private bool moveAhead;
    private bool goleft;
    private bool goRight;
    private bool goForward;
    private bool goBack;
    private bool triggered;
    /// <summary>
    /// OnEnable sets 1 and each makeChase adds one, so the manoeuvres' count &lt; 4 checks allow
    /// three chases in a row (count 2, 3, 4) before resetVan.
    /// </summary>
    public int count = 1;
    /// <summary>
    /// Used as a mode value: 1 while a chase runs, which makes FollowBike snap the van to its
    /// target on each call; resetVan and stopVan set 0, and the initial 4 also disables snapping.
    /// </summary>
    public float delay = 4;

    public AudioSource audio;

    void Start()
    {
        instance = this;
        vanHolderPostion = new Vector3(-0.34f, -0.05f, -5.4f);

        // Mute follows the gameplay-sound setting; OnEnable repeats the check so each new enable
        // picks up the current value.
        if (Root.ins.audioHandler.playeGamePlaySound == false)
        {
            audio.mute = true;
        }
        else
        {
            audio.mute = false;
        }
    }

    void OnEnable()
    {
        if (Root.ins.audioHandler.playeGamePlaySound == false)
        {
            audio.mute = true;
        }
        else
        {
            audio.mute = false;
        }

        moveAhead = false;

        vanHolder.localPosition = vanHolderPostion;

        targetBike = Root.ins.Bike.transform;
        instance = this;

        StartCoroutine("lightingEffect");
        
        // Resetting count here makes the chase limit apply per activation.
        count = 1;
        StartCoroutine(makeChase());
    }

    IEnumerator lightingEffect()
    {
        // The second pair stays off unless dualAttack is set; in the loop it blinks in step with
        // the first pair, 0.65 s per colour.
        flashLightRed2.SetActive(false);
        flashLightBlue2.SetActive(false);
        while (true)
        {
            flashLightRed.SetActive(true);
            flashLightBlue.SetActive(false);
            if (Root.ins.policeIntatiate.dualAttack)
            {
                flashLightRed2.SetActive(true);
                flashLightBlue2.SetActive(false);
            }
            yield return new WaitForSeconds(0.65f);
            flashLightRed.SetActive(false);
            flashLightBlue.SetActive(true);
            if (Root.ins.policeIntatiate.dualAttack)
            {
                flashLightRed2.SetActive(false);
                flashLightBlue2.SetActive(true);
            }
            yield return new WaitForSeconds(0.65f);
        }
    }

    IEnumerator makeChase(float time = 0)
    {
        if (Root.ins.character.isMoving && Root.ins.policeIntatiate.policeActivated)
        {
            yield return new WaitForSeconds(time);

            // Nitro cancels the chase: resetVan calls StopAllCoroutines, so this coroutine does
            // not resume after the following yield.
            if (Root.ins.Bike.bikeState == Bike.bikeStates.Nitro)
            {
                resetVan();
                yield return null;
            }

            triggered = false;
            goleft = false;
            goRight = false;
            goForward = false;

            // Each chase starts at the back anchor, flattened to y = 0.
            transform.position = new Vector3(back.position.x, 0, back.position.z);
            vanHolder.localPosition = vanHolderPostion;
            // This Quaternion constructor takes raw x, y, z, w components, not Euler angles.
            vanHolder.localRotation = new Quaternion(0, 180, 0, 0);
            trackRotation = true;

            count++;
            delay = 1;

            backLight.SetActive(false);
            backLight2.SetActive(false);

            Root.ins.policeIntatiate.policeFollwoing = true;
            vanChildTransform.localRotation = new Quaternion(0, 180, 0, 0);
            vanChildTransform.localPosition = vanHolderPostion;
            moveAhead = true;

            tyre1.Play();
            tyre2.Play();
            if (Root.ins.policeIntatiate.dualAttack)
            {
                tyre3.Play();
                tyre4.Play();
            }
        }
        else
        {
            resetVan();
            tyre1.Stop();
            tyre2.Stop();
        }

        yield return null;
    }

    public void FollowBike()
    {
        if (!Root.ins.character.isMoving)
            return;

        if (Root.ins.policeIntatiate.dualAttack == true && moveAhead == true)
        {
            goleft = true;
            moveAhead = false;
        }
        else
        {
            RaycastHit hit;
            // A sphere of radius 2 is cast 17 units along the van's right against Mask; a hit
            // sends the van to the left anchor, no hit sends it to the right, and dual attack
            // always takes the left.
            if (Physics.SphereCast(transform.position, 2, transform.right, out hit, 17, Mask) && moveAhead)
            {
                goleft = true;
                moveAhead = false;
            }
            else if (moveAhead)
            {
                goRight = true;
                moveAhead = false;
            }
        }

        changeTransform();
        // Snapping happens only while a chase runs (delay 1), with y forced to 0.
        if (delay == 1)
        {
            transform.position = new Vector3(targetPostion.x, 0, targetPostion.z);
        }

        if (trackRotation)
            transform.rotation = new Quaternion(0, targetBike.rotation.y, 0, targetBike.rotation.w);
    }

    /// <summary>
    /// Anchor priority is forward, left, right, back; with no flag set the target stays at the
    /// van's current position.
    /// </summary>
    private void changeTransform()
    {
        if (goForward)
        {
            targetPostion = forward.position;
        }
        else if (goleft)
        {
            targetPostion = left.position;
        }
        else if (goRight)
        {
            targetPostion = right.position;
        }
        else if (goBack)
        {
            targetPostion = back.position;
        }
        else
        {
            targetPostion = transform.position;
        }
    }

    IEnumerator sideChase()
    {
        // Timeline: the animation plays, the back light comes on after 2.5 s and the sides clear
        // after 5 s, then a new chase follows 2 s later, or a reset follows 1 s later once count
        // reaches 4.
        turnVan.Play("SideChase");
        yield return new WaitForSeconds(2.5f);
        backLight.SetActive(true);

        yield return new WaitForSeconds(2.5f);
        goleft = false;
        goRight = false;
        if (count < 4)
        {
            StartCoroutine(makeChase(2));
        }
        else
        {
            yield return new WaitForSeconds(1f);
            resetVan();
        }
    }

    IEnumerator dualAttackMode()
    {
        // Random.Range with ints excludes the upper bound, so this is a 50/50 pick between two
        // clip sets whose names include this GameObject's name.
        if (Random.Range(0, 2) == 1)
        {
            turnVan.Play("DualAttack1" + name + "1");
            vanChild.Play("DualAttack1" + name);
        }
        else
        {
            turnVan.Play("DualAttack" + name + "1");
            vanChild.Play("DualAttack" + name);
        }

        yield return new WaitForSeconds(3.45f);
        backLight.SetActive(true);
        backLight2.SetActive(true);

        trackRotation = false;

        goleft = false;
        goRight = false;

        tyre1.Stop();
        tyre2.Stop();
        tyre3.Stop();
        tyre4.Stop();

        if (count < 4)
        {
            yield return new WaitForSeconds(4.5f);
            StartCoroutine(makeChase());
        }
        else
        {
            yield return new WaitForSeconds(1f);
            resetVan();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Further triggers are ignored until makeChase clears triggered.
        if (triggered)
            return;

        if (other.name == "right" || other.name == "left")
        {
            triggered = true;
            // canGoForward wins over dualAttack; dual attack starts only from the left trigger,
            // and a right-side hit in dual mode falls through to sideChase.
            if (Root.ins.policeIntatiate.canGoForward)
            {
                StartCoroutine("goForwardTrigger");
            }
            else if (Root.ins.policeIntatiate.dualAttack && other.name == "left")
            {
                StartCoroutine("dualAttackMode");
            }
            else
            {
                StartCoroutine("sideChase");
            }
        }
    }
    IEnumerator goForwardTrigger()
    {
        // The slip clip depends on the side FollowBike chose.
        if (goleft)
        {
            turnVan.Play("PoliceVanSlips2");
        }
        else
        {
            turnVan.Play("PoliceVanSlips1");
        }
        yield return new WaitForSeconds(5);
        tyre1.Stop();
        tyre2.Stop();

        goleft = false;
        goRight = false;
        trackRotation = false;

        backLight.SetActive(true);

        if (count < 4)
        {
            StartCoroutine(makeChase(4));
        }
        else
        {
            yield return new WaitForSeconds(1f);
            resetVan();
        }
    }

    public void resetVan()
    {
        tyre1.Stop();
        tyre2.Stop();
        // This also stops lightingEffect, so the lights keep their last state until OnEnable or
        // stopVan restarts it.
        StopAllCoroutines();
        delay = 0;
        Root.ins.policeIntatiate.eventStopped();

    }

    public void stopVan()
    {
        // Interrupts any manoeuvre and restarts only the light loop.
        StopAllCoroutines();
        delay = 0;
        trackRotation = false;

        StartCoroutine("lightingEffect");

        if (Root.ins.policeIntatiate.dualAttack)
        {
            turnVan.Stop();
            vanChild.Stop();
        }
        else if(Root.ins.policeIntatiate.canGoForward)
        {
            turnVan.Stop();
        }
        else
        {
            turnVan.Stop();
        }

        // stopVan has its own limit: 4 in dual attack and 6 otherwise, so count 5 outside dual
        // attack still gets another chase after 4 s.
        int maxCount = Root.ins.policeIntatiate.dualAttack == true ? 4 : 6;

        if (count < maxCount)
        {
            StartCoroutine(makeChase(4));
        }
        else
        {
            resetVan();
        }
        
    }
}
