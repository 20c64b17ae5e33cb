/*
 * Runs the game scripts against the engine stub. Each test builds only the objects it needs with
 * the static helpers below, steps Engine.Frame a set number of times, then checks views, flags,
 * positions and tags. Engine, Time, Activebot and bbool are static and survive from one test to
 * the next. The constructor, which xUnit runs before every test, therefore empties the scene,
 * resets those flags and reseeds Random, and test parallelization is off so no two tests share
 * that state at once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the few objects it needs and runs frames through the engine stand-in's loop.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Engine.Clear();
        Random.InitState(1);
        Activebot.knight = Activebot.ghost = Activebot.bear = Activebot.corpse = false;
        bbool.knight = bbool.ghost = bbool.bear = bbool.corpse = false;
    }

    static GameObject Make(string name, float x, float z = 0, string tag = "Untagged", Transform parent = null, float radius = 0, float y = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        o.transform.parent = parent;
        if (radius > 0) o.AddComponent<Collider>().radius = radius;
        return o;
    }

    /// <summary>Views: 0 walled in, 1 open from above, 2 the map (open), 3 the lose view.</summary>
    static ControlCam Desk()
    {
        // Cam0 at (0,0,−60) lies inside a radius-5 Wall sphere centred on it. Cam1 and Map are
        // raised to y 50, away from any sphere. The desk, energy bar and lose screen sit far off
        // at z −100.
        var desk = Make("Desk", 0, -100).AddComponent<ControlCam>();
        desk.cam = new[] { Make("Cam0", 0, -60), Make("Cam1", 0, 0, y: 50), Make("Map", 0, 10, y: 50), Make("LoseView", 0, -80) };
        Make("Wall", 0, -60, radius: 5);
        desk.energy = Make("Energy", 0, -100).AddComponent<Image>();
        desk.Lose = Make("LoseScreen", 0, -100);
        desk.Lose.SetActive(false);
        desk.Cam(0);
        return desk;
    }

    /// <summary>A parent at x with children at x - 5 and x + 5, tagged tag.</summary>
    static Transform[] Group(string name, float x, string tag, float radius = 0)
    {
        var parent = Make(name, x).transform;
        // For example, Group("T", 15, "trans", 1) puts radius-1 points at x 10 and 20, which is
        // what trans groups need for trigger touches.
        return new[] { Make(name + "1", x - 5, 0, tag, parent, radius).transform, Make(name + "2", x + 5, 0, tag, parent, radius).transform };
    }

    static botcontroller Bot(int type, float x, float z = 0)
    {
        var bot = Make("bot" + type, x, z, "bot", radius: 0.5f);
        bot.AddComponent<NavMeshAgent>();
        var bc = bot.AddComponent<botcontroller>();
        bc.type = type;
        // This is high enough that no transfer starts in these short runs; the transfer test
        // lowers it to 0.
        bc.countWPNeed = 100;
        bc.botspeed = 6;
        return bc;
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    static NavMeshAgent Agent(botcontroller bc) => bc.GetComponent<NavMeshAgent>();

    /// <summary>
    /// This is the tolerance for float drift after stepped movement.
    /// </summary>
    static bool Same(Vector3 a, Vector3 b) => (a - b).magnitude < 0.001f;

    [Fact]
    public void DeskSwitchesViewsCountsAndDrainsOnUnpausedFramesOnly()
    {
        var desk = Desk();
        desk.Cam(2);
        Assert.Equal(2, desk.activCam);
        Assert.Equal(new[] { false, false, true, false }, desk.cam.Select(c => c.activeSelf));
        // Three unpaused frames give timer 3 and fill 1 − 3 × 0.0001 = 0.9997. With timeScale 0
        // the desk's Update skips both, so three more frames leave them unchanged.
        Run(3);
        Assert.Equal(3, desk.timer);
        Assert.Equal(1 - 3 * 0.0001f, desk.energy.fillAmount, 5);
        Time.timeScale = 0;
        Run(3);
        Assert.Equal(3, desk.timer);
        Assert.Equal(1 - 3 * 0.0001f, desk.energy.fillAmount, 5);
    }

    [Fact]
    public void HiddenBotWandersTheNearestGroupAndStopsWhenSeen()
    {
        var desk = Desk();
        var near = Group("A", 0, "WP");
        Group("B", 50, "WP");
        // At (1,0,1) the bot is about 1.4 from A's centre and about 49 from B's, so it takes A.
        var bc = Bot(C.corpse, 1, 1);
        Run(2);
        Assert.True(bc.isActive);
        Assert.Equal(near, bc.WP);
        // The agent's destination must be one of A's two waypoints.
        Assert.Contains(near, w => Same(w.position, Agent(bc).destination));
        var moved = bc.transform.position;
        Assert.False(Same(new Vector3(1, 0, 1), moved));
        // Open view 1 sees the bot: it turns inactive and keeps the position recorded before the
        // switch through five frames.
        desk.Cam(1);
        Run(5);
        Assert.False(bc.isActive);
        Assert.True(Same(moved, bc.transform.position));
    }

    [Fact]
    public void TransferTakesTheNearestTransGroupAndEndsInTheGroupNearestWhereItIs()
    {
        Desk();
        Group("A", 0, "WP");
        var far = Group("B", 30, "WP");
        // T's points are at 10 and 20, and U's are far off at 195 and 205.
        var trans = Group("T", 15, "trans", 1);
        var other = Group("U", 200, "trans", 1);
        var bc = Bot(C.corpse, 0, 1);
        // At 0 the transfer starts on the second frame.
        bc.countWPNeed = 0;
        Run(2);
        Assert.True(bc.translate);
        Assert.Same(trans[0], bc.CurrWPT);
        Assert.True(Same(trans[0].position, Agent(bc).destination));
        Assert.All(trans, t => Assert.Equal("trans", t.tag));
        // Once T is chosen, the trans group not taken has lost its tag.
        Assert.All(other, t => Assert.Equal("Untagged", t.tag));
        // At speed 6 the stub moves the bot 0.1 per frame, so this bounds the walk at 60 units;
        // the loop stops as soon as translate clears.
        for (int i = 0; i < 600 && bc.translate; i++) Engine.Frame();
        Assert.False(bc.translate);
        Assert.Equal(far, bc.WP);
        // A replay keeps every trans group, so a later transfer can still take a group it untagged.
        bc.replay();
        // At (193,0,1) the bot is about 2.2 from U's first point and about 173 from T's nearest,
        // so U wins once its tag is back.
        bc.transform.position = new Vector3(193, 0, 1);
        bc.countWp = 1;
        Run(1);
        Assert.Same(other[0], bc.CurrWPT);
    }

    [Fact]
    public void HunterHeadsToAPlayerSpotAtItsSpeed()
    {
        var desk = Desk();
        Group("A", 0, "WP");
        var hall = Make("Hall", 0, -20, "Player");
        var bc = Bot(C.bear, 0, 1);
        // 0.4 is the energy at which the theory rows show a seen bear hunting; 0.6 does not.
        desk.energy.fillAmount = 0.4f;
        // Seeing the bear in view 1 raises its hunt. Back in view 0, the bot takes the hall within
        // two frames and walks at the agent speed 6 that botspeed gave it.
        desk.Cam(1);
        Run(1);
        Assert.True(Activebot.bear);
        desk.Cam(0);
        Run(2);
        Assert.Same(hall.transform, bc.Player);
        Assert.True(Same(hall.transform.position, Agent(bc).destination));
        Assert.Equal(6, Agent(bc).speed);
    }

    [Fact]
    public void LightDropsTheHuntAndBlocksANewOne()
    {
        var desk = Desk();
        Group("A", 0, "WP");
        Make("Hall", 0, -20, "Player");
        // The lamp at z −10 lies on the straight line from the bot (z 1) to the hall (z −20). The
        // stub walks agents straight, so the bot's sphere meets the lamp's.
        Make("Lamp", 0, -10, "light", radius: 1);
        var bc = Bot(C.bear, 0, 1);
        desk.energy.fillAmount = 0.4f;
        desk.Cam(1);
        Run(1);
        desk.Cam(0);
        // This runs at most 300 frames and stops once the light has cleared the flag.
        for (int i = 0; i < 300 && Activebot.bear; i++) Engine.Frame();
        Assert.False(Activebot.bear);
        Assert.Null(bc.Player);
        Assert.False(bc.choose);
        // Seen again in view 1, bbool.bear rises but the hunt does not return.
        desk.Cam(1);
        Run(10);
        Assert.True(bbool.bear);
        Assert.False(Activebot.bear);
    }

    [Fact]
    public void ReplayClearsTheBotAndSharedFlagsAndPicksAGroupAgain()
    {
        Desk();
        Group("A", 0, "WP");
        var far = Group("B", 50, "WP");
        var bc = Bot(C.knight, 0, 1);
        Run(1);
        // These values are state that replay must clear.
        bc.translate = true;
        bc.countWp = 3;
        bc.transcount = 1;
        bc.choose = true;
        Activebot.knight = Activebot.ghost = Activebot.bear = Activebot.corpse = true;
        bbool.knight = bbool.ghost = bbool.bear = bbool.corpse = true;
        // At (50,0,1) the bot is next to B's centre, so the regrouping in replay must pick B.
        bc.transform.position = new Vector3(50, 0, 1);
        bc.replay();
        Assert.False(bc.translate || bc.choose || Activebot.knight || Activebot.ghost || Activebot.bear || Activebot.corpse);
        Assert.False(bbool.knight || bbool.ghost || bbool.bear || bbool.corpse);
        Assert.Equal(0, bc.countWp);
        // A replay between the two trans touches must not end the next transfer at its first touch.
        Assert.Equal(0, bc.transcount);
        Assert.Equal(far, bc.WP);
        Assert.Equal("enemy", bc.name);
    }

    [Fact]
    public void LoseTriggerSwitchesToTheLastViewForABotOnly()
    {
        var desk = Desk();
        Make("Door", 0, 20, "Player", radius: 1).AddComponent<lose>();
        // The cat starts 10 away, so moving it onto the door next frame makes a fresh trigger
        // entry. Its Untagged tag must leave view 0 in place.
        var visitor = Make("Cat", 10, 20, radius: 0.5f);
        Run(1);
        visitor.transform.position = new Vector3(0, 0, 20);
        Run(1);
        Assert.Equal(0, desk.activCam);
        // This is a plain object tagged "bot" with no botcontroller, so the tag alone makes lose
        // switch to view 3, the last.
        Make("Knight", 0, 20, "bot", radius: 0.5f);
        Run(1);
        Assert.Equal(3, desk.activCam);
        Assert.True(desk.cam[3].activeSelf);
    }

    [Fact]
    public void ScreamerFacesAndShakesTheHeadThenShowsLoseAndPauses()
    {
        var desk = Desk();
        var view = Make("LoseView2", 0, 0);
        // While the view is inactive, the stub's hierarchy check keeps the screamer and head under
        // it from running; they start only after view.SetActive(true).
        view.SetActive(false);
        var head = Make("Head", 1, 0, parent: view.transform);
        head.SetActive(false);
        var s = Make("Screamer", 0, 0, parent: view.transform).AddComponent<screamer>();
        s.scremhead = head;
        Run(1);
        view.SetActive(true);
        Run(1);
        Assert.True(head.activeSelf);
        // Facing the head at (1,0,0), LookRotation gets a = atan2(1,0)/2 = π/4 and b = 0. That
        // gives y = sin(π/4) ≈ 0.7071 and w = cos(π/4) ≈ 0.7071, a 90° turn about y.
        Assert.Equal(0.7071f, s.transform.rotation.y, 3);
        Assert.Equal(0.7071f, s.transform.rotation.w, 3);
        Assert.False(Same(new Vector3(1, 0, 0), head.transform.position));
        // The screamer first runs on frame 2. Frames 2 to 300 leave the lose screen off, and frame
        // 301, its 300th running frame, shows it and sets timeScale to 0.
        Run(298);
        Assert.False(desk.Lose.activeSelf);
        Run(1);
        Assert.True(desk.Lose.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PrefabchangerShowsOnePropAtATimeOnlyWhileHidden()
    {
        var desk = Desk();
        var changer = Make("Changer", 0, 0).AddComponent<prefabchanger>();
        changer.prefab = new[] { Make("Chair", 0, 0), Make("Coffin", 0, 0), Make("Doll", 0, 0) };
        desk.Cam(1);
        Run(1);
        // While view 1 shows, all three props stay on. After 600 frames back in view 0, exactly
        // one is on.
        Assert.All(changer.prefab, p => Assert.True(p.activeSelf));
        desk.Cam(0);
        Run(600);
        Assert.Single(changer.prefab, p => p.activeSelf);
    }

    [Fact]
    public void RandommoveIsPushedWhileUnseenAndKinematicWhileSeen()
    {
        var box = Make("Box", 0, 0);
        var view = box.AddComponent<Renderer>();
        var body = box.AddComponent<Rigidbody>();
        // The box starts kinematic; one unseen frame clears that and gives it a push with no y
        // part.
        body.isKinematic = true;
        box.AddComponent<randommove>();
        Run(1);
        Assert.False(body.isKinematic);
        Assert.True(body.velocity.magnitude > 0);
        Assert.Equal(0, body.velocity.y);
        // Once marked visible, the box turns kinematic on the next frame.
        view.isVisible = true;
        Run(1);
        Assert.True(body.isKinematic);
    }

    [Fact]
    public void RndsoundLeavesExactlyOneSoundOn()
    {
        var sounds = Make("Sounds", 0, 0).AddComponent<rndsound>();
        sounds.sound = new[] { Make("Drip", 0, 0), Make("Creak", 0, 0), Make("Steps", 0, 0) };
        Run(1);
        // Of the three sounds, exactly one is left active after the first frame.
        Assert.Single(sounds.sound, s => s.activeSelf);
    }

    [Fact]
    public void FogSetsTheDistancesAtStart()
    {
        var f = Make("Fog", 0, 0).AddComponent<fog>();
        f.fogStart = 4;
        f.fogend = 40;
        // The values reach RenderSettings within the first frame.
        Run(1);
        Assert.Equal(4, RenderSettings.fogStartDistance);
        Assert.Equal(40, RenderSettings.fogEndDistance);
    }

    class StartProbe : MonoBehaviour
    {
        public int dolls;
        /// <summary>
        /// This counts the "doll" objects active in their hierarchy at the moment Start runs.
        /// </summary>
        void Start() => dolls = GameObject.FindGameObjectsWithTag("doll").Length;
    }

    [Fact]
    public void InitiateCopiesItsPrefabOnceBeforeAnyStart()
    {
        // The probe is made before the spawner, so the stub runs the probe's Start first. A count
        // of 2 shows the copy already exists after the Awake pass, and Run(3) still finding two
        // shows it is made once.
        var probe = Make("Probe", 0, 0).AddComponent<StartProbe>();
        Make("Spawner", 0, 0).AddComponent<initiate>().prefab = Make("Doll", 0, 0, "doll");
        Run(3);
        Assert.Equal(2, probe.dolls);
        Assert.Equal(new[] { "Doll", "Doll(Clone)" }, GameObject.FindGameObjectsWithTag("doll").Select(d => d.name));
    }

    /// <summary>
    /// Each row gives the bot types put in view (3 apart at z 1), the energy fill, the desk timer
    /// and the types expected to hunt. Knight with ghost raises knight, but knight alone raises
    /// nothing. Corpse alone raises ghost. Bear hunts at 0.4 energy but not at 0.6. A timer of 5001
    /// with a corpse seen raises knight, ghost and bear.
    /// </summary>
    [Theory]
    [InlineData(new[] { C.knight, C.ghost }, 1f, 0, "knight")]
    [InlineData(new[] { C.knight }, 1f, 0, "")]
    [InlineData(new[] { C.corpse }, 1f, 0, "ghost")]
    [InlineData(new[] { C.ghost, C.corpse }, 1f, 0, "")]
    [InlineData(new[] { C.bear }, 0.4f, 0, "bear")]
    [InlineData(new[] { C.bear }, 0.6f, 0, "")]
    [InlineData(new[] { C.corpse }, 1f, 5001, "knight ghost bear")]
    public void SeenBotsRaiseTheHuntsOfTheirRules(int[] seen, float energy, int timer, string hunting)
    {
        var desk = Desk();
        Group("A", 0, "WP");
        for (int i = 0; i < seen.Length; i++) Bot(seen[i], 3 * i, 1);
        desk.energy.fillAmount = energy;
        desk.timer = timer;
        desk.Cam(1);
        Run(1);
        var flags = new[] { ("knight", Activebot.knight), ("ghost", Activebot.ghost), ("bear", Activebot.bear), ("corpse", Activebot.corpse) };
        Assert.Equal(hunting, string.Join(" ", flags.Where(f => f.Item2).Select(f => f.Item1)));
    }

    [Fact]
    public void MapViewKeepsTheLastSeenState()
    {
        var desk = Desk();
        Group("A", 0, "WP");
        var bc = Bot(C.corpse, 1, 1);
        Run(1);
        // After one frame in view 0 the test switches to Map. The bot keeps moving, stays active
        // and bbool.corpse stays false.
        desk.Cam(2);
        var before = bc.transform.position;
        Run(5);
        Assert.True(bc.isActive);
        Assert.False(bbool.corpse);
        Assert.False(Same(before, bc.transform.position));
    }

    [Fact]
    public void PausedGameMovesNoBot()
    {
        Desk();
        Group("A", 0, "WP");
        var bc = Bot(C.corpse, 1, 1);
        // The game is paused before the first frame, so no frame moves the bot or counts a
        // waypoint.
        Time.timeScale = 0;
        Run(5);
        Assert.Equal(0, bc.countWp);
        Assert.True(Same(new Vector3(1, 0, 1), bc.transform.position));
    }

    [Fact]
    public void TransTouchWhileWanderingChangesNothing()
    {
        Desk();
        Group("A", 0, "WP");
        // T's points at −5 and 5 coincide with A's waypoints, so a wandering bot keeps reaching
        // them.
        var trans = Group("T", 0, "trans", 1);
        var bc = Bot(C.corpse, 1, 1);
        Run(200);
        // A distance under 1.5 (0.5 + 1) means the spheres touched. Even so, no transfer starts,
        // transcount stays 0 and both points keep their tag.
        Assert.Contains(trans, t => (t.position - bc.transform.position).magnitude < 1.5f);
        Assert.False(bc.translate);
        Assert.Equal(0, bc.transcount);
        Assert.Null(bc.CurrWPT);
        Assert.All(trans, t => Assert.Equal("trans", t.tag));
    }
}
