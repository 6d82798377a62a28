/*
 * Tests for props and people that react to hits, and for objects that follow targets. Hits are
 * delivered with SendMessage, passing a tagged collider or a tagged object. The tag decides
 * whether a hit counts: Punch, Kick, HPunch, HKick, Spinner, Passenger and Enemy each have an
 * effect for some scripts and none for others. Cars and civilians are pushed along the way the
 * Player-tagged object faces, then deactivated after a fixed delay. The follower scripts are
 * checked by moving their targets after the first frame and reading agent destinations and camera
 * direction.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Props, civilians and followers.
public class PropTests : SceneTest
{
    /// <summary>
    /// Blue is the car's starting body color, so restoring it can be told apart from the black a
    /// hit sets.
    /// </summary>
    static readonly Color Blue = new Color(0, 0, 1);

    /// <summary>
    /// The car needs a Rigidbody for the push and a ParticleSystem for the hit effect. Its color
    /// lives on the child object held in mat.
    /// </summary>
    ForceImpact MakeCar()
    {
        var car = Make("Car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<ParticleSystem>();
        var impact = car.AddComponent<ForceImpact>();
        impact.mat = Make("Body", parent: car);
        impact.mat.AddComponent<Renderer>().material.color = Blue;
        return impact;
    }

    [Fact]
    public void CarsAreKnockedAlongThePlayersFacingAndPutBackLater()
    {
        // The hero faces +x, so pushes taken from its facing show up as positive x velocity.
        Make("Hero", "Player").transform.LookAt(new Vector3(1, 0, 0));
        ForceImpact punched = MakeCar(), kicked = MakeCar(), spun = MakeCar();
        // One frame lets the cars start and look up the player before any hits arrive.
        Time.RunFrame(0.1f);

        punched.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Civilian", "Passenger"));
        // A Passenger-tagged collider leaves the car still.
        Assert.Equal(default, punched.GetComponent<Rigidbody>().velocity);
        punched.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Fist", "Punch"));
        kicked.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Foot", "Kick"));
        spun.gameObject.SendMessage("OnCollisionEnter", Make("Spinner", "Spinner"));
        foreach (var car in new[] { punched, kicked, spun })
        {
            var pushed = car.GetComponent<Rigidbody>().velocity;
            // Every hit car moves upward. Punched and kicked cars move along the hero's facing,
            // but the spun car gets no positive x.
            Assert.True(pushed.y > 0 && (pushed.x > 0) == (car != spun));
            Assert.True(car.GetComponent<ParticleSystem>().isPlaying);
            Assert.Equal(Color.black, car.mat.GetComponent<Renderer>().material.color);
        }

        // Cars stay active for at least 2.9 seconds and are gone by 3.1. Their body color is back
        // to Blue by then.
        Run(2.9f);
        Assert.True(punched.gameObject.activeSelf);
        Run(0.2f);
        foreach (var car in new[] { punched, kicked, spun })
        {
            Assert.False(car.gameObject.activeSelf);
            Assert.Equal(Blue, car.mat.GetComponent<Renderer>().material.color);
        }
    }

    [Fact]
    public void CiviliansFallAndSpunCubesVanish()
    {
        Make("Hero", "Player").transform.LookAt(new Vector3(1, 0, 0));
        CivilianForceImpact MakeCivilian()
        {
            var civilian = Make("Civilian");
            civilian.AddComponent<Rigidbody>();
            var impact = civilian.AddComponent<CivilianForceImpact>();
            impact.anim = civilian.AddComponent<Animator>();
            return impact;
        }
        CivilianForceImpact punched = MakeCivilian(), kicked = MakeCivilian(), spun = MakeCivilian();
        var cube = Make("Cube");
        cube.AddComponent<DestroyCube>();
        Time.RunFrame(0.1f);

        punched.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Fist", "Punch"));
        // A plain Punch does not knock a civilian down; only the heavy hits and a Spinner set Fall
        // and push it along +x.
        Assert.False(punched.anim.GetBool("Fall"));
        punched.gameObject.SendMessage("OnTriggerEnter", MakeCollider("BruteFist", "HPunch"));
        kicked.gameObject.SendMessage("OnTriggerEnter", MakeCollider("BruteFoot", "HKick"));
        spun.gameObject.SendMessage("OnCollisionEnter", Make("Spinner", "Spinner"));
        foreach (var civilian in new[] { punched, kicked, spun })
            Assert.True(civilian.anim.GetBool("Fall") && civilian.GetComponent<Rigidbody>().velocity.x > 0);
        // Civilians are deactivated between 1.9 and 2.1 seconds after being hit.
        Run(1.9f);
        Assert.True(punched.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(punched.gameObject.activeSelf || kicked.gameObject.activeSelf || spun.gameObject.activeSelf);

        // The cube ignores an untagged object and is destroyed by a Spinner. Assert.True and
        // Assert.False on cube use Unity's check for a destroyed object.
        cube.SendMessage("OnCollisionEnter", Make("Wall"));
        Assert.True(cube);
        cube.SendMessage("OnCollisionEnter", Make("Spinner", "Spinner"));
        Assert.False(cube);
    }

    [Fact]
    public void FadesShowForThreeSecondsAndMagicDetectLogsWhatHitsIt()
    {
        var bus = Make("Bus");
        // The assignment returns the hidden fade object, so busFade refers to the object the
        // controller shows.
        var busFade = bus.AddComponent<AnimatorController>().Fade = Hidden("BusFade");
        var stop = Make("Stop");
        var stopFade = stop.AddComponent<AnimatorController1>().Fade = Hidden("StopFade");
        var passenger = Make("Passenger", "Passenger");

        bus.SendMessage("OnCollisionEnter", passenger);
        stop.SendMessage("OnCollisionEnter", Make("Soldier", "Enemy"));
        // Each controller ignores one tag: the bus ignores Passenger hits and the stop ignores
        // Enemy hits. Each shows its fade for the other tag.
        Assert.False(busFade.activeSelf || stopFade.activeSelf);
        bus.SendMessage("OnCollisionEnter", Make("Soldier", "Enemy"));
        stop.SendMessage("OnCollisionEnter", passenger);
        Assert.True(busFade.activeSelf && stopFade.activeSelf);
        // Fades stay visible for at least 2.9 seconds and are hidden by 3.1.
        Run(2.9f);
        Assert.True(busFade.activeSelf);
        Run(0.2f);
        Assert.False(busFade.activeSelf || stopFade.activeSelf);

        var detector = Make("MagicDetector");
        detector.AddComponent<MagicDetect>();
        detector.SendMessage("OnCollisionEnter", passenger);
        // The detector logs "O yes " followed by the name of the object that hit it.
        Assert.Equal("O yes Passenger", Debug.logs[^1]);
    }

    [Fact]
    public void FollowersKeepTrackOfTheirTargets()
    {
        var hero = Make("Hero", "Player");
        var cube = Make("Cube");
        var follower = Make("Follower");
        var followerAgent = follower.AddComponent<NavMeshAgent>();
        follower.AddComponent<CubeFollow>().cube = cube;
        var guard = Make("Guard");
        var guardAgent = guard.AddComponent<NavMeshAgent>();
        guard.AddComponent<NavFollow>();
        var busCamera = Make("BusCamera").AddComponent<Camerainsidebus>();
        busCamera.target = cube.transform;
        var walker = Make("Passenger");
        walker.AddComponent<Animator>();
        var walkerAgent = walker.AddComponent<NavMeshAgent>();
        var walk = walker.AddComponent<PassengerWalk>();
        // These are the first positions. Moving the targets after the first frame shows which
        // followers keep tracking.
        cube.transform.position = new Vector3(5, 0, 0);
        hero.transform.position = new Vector3(0, 0, 7);

        Time.RunFrame(0.1f);
        // _Destination sets the walk flag and uses the cube's position at the moment of the call,
        // so the walker's target stays at (5, 0, 0) after the cube moves.
        walk._Destination(cube);
        Assert.True(walker.GetComponent<Animator>().GetBool("IsWaking"));
        cube.transform.position = new Vector3(0, 0, -5);
        hero.transform.position = new Vector3(-3, 0, 0);
        Time.RunFrame(0.1f);
        // CubeFollow tracks its cube and NavFollow tracks the Player-tagged hero, each taking the
        // position from the latest frame.
        Assert.Equal(new Vector3(0, 0, -5), followerAgent.destination);
        Assert.Equal(new Vector3(-3, 0, 0), guardAgent.destination);
        // The bus camera stays at the origin and faces its target, so a cube at (0, 0, -5) turns
        // it to face (0, 0, -1).
        AssertNear(new Vector3(0, 0, -1), busCamera.transform.forward);
        Assert.Equal(new Vector3(5, 0, 0), walkerAgent.destination);
    }
}
