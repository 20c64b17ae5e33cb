// Plays the engine's and the scene's part: builds a small house in code, sets the public fields as
// the inspector would, runs frames, presses camera buttons and prints what happens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

// Seeding the stub's shared generator makes the Random.Range values every script draws, and so the
// printed log, repeat from run to run.
Random.InitState(1);

// Positions are world coordinates in the stub, so setting the parent afterwards does not move the
// object. A sphere collider is added only when radius is above zero; objects without one never
// meet trigger checks or RaycastAll.
GameObject Make(string name, float x, float z, string tag = "Untagged", Transform parent = null, float y = 0, float radius = 0)
{
    var o = new GameObject(name) { tag = tag };
    o.transform.position = new Vector3(x, y, z);
    o.transform.parent = parent;
    if (radius > 0) o.AddComponent<Collider>().radius = radius;
    return o;
}

// The camera desk: an outside view walled in, an open view from above, a map view and the lose view.
var desk = Make("Desk", 0, -70).AddComponent<ControlCam>();
var loseView = Make("LoseView", 0, -40, y: 2);
// Index order matters here: the loop presses 0 and 1, Map has to stay second to last and loseView
// last.
desk.cam = new[] { Make("Cam0", 0, -60, y: 10), Make("Cam1", 0, 20, y: 40), Make("Map", 0, -60, y: 40), loseView };
// This is a radius-5 sphere centred exactly on Cam0; Cam1 and Map have no sphere near them.
Make("Wall", 0, -60, y: 10, radius: 5);
desk.energy = Make("Energy", 0, -70).AddComponent<Image>();
desk.Lose = Make("LoseScreen", 0, -70);
// The lose screen starts hidden because the main loop ends as soon as this object turns active.
desk.Lose.SetActive(false);
var head = Make("Head", 0, -38, parent: loseView.transform, y: 2);
head.SetActive(false);
Make("Screamer", 0, -40, parent: loseView.transform, y: 2).AddComponent<screamer>().scremhead = head;
// Only Cam0 is left active. The stub runs only objects active in their hierarchy, so the screamer
// and head under loseView get no Awake, Start or Update until a switch to that view.
desk.Cam(0);

// Two waypoint groups, two transfer groups, two player spots, the lose trigger and a light.
foreach (var (group, x) in new[] { ("GroupA", 0f), ("GroupB", 60f) })
{
    var g = Make(group, x, 0).transform;
    // Each group gets three "WP" children: A at x −10, x 10 and (0,10), and B the same shifted to
    // x 60. The printed group name comes from WP[0].parent.
    Make(group + "1", x - 10, 0, "WP", g); Make(group + "2", x + 10, 0, "WP", g); Make(group + "3", x, 10, "WP", g);
}
foreach (var (group, x, z) in new[] { ("TransA", 20f, 5f), ("TransB", 100f, 60f) })
{
    var t = Make(group, x, z).transform;
    // Each transfer group has two "trans" points 20 apart with radius-1 spheres, so a bot of
    // radius 0.5 touches one when its centre comes within 1.5.
    Make(group + "1", x, z, "trans", t, radius: 1); Make(group + "2", x + 20, z, "trans", t, radius: 1);
}
Make("Hall", 0, -30, "Player");
// The door carries the lose trigger. In the tests, an object tagged "bot" entering its sphere
// switches the desk to the last view.
Make("Door", 30, -30, "Player", radius: 1).AddComponent<lose>();
// The lamp shares the hall's spot with a radius-2 sphere, so a bot heading for the hall touches it
// within 2.5 of that point.
Make("Lamp", 0, -30, "light", radius: 2);

// One bot of each type.
var bots = new[] { ("knight", C.knight, -5f, 5f), ("ghost", C.ghost, 5f, -5f), ("corpse", C.corpse, 55f, 5f), ("bear", C.bear, 65f, -5f) }
    .Select(b =>
    {
        // The "bot" tag is what the lose trigger reacts to, and the radius-0.5 sphere lets
        // triggers fire.
        var bot = Make(b.Item1, b.Item3, b.Item4, "bot", radius: 0.5f);
        bot.AddComponent<NavMeshAgent>();
        var bc = bot.AddComponent<botcontroller>();
        // In the tests, botspeed 6 becomes an agent speed of 6, which is 0.1 units per stub frame.
        // countWPNeed is 1 here, against 100 in the tests.
        bc.type = b.Item2; bc.countWPNeed = 1; bc.botspeed = 6;
        return (label: b.Item1, bc);
    }).ToArray();

// The props: fog, a copied doll, swapped props, a drifting box and random sounds.
var f = Make("Fog", 0, 0).AddComponent<fog>();
f.fogStart = 5; f.fogend = 30;
// The frame-1 line lists the doll-tagged objects after initiate has made its copy.
Make("Spawner", 0, 0).AddComponent<initiate>().prefab = Make("Doll", 10, 20, "doll");
var changer = Make("Changer", 20, 30).AddComponent<prefabchanger>();
// Both props are children of the changer, and Status prints which of them are left active.
changer.prefab = new[] { Make("Chair", 20, 30, parent: changer.transform), Make("Coffin", 20, 30, parent: changer.transform) };
var box = Make("Box", -20, -10);
var boxView = box.AddComponent<Renderer>();
var boxBody = box.AddComponent<Rigidbody>();
// No renderer runs in the stub, so the loop sets boxView.isVisible itself on each button press.
box.AddComponent<randommove>();
var sounds = Make("Sounds", 0, 0).AddComponent<rndsound>();
sounds.sound = new[] { Make("Drip", 0, 0, parent: sounds.transform), Make("Creak", 0, 0, parent: sounds.transform), Make("Steps", 0, 0, parent: sounds.transform) };

// This joins with "/" the names of objects whose own flag is on, whatever their parent's state.
string Active(GameObject[] objects) => string.Join("/", objects.Where(o => o.activeSelf).Select(o => o.name));
// frame holds the number of frames already run, so the press keyed 900 happens just before frame
// 901. That gives view 1 for 60 frames, then view 0, then the same again from 2200 to 2260.
var presses = new System.Collections.Generic.Dictionary<int, int> { [900] = 1, [960] = 0, [2200] = 1, [2260] = 0 };
// This holds each bot's previous transfer flag and hunt target, so only changes get printed.
var last = bots.Select(b => (b.bc.translate, b.bc.Player)).ToArray();
int frame = 0;
// The loop ends when the lose screen shows or after 8000 frames.
while (!desk.Lose.activeSelf && frame < 8000)
{
    if (presses.TryGetValue(frame, out int view))
    {
        desk.Cam(view);
        // The box counts as seen exactly while view 1 is chosen.
        boxView.isVisible = view == 1;
        Console.WriteLine($"frame {frame}: the player switches to view {desk.cam[view].name}");
    }
    // The view is taken before the frame, so a switch made inside the frame, such as by the lose
    // trigger, is noticed afterwards.
    int cam = desk.activCam;
    Engine.Frame();
    frame = Time.frameCount;
    if (frame == 1)
        Console.WriteLine($"frame 1: fog {RenderSettings.fogStartDistance}..{RenderSettings.fogEndDistance}; dolls: {string.Join(", ", GameObject.FindGameObjectsWithTag("doll").Select(d => d.name))}");
    for (int i = 0; i < bots.Length; i++)
    {
        var (label, bc) = bots[i];
        if (bc.translate != last[i].translate)
            Console.WriteLine(bc.translate ? $"frame {frame}: {label} begins a transfer toward {bc.CurrWPT.name}" : $"frame {frame}: {label} ends its transfer in group {bc.WP[0].parent.name}");
        if (bc.Player != last[i].Player)
            Console.WriteLine(bc.Player != null ? $"frame {frame}: {label} hunts toward {bc.Player.name}" : $"frame {frame}: the light drives {label} off");
        last[i] = (bc.translate, bc.Player);
    }
    // Only a switch made during the frame gets here, since presses are applied before cam is read.
    if (desk.activCam != cam) Console.WriteLine($"frame {frame}: a bot reached the player, view switches to {desk.cam[desk.activCam].name}");
    // Status prints at frames 500, 1000 and so on, and once more on the frame the lose screen
    // turns on.
    if (frame % 500 == 0 || desk.Lose.activeSelf) Status();
}
Console.WriteLine($"frame {frame}: lose screen {(desk.Lose.activeSelf ? "shown" : "not shown")}, timeScale {Time.timeScale}");
// Each bot is replayed after the loop, so the final Status shows the flags and groups that replay
// resets.
foreach (var (_, bc) in bots) bc.replay();
Console.WriteLine("after replay():");
Status();

void Status()
{
    // Flags print as 0 or 1 through B.
    Console.WriteLine($"[{Time.frameCount}] view {desk.activCam} energy {desk.energy.fillAmount:F2} timer {desk.timer} hunting k{B(Activebot.knight)} g{B(Activebot.ghost)} b{B(Activebot.bear)} c{B(Activebot.corpse)} lose {B(desk.Lose.activeSelf)} timeScale {Time.timeScale}");
    Console.WriteLine($"    prop {Active(changer.prefab)}, sound {Active(sounds.sound)}, box velocity {boxBody.velocity}{(boxBody.isKinematic ? " (kinematic)" : "")}");
    foreach (var (label, bc) in bots)
        Console.WriteLine($"    {label,-6} at {bc.transform.position} to {bc.GetComponent<NavMeshAgent>().destination} in {bc.WP[0].parent.name}{(bc.translate ? " (transfer)" : "")}");
}
static int B(bool b) => b ? 1 : 0;
