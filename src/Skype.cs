/*
 * Drives enemy bots through a NavMeshAgent, and sets the scene's fog distances. A bot moves only
 * while a collider blocks the straight line between it and the active camera. Each frame a bot
 * performs that check and records in the shared bbool flags which types are in view. From those
 * flags and the ControlCam energy and timer, it raises shared Activebot flags that switch a type
 * from patrolling to chasing a randomly picked Player object. A patrol cycles random waypoints in
 * the nearest WP group, then passes through a group of transition points before taking the group
 * nearest its new position.
 */
using UnityEngine;

public class botcontroller : MonoBehaviour
{
    /// <summary>
    /// Scene ControlCam, read for the active camera index, the energy fill and the timer.
    /// </summary>
    ControlCam cc;
    /// <summary>
    /// Matched against the C constants: corpse only patrols, and facture sets no destination at
    /// all.
    /// </summary>
    public int type;
    /// <summary>
    /// Set by visible: true while a collider not named Camera lies between the bot and the active
    /// camera. The agent runs only then.
    /// </summary>
    public bool isActive;
    NavMeshAgent agent;
    /// <summary>
    /// Patrol waypoints, rebuilt by Wpchoose from the children of the nearest WP-tagged object's
    /// parent.
    /// </summary>
    public Transform[] WP;
    public Transform CurrWP;
    public Transform Player;
    /// <summary>
    /// Transition points of the group WpTchoose picked; while translate is set the bot heads for
    /// CurrWPT among them.
    /// </summary>
    public Transform[] TrWP;
    public GameObject[] PlayerWP;
    public GameObject[] TrWPcnst;
    public Transform CurrWPT;
    /// <summary>
    /// True while the bot travels between waypoint groups; the second trans trigger clears it.
    /// </summary>
    public bool translate;
    /// <summary>
    /// Counts waypoint switches since the last group change. With countWPNeed 3, the fourth switch
    /// brings it to 4, which exceeds 3 and starts a translation.
    /// </summary>
    public int countWp = 0;
    public int countWPNeed = 0;
    /// <summary>
    /// Counts the trans triggers touched during the current translation.
    /// </summary>
    public int transcount;
    /// <summary>
    /// Whether Player has been picked for this chase. A light trigger or replay clears it, so the
    /// next chase picks again.
    /// </summary>
    public bool choose;
    /// <summary>
    /// Agent speed set while chasing; patrolling does not set the speed back.
    /// </summary>
    public float botspeed;
    /// <summary>
    /// Set by a light trigger; while it is set, seen raises no Activebot flag.
    /// </summary>
    bool spot;
    /// <summary>
    /// Frames left before spot may clear; it drops by one on every unpaused frame.
    /// </summary>
    int spotcount;
    // Use this for initialization
    void Start()
    {
        PlayerWP = GameObject.FindGameObjectsWithTag("Player");
        cc = FindObjectOfType<ControlCam>();
        agent = GetComponent<NavMeshAgent>();
        Wpchoose();
        CurrWP = WP[Random.Range(0,WP.Length)];
        // Cached because WpTchoose untags all of these and retags only one group, so it works from
        // this array rather than a tag search. Kept when replay() reruns Start, as the tags then
        // mark one group only.
        if (TrWPcnst == null || TrWPcnst.Length == 0) TrWPcnst = GameObject.FindGameObjectsWithTag("trans");
    }

    // Update is called once per frame
    void Update()
    {if (Time.timeScale > 0)
        {
            // visible must run before seen and the branch below, because both read the isActive it
            // sets this frame.
            visible();
            seen();
            // The check that clears spot runs only on active frames, so spot can stay set after
            // this passes zero.
            spotcount--;
            if (isActive)
            {
                if (spot && spotcount<0)
                {
                    spot = false;
                }
                // Resumed on every active frame, because the inactive branch and pausing both stop
                // the agent.
                agent.Resume();
                switch (type)
                {
                    case (C.knight):
                        // Activebot flags are shared by all bots. While the knight flag is off the
                        // bot patrols; otherwise it chases.
                        if (!Activebot.knight)
                        {
                            if (!translate)
                            {
                                // Knights switch waypoints every 300 frames and the other types
                                // every 200; the test holds on frames 1, 301, 601 and so on.
                                if (Time.frameCount % 300 == 1)
                                {
                                    CurrWP = changer(WP);
                                    countWp++;
                                }
                                agent.SetDestination(CurrWP.position);
                            }
                            else agent.SetDestination(CurrWPT.position);
                            // After more than countWPNeed switches, the bot heads for a transition
                            // group, starting at its nearest point.
                            if (countWp > countWPNeed)
                            {
                                translate = true;
                                WpTchoose();
                                CurrWPT = closedp(TrWP);
                                countWp = 0;
                            }
                        } else
                        {
                            if (!choose)
                            {
                                // Picks one Player-tagged object at random once per chase and
                                // keeps following it.
                                Player = PlayerWP[Random.Range(0, PlayerWP.Length)].transform;
                                choose = true;
                            }
                            agent.SetDestination(Player.position);
                            agent.speed = botspeed;
                        }
                        break;
                    // Corpses never chase, so Activebot.corpse is not read here.
                    case (C.corpse):
                        if (!translate)
                        {
                            if (Time.frameCount % 200 == 1)
                            {
                                CurrWP = changer(WP);
                                countWp++;
                            }
                            agent.SetDestination(CurrWP.position);
                        }
                        else agent.SetDestination(CurrWPT.position);
                        if (countWp > countWPNeed)
                        {
                            translate = true;
                            WpTchoose();
                            CurrWPT = closedp(TrWP);
                            countWp = 0;
                        }
                        break;
                    // Sets no destination for this type.
                    case (C.facture):
                        
                        break;
                    case (C.ghost):
                        if (!Activebot.ghost)
                        {
                            if (!translate)
                            {
                                if (Time.frameCount % 200 == 1)
                                {
                                    CurrWP = changer(WP);
                                    countWp++;
                                }
                                agent.SetDestination(CurrWP.position);
                            }
                            else agent.SetDestination(CurrWPT.position);
                            if (countWp > countWPNeed)
                            {
                                translate = true;
                                WpTchoose();
                                CurrWPT = closedp(TrWP);
                                countWp = 0;
                            }
                        }
                        else
                        {
                            if (!choose)
                            {
                                Player = PlayerWP[Random.Range(0, PlayerWP.Length)].transform;
                                choose = true;
                            }
                            agent.SetDestination(Player.position);
                            agent.speed = botspeed;
                        }
                        break;
                    case (C.bear):
                        if (!Activebot.bear)
                        {
                            if (!translate)
                            {
                                if (Time.frameCount % 200 == 1)
                                {
                                    CurrWP = changer(WP);
                                    countWp++;
                                }
                                agent.SetDestination(CurrWP.position);
                            }
                            else agent.SetDestination(CurrWPT.position);
                            if (countWp > countWPNeed)
                            {
                                translate = true;
                                WpTchoose();
                                CurrWPT = closedp(TrWP);
                                countWp = 0;
                            }
                        }
                        else
                        {
                            if (!choose)
                            {
                                    Player = PlayerWP[Random.Range(0, PlayerWP.Length)].transform;
                                    choose = true;
                            }
                            agent.SetDestination(Player.position);
                            agent.speed = botspeed;
                        }
                        break;
                }

                
            } else
            {
                // Stops while nothing blocks the line from the bot to the camera, and also while
                // the game is paused.
                agent.Stop();
            }
        } else agent.Stop();
    }
    void OnTriggerEnter(Collider other)
    {
        // Counts only while translating; WpTchoose leaves just the chosen group tagged trans.
        if (other.tag == "trans" && translate)
        {
            transcount++;
            // The second trans contact ends the translation and takes the WP group nearest the
            // current position; the first contact only retargets.
            if (transcount > 1)
            {
                translate = false;
                Wpchoose();
                transcount = 0;
            }
            // Aims at a point in the group other than the one the bot was heading for.
            CurrWPT = changer(TrWP);
            
        }
        // A light trigger ends this type's chase for every bot and drops the chosen player.
        // Through spot, it also blocks reactivation for about 1000 active frames.
        if (other.tag == "light")
        {
            Debug.Log("light");
            spot = true;
            spotcount = 1000;
            Player = null;
            choose = false;
            CurrWP = changer(WP);
            switch (type) {
                case (C.knight):
                    Activebot.knight = false;
                    break;
                case (C.bear):
                    Debug.Log("bearout");
                    Activebot.bear = false;
                    break;
                case (C.ghost):
                    Debug.Log("ghostout");
                    Activebot.ghost = false;
                    break;
                case (C.corpse):
                    Debug.Log("corpseout");
                    Activebot.corpse = false;
                    break;

            }
        }
    }
    /// <summary>
    /// Returns a random element other than the current one, CurrWPT for TrWP and CurrWP otherwise.
    /// Ch needs at least one element that is not the current one, or the loop never ends.
    /// </summary>
    Transform changer(Transform[] Ch)
    {
        // Compares array references, so only the TrWP array itself selects CurrWPT as the element
        // to avoid.
        Transform current = Ch == TrWP ? CurrWPT : CurrWP;
        Transform pick = Ch[Random.Range(0, Ch.Length)];
        while (current == pick)
        {
            pick = Ch[Random.Range(0, Ch.Length)];
        }
        return pick;
    }
    /// <summary>
    /// Returns the element with the smallest squared distance under 10000, that is within 100
    /// units. If none is that close it returns a random element, and for an empty array it returns
    /// null.
    /// </summary>
    GameObject closedbot(GameObject[] obj)
    {
        float tdist = 10000;
        if (obj.Length > 0)
        {
            // Random fallback, kept when no element falls within range.
            GameObject c = obj[Random.Range(0, obj.Length)];
            for (int i = 0; i < obj.Length; i++)
            {
                if ((gameObject.transform.position - obj[i].transform.position).sqrMagnitude < tdist)
                {
                    tdist = (gameObject.transform.position - obj[i].transform.position).sqrMagnitude;
                    c = obj[i];
                }
            }
            return c;
        }
        else return null;
    }
    /// <summary>
    /// Same search as closedbot for Transforms, with a squared limit of 100000, about 316 units.
    /// </summary>
    Transform closedp(Transform[] obj)
    {
        float tdist = 100000;
        if (obj.Length > 0)
        {
            Transform c = obj[Random.Range(0, obj.Length)];
            for (int i = 0; i < obj.Length; i++)
            {
                if ((gameObject.transform.position - obj[i].position).sqrMagnitude < tdist)
                {
                    tdist = (gameObject.transform.position - obj[i].position).sqrMagnitude;
                    c = obj[i];
                }
            }
            return c;
        }
        else return null;
    }
    /// <summary>
    /// Needs at least one WP-tagged object, since the result is dereferenced.
    /// GetComponentsInChildren returns the parent's own Transform first, and the copy skips it, so
    /// a parent with three children gives WP three entries.
    /// </summary>
    void Wpchoose()
    {
        GameObject[] wp = GameObject.FindGameObjectsWithTag("WP");
        GameObject nearest = closedbot(wp);
        Transform[] wpC = nearest.transform.parent.GetComponentsInChildren<Transform>();
        WP = new Transform[wpC.Length - 1];
        for (int i = 0; i < wpC.Length-1; i++)
        {
            WP[i] = wpC[i + 1];
        }
    }

    /// <summary>
    /// Untags every cached transition point, then tags as trans only the children of a nearby
    /// point's parent. OnTriggerEnter therefore reacts to that single group.
    /// </summary>
    void WpTchoose()
    {
        for (int i = 0; i< TrWPcnst.Length; i ++)
        {
            TrWPcnst[i].tag = "Untagged";
        }
        GameObject near = closedinrad(TrWPcnst);
        
        Transform[] wpC = near.transform.parent.GetComponentsInChildren<Transform>();
        TrWP = new Transform[wpC.Length - 1];
        for (int i = 0; i < wpC.Length - 1; i++)
        {
            TrWP[i] = wpC[i + 1];
            TrWP[i].tag = "trans";
        }
    }
    /// <summary>
    /// Collects every object within squared distance 5000, about 70.7 units, and returns one at
    /// random. At least one must be that close, since with none Random.Range(0, 0) gives 0 and the
    /// list is empty.
    /// </summary>
    GameObject closedinrad(GameObject[] obj)
    {
        float tdist = 5000;
        System.Collections.Generic.List<GameObject> goal = new System.Collections.Generic.List<GameObject>();
        if (obj.Length > 0)
        {
            for (int i = 0; i < obj.Length; i++)
            {
                if ((gameObject.transform.position - obj[i].transform.position).sqrMagnitude < tdist)
                {
                    
                    goal.Add(obj[i]);
                }
            }
            return goal[Random.Range(0, goal.Count)];
        }
        else return null;
    }
    /// <summary>
    /// Records whether this bot's type is in view, then, unless spot is set, raises Activebot flags
    /// from the shared bbool state. Knights rise when knight and ghost are both in view, and ghosts
    /// when corpse is in view and ghost is not. Bears rise when bear is in view and the energy fill
    /// is under 0.5, and all three rise once cc.timer exceeds 5000.
    /// </summary>
    void seen()
    {if (!isActive)
        {
            switch (type)
            {
                case (C.knight):
                    Debug.Log("knight");

                    bbool.knight = true;
                    break;
                case (C.bear):
                    Debug.Log("bear");
                    bbool.bear = true;
                    break;
                case (C.ghost):
                    Debug.Log("ghost");
                    bbool.ghost = true;
                    break;
                case (C.corpse):
                    Debug.Log("corpse");
                    bbool.corpse = true;
                    break;
            }
            
        } else
        {
            switch (type)
            {
                case (C.knight):
                    bbool.knight = false;
                    break;
                case (C.bear):
                    bbool.bear = false;
                    break;
                case (C.ghost):
                    bbool.ghost = false;
                    break;
                case (C.corpse):
                    bbool.corpse = false;
                    break;
            }
        }if (!spot)
        {
            if (bbool.knight && bbool.ghost)
            {
                Debug.Log("рыцарь");
                Activebot.knight = true;
            }
            if (bbool.corpse && !bbool.ghost)
            {
                Debug.Log("призрак");
                Activebot.ghost = true;
            }
            if (bbool.bear && cc.energy.fillAmount < 0.5f)
            {
                Debug.Log("винипух");
                Activebot.bear = true;
            }if (cc.timer > 5000)
            {
                Activebot.knight = true;
                Activebot.ghost = true;
                Activebot.bear = true;
            }
        }
        
    }
    /// <summary>
    /// Clears this bot's progress and every shared Activebot and bbool flag. It then reruns Start,
    /// so waypoints come from the current position while TrWPcnst stays cached.
    /// </summary>
    public void replay(){
        agent.Stop();
        countWp = 0;
        translate = false;
        transcount = 0;
        spot = false;
        Activebot.bear = false;
        Activebot.knight = false;
        Activebot.ghost = false;
        Activebot.corpse = false;
        choose = false;
        bbool.bear = false;
        bbool.knight = false;
        bbool.ghost = false;
        bbool.corpse = false;

        Start();
        gameObject.name = "enemy";
    }
    void OnTriggerStay(Collider other) {
        
    }
void visible()
    {
        // Sets the GameObject's own name, which the loop below may overwrite; the final name
        // decides isActive.
        name = "Camera";
        // While the second-to-last camera is active the check is skipped, and isActive keeps its
        // previous value.
        if (cc.activCam != cc.cam.Length - 2)
        {
            RaycastHit[] hits;
            Vector3 direction = cc.cam[cc.activCam].transform.position - transform.position;
            float distance = direction.magnitude;

            hits = Physics.RaycastAll(transform.position, direction, distance);
            for (int i = 0; i < hits.Length; i++)
            {
                // The last such hit in the array decides the name, and RaycastAll returns hits in
                // no set order.
                if (hits[i].collider.name != "Camera") name = hits[i].collider.name;
            }
            if (name != "Camera")
            {
                // While the line to the camera is clear, the object keeps the name Camera instead.
                gameObject.name = "enemy";
                isActive = true;
            }
            else isActive = false;
        }
    }}

/// <summary>
/// Copies the inspector fog start and end distances into RenderSettings once, at Start.
/// </summary>
public class fog : MonoBehaviour {
    public float fogStart;
    public float fogend;
	// Use this for initialization
	void Start () {
        RenderSettings.fogStartDistance = fogStart;
        RenderSettings.fogEndDistance = fogend;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
