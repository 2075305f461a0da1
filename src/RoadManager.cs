/*
 * Keeps a small pool of road parts chained end to end so the road never runs out, and sets the
 * environment, mood colour and checkpoint timers around it. reset prepares a run: it parks every
 * part far above the scene, clears traffic and lane points, places parts 0 and 1, then calls
 * start. Each later setUpNextPart call chooses a part index, attaches that part at the end point
 * of lastIndexPart, empties the others and fills new content, moving currentPartIndex and
 * lastIndexPart forward by one. The checkpoint methods share checkPointCounter and
 * checkPointTimer, which setUpNextPart also reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour
{
    public static RoadManager instance;

    public Color desertFog, desertMood;
    public Color snowFog, snowMood;
    public Color nitroMood;
    public Color normalMood;
    public LensFlare Mood;
    public Lane[] lanes;

    public enum desertVariation { mountain, mountain_near, desert_full }
    public Vector3 endPos;
    public Transform vehicleHolder;

    /// <summary>
    /// setUpNextPart gives indices fixed roles: 0, 1 and 2 cycle on plain stretches, 3 or 4 are
    /// picked for a turn, and 5 may follow them, so the list needs at least six parts.
    /// </summary>
    public List<RoadPart> parts = new List<RoadPart>();
    public string areaName = "desert";
    public Transform desert;
    public Transform snow;
    public desertVariation desertV;
    /// <summary>
    /// currentPartIndex trails lastIndexPart by one link in the chain; nextPartIndex is the link
    /// being chosen.
    /// </summary>
    public int currentPartIndex, nextPartIndex;
    public int lastIndexPart;

    //nitro parts
    public int nitroDensity = 15;

    //checkpoint parts;
    public int checkPointCounter;
    /// <summary>
    /// checkPointStartBool marks a running checkpoint event; checkPointBool flags the call in which
    /// setUpNextPart reaches a checkpoint.
    /// </summary>
    [HideInInspector]
    public bool checkPointStartBool, checkPointBool;
    /// <summary>
    /// checkPointTimerMode2 is the mode-2 countdown length, lowered by checkPointMode2 to a floor
    /// near 35.
    /// </summary>
    [HideInInspector]
    public float checkPointTimer, checkPointTimerMode2 = 50;

    // 2nd type timeTrail
    [HideInInspector]
    public bool timeTrailMode2;

    //vehicle Loading.
    public int countVehicle;
    public int pathCounter;
    /// <summary>
    /// Blocks further turns until makeTurnOn clears it 150 s later or reset runs.
    /// </summary>
    [HideInInspector]
    public bool pathTurned;
    [HideInInspector]
    public bool delay;

    [HideInInspector]
    public float timeTemp;
    //manager class for keepin track of all road parts and creating infine runner.

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Expects reset to have placed parts 0 and 1; every part is emptied first, both get a
    /// variation, but only part 0 gets content.
    /// </summary>
    public void start()
    {
        delay = false;
        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].empty();
        }
        //lets setup a start position for the entire trail.
        parts[0].changeVariation();
        parts[1].changeVariation();
        parts[0].randomize();

        parts[0].gameObject.SetActive(true);
    }

    public void setUpNextPart()
    {
        checkPointBool = false;

        // After a turn part (3 or 4), part 5 comes next one time in three, since Random.Range(0,
        // 3) yields 0, 1 or 2.
        if ((lastIndexPart == 3 || lastIndexPart == 4) && Random.Range(0, 3) == 1)
        {
            nextPartIndex = 5;
        }
        else if (pathTurned == false && Random.Range(0, 2) == 1 && Root.ins.game.mode != GameManager.gameMode.timeTrail && Root.ins.game.firstTime == false && checkPointStartBool == false && Root.ins.policeIntatiate.policeActivated == false)
        {
            // A turn needs a coin flip, no turn in the last 150 s, a mode other than time trial,
            // firstTime false, no checkpoint event and police inactive; lane switching stays off
            // until a plain part is chosen.
            pathTurned = true;
            Root.ins.game.switchLane = false;
            nextPartIndex = Random.Range(3, 5);
            StartCoroutine(makeTurnOn());
        }
        else
        {
            // With lastIndexPart at 0 or 1 the index simply rises; otherwise it alternates against
            // currentPartIndex. From reset (current 0, last 1) the picks run 2, 0, 1, 2.
            if (lastIndexPart > 1)
            {
                if (currentPartIndex == 0)
                {
                    nextPartIndex = 1;
                }
                else
                {
                    nextPartIndex = 0;
                }
            }
            else
            {
                nextPartIndex++;
            }

            Root.ins.game.switchLane = true;
        }

        parts[currentPartIndex].randomizerObject.SetActive(false);

        // The new part takes the end point's position and heading, so the road joins without a
        // gap.
        parts[nextPartIndex].selfTransform.position = parts[lastIndexPart].endPoint.position;
        parts[nextPartIndex].selfTransform.rotation = parts[lastIndexPart].endPoint.rotation;

        // startCheckPoint sets the counter to -2 and C# % keeps the sign, so -2 and -1 give no
        // checkpoint, while 0, 4 and 8 do.
        if (checkPointStartBool && checkPointCounter % 4 == 0)
        {
            checkPointBool = true;
        }

        if (Root.ins.game.mode == GameManager.gameMode.timeTrail && checkPointCounter % 9 == 0 && Root.ins.game.firstTime == false && timeTrailMode2 == false)
        {
            timeTrailMode2 = true;
        }

        //lets empty parts.
        for (int i = 0; i < parts.Count; i++)
        {
            // The part being left keeps its content; all the others are cleared.
            if (i != currentPartIndex)
            {
                parts[i].empty();
            }
        }

        //as soon as player enters new  part, we must change the entire trail.
        parts[nextPartIndex].empty();
        parts[nextPartIndex].changeVariation();
        // Content is filled on lastIndexPart, one link ahead of currentPartIndex, while the newly
        // attached part only gets a variation.
        parts[lastIndexPart].randomize();

        currentPartIndex = lastIndexPart;
        lastIndexPart = nextPartIndex;

        parts[nextPartIndex].randomizerObject.SetActive(true);

        checkPointCounter++;
    }

    IEnumerator makeTurnOn()
    {
        yield return new WaitForSeconds(150);
        pathTurned = false;
    }

    private void setTheEnv()
    {
        if (Root.ins.game.env == GameManager.Env.Desert)
        {
            // normalMood is overwritten per environment, so changeMood("normal") picks the
            // matching colour.
            normalMood = desertMood;
            desert.gameObject.SetActive(true);
            snow.gameObject.SetActive(false);
            RenderSettings.fogColor = desertFog;
            areaName = "desert";
            for (int i = 0; i < parts.Count; i++)
            {
                parts[i].snowEnv.SetActive(false);
                parts[i].desertEnv.SetActive(true);
            }
        }
        else
        {
            desert.gameObject.SetActive(false);
            snow.gameObject.SetActive(true);
            normalMood = snowMood;
            RenderSettings.fogColor = snowFog;
            areaName = "snow";
            for (int i = 0; i < parts.Count; i++)
            {
                parts[i].snowEnv.SetActive(true);
                parts[i].desertEnv.SetActive(false);
            }
        }
        changeMood("normal");
    }

    public void changeMood(string mode)
    {
        // Any string other than "normal" selects the nitro colour.
        if (mode == "normal")
        {
            Mood.color = normalMood;
        }
        else
        {
            Mood.color = nitroMood;
        }
    }

    public void changeMood(Color moodColor)
    {
        Mood.color = moodColor;
    }

    public void reset()
    {
        // Stops coroutines started on this component, including makeTurnOn and the bike timers
        // started by the checkpoint methods.
        StopAllCoroutines();

        pathCounter = 0;
        setTheEnv();

        nitroDensity = 15;
        checkPointTimerMode2 = 50;
        timeTrailMode2 = false;

        if (Root.ins.game.mode == GameManager.gameMode.timeTrail)
        {
            timeTrailMode2 = true;
        }


        foreach (RoadPart p in parts)
        {
            // Parks every part at y 5000 before parts 0 and 1 are placed again.
            p.selfTransform.position = new Vector3(0, 5000, 0);
        }

        unloadTraffic();

        for (int i = 0; i < lanes.Length; i++)
        {
            lanes[i].pathPoints.Clear();
        }
        countVehicle = 0;

        // Index state expected by start and the first setUpNextPart call: part 0 current, part 1
        // attached after it.
        currentPartIndex = 0;
        lastIndexPart = 1;
        nextPartIndex = 1;

        pathTurned = false;

        checkPointStartBool = false;
        checkPointBool = false;

        //first set the position and rotation to start properties
        parts[0].transform.position = new Vector3(0, 0, -30);
        parts[0].transform.rotation = new Quaternion(0, 0, 0, 0);
        parts[1].transform.position = parts[0].endPoint.transform.position;
        parts[1].transform.rotation = new Quaternion(0, 0, 0, 0);

        parts[0].randomizerObject.SetActive(true);
        parts[1].randomizerObject.SetActive(true);

        checkPointTimer = 0;

        checkPointCounter = 1;

        start();
    }

    public void startCheckPoint()
    {
        // Runs once per event and never in time trial; with the counter at -2, the first
        // checkpoint comes on the third setUpNextPart call, and the timer starts at 28.
        if (checkPointStartBool || Root.ins.policeIntatiate.timeTrail)
            return;

        checkPointStartBool = true;
        checkPointCounter = -2;
        checkPointTimer = 28;
        StartCoroutine(Root.ins.Bike.timeTrailEvent(Root.ins.timeTrailOneText, 1));
    }
    public void checkPointTrigger()
    {
        // Every bike id gets 20 s; from counter 12 the event ends with the timer at 0.
        if (checkPointCounter < 12)
        {
            if (Root.ins.game.bikeIDUsed == 1)
            {
                checkPointTimer = 20;
            }
            else if (Root.ins.game.bikeIDUsed == 2)
            {
                checkPointTimer = 20;
            }
            else
            {
                checkPointTimer = 20;
            }
        }
        else
        {
            checkPointTimer = 0;
            checkPointStartBool = false;
        }
    }

    public void checkPointMode2()
    {
        checkPointCounter = 1;
        // Density drops by one per call but not below 3, so from 15 it reaches 3 after 12 calls.
        if (instance.nitroDensity > 3)
        {
            instance.nitroDensity--;
        }

        // A zero timer means no mode-2 countdown is running, so one is started.
        if (checkPointTimer == 0)
        {
            checkPointTimer = checkPointTimerMode2;
            StartCoroutine(Root.ins.Bike.startTimerMode2());
        }

        // Bike 1 loses 1.5 s per checkpoint and the other bikes lose 2 s, while the value is above
        // 35; from 50, bike 1 stops at 35 and the others at 34.
        if (checkPointTimerMode2 > 35)
        {
            if (Root.ins.game.bikeIDUsed == 1)
            {
                checkPointTimerMode2 -= 1.5f;
            }
            else if (Root.ins.game.bikeIDUsed == 2)
            {
                checkPointTimerMode2 -= 2f;
            }
            else
            {
                checkPointTimerMode2 -= 2f;
            }
        }
        // The timer always restarts from the lowered value, even just after a new countdown was
        // started above.
        checkPointTimer = checkPointTimerMode2;
    }

    public void chekPointDieCondition()
    {
        Root.ins.character.Hit(false, 6f);
        // A zero timer also lets the next checkPointMode2 call start a fresh countdown.
        checkPointTimer = 0;
        StartCoroutine(Root.ins.Bike.inGameTextDisplay(Root.ins.timeTrailOneDieText, true, false, 1f, 1f));
    }

    [System.Serializable]
    public struct Lane
    {
        public List<Transform> pathPoints;
    }

    private void unloadTraffic()
    {
        // The loop relies on despawn removing each vehicle from vehicleHolder; child 0 is taken
        // every time as the child count drops.
        while(vehicleHolder.childCount>0)
        {
            Root.ins.vehiclePool.despawn(vehicleHolder.GetChild(0));
        }
    }
}
