/*
 * Exercises the enemy scripts against one shared hero that every soldier and brute enemy targets.
 * Helpers build a soldier or a brute enemy with all of its fields wired, then run one frame. Tests
 * then drive them by sending the engine's messages (trigger and collision entries, animation
 * hooks) and advancing time. They check health, animator parameters, rigidbody velocities, camera
 * and icon objects, played sound counts and time scale. A soldier stands at the origin, on the
 * hero, unless given a position, so tests set distance-based behaviour by moving transforms
 * between calls.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Soldier deaths, guns, melee hooks, chasers and the brute enemy.
public class EnemyTests : SceneTest
{
    /// <summary>
    /// The hero is tagged Player and carries a collider, so it can be passed to trigger handlers as
    /// the player; both helpers aim their enemies at it.
    /// </summary>
    readonly GameObject hero;

    public EnemyTests()
    {
        hero = Make("Hero", "Player");
        hero.AddComponent<Animator>();
        hero.AddComponent<Collider>();
        hero.AddComponent<HumanScript>();
    }

    /// <summary>
    /// Builds a soldier at the given position, wired to the hero, its own surrender child, death
    /// and main cameras, a cube and a fist collider tagged EPunch. It then runs a 0.02 s frame, so
    /// the new components get a first frame with every field already set before any test sends them
    /// messages.
    /// </summary>
    EnemyScript MakeSoldier(Vector3 position = default)
    {
        var soldier = Make("Soldier");
        soldier.transform.position = position;
        soldier.AddComponent<Rigidbody>();
        soldier.AddComponent<Animator>();
        soldier.AddComponent<bl_MiniMapItem>();
        var enemy = soldier.AddComponent<EnemyScript>();
        enemy.character = hero;
        enemy.target = hero.transform;
        // The surrender marker is a child of the soldier; tests expect it to be switched off when
        // the soldier dies.
        enemy.Surrender = Make("Surrender", "Surrender", soldier);
        enemy.Camerax = Hidden("DeathCamera");
        enemy.MainCam = Make("MainCamera");
        enemy.Cube = Make("Cube");
        enemy.Punch = MakeCollider("EnemyFist", "EPunch").gameObject;
        Time.RunFrame(0.02f);
        return enemy;
    }

    /// <summary>
    /// Builds the brute enemy 10 units along z from the hero. Its character points at a separate
    /// object carrying PlayerScript, from which it later copies its random value, while
    /// humanCharacter is the hero whose state it copies.
    /// </summary>
    HulkEnemyScript MakeBruteEnemy()
    {
        var brute = Make("Brute");
        brute.AddComponent<Animator>();
        brute.AddComponent<PlayerScript>();
        var body = Make("BruteEnemy");
        body.transform.position = new Vector3(0, 0, 10);
        body.AddComponent<Rigidbody>();
        body.AddComponent<Animator>();
        body.AddComponent<bl_MiniMapItem>();
        // Agent and follower start disabled so the tests can see the detection trigger switch them
        // on.
        body.AddComponent<NavMeshAgent>().enabled = false;
        body.AddComponent<NavFollow>().enabled = false;
        var enemy = body.AddComponent<HulkEnemyScript>();
        enemy.character = brute;
        enemy.humanCharacter = hero;
        enemy.target = hero.transform;
        enemy.Surrender = Make("Surrender", "Surrender", body);
        enemy.Punch = MakeCollider("BruteEnemyFist", "EPunch").gameObject;
        Time.RunFrame(0.02f);
        return enemy;
    }

    [Fact]
    public void SoldiersDieOnceToFistsKicksBruteHitsSpinnersAndMagic()
    {
        var sounds = MakeAudio();
        // Six soldiers, one per way of dying. Only punched, kicked and worn get their death camera
        // on and main camera off beforehand, so the end of the test can check that those cameras
        // are swapped back.
        EnemyScript punched = MakeSoldier(), kicked = MakeSoldier(), worn = MakeSoldier(), spun = MakeSoldier(), spunLater = MakeSoldier(), magic = MakeSoldier();
        foreach (var enemy in new[] { punched, kicked, worn })
        {
            enemy.Camerax.SetActive(true);
            enemy.MainCam.SetActive(false);
        }

        punched.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Fist", "Punch"));
        kicked.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Foot", "Kick"));
        // One brute kick is expected to play the hit animation and take 10 health, leaving 190;
        // one brute fist does the same below.
        spun.gameObject.SendMessage("OnTriggerEnter", MakeCollider("BruteFoot", "HKick"));
        Assert.Equal("GotHit", spun.anim.playedState);
        Assert.Equal(190, spun.EnemyHealth);

        var bruteFist = MakeCollider("BruteFist", "HPunch");
        worn.gameObject.SendMessage("OnTriggerEnter", bruteFist);
        Assert.Equal("GotHit", worn.anim.playedState);
        Assert.Equal(190, worn.EnemyHealth);
        Assert.False(worn.death);
        // 23 more fist hits make 24 in all; health is expected to end at 0, not below, and exactly
        // 20 enemyPunch sounds are expected across every hit sent so far.
        for (int hit = 0; hit < 23; hit++)
            worn.gameObject.SendMessage("OnTriggerEnter", bruteFist);
        Assert.Equal(0, worn.EnemyHealth);
        Assert.Equal(20, Played(sounds, "enemyPunch"));

        // CameraX exists only for the spinner death to switch off, along with its Camera
        // component.
        var cameraX = Make("CameraX");
        var playerCamera = cameraX.AddComponent<Camera>();
        // The second spinner on the same soldier checks that a repeat death adds nothing. A
        // spinner death is expected to turn off CameraX and its camera, hide the cube, show the
        // death camera and slow time to 0.4.
        spun.gameObject.SendMessage("OnCollisionEnter", Make("Spinner", "Spinner"));
        spun.gameObject.SendMessage("OnCollisionEnter", Make("Spinner", "Spinner"));
        spunLater.gameObject.SendMessage("OnCollisionEnter", Make("Spinner", "Spinner"));
        Assert.False(cameraX.activeSelf || playerCamera.enabled || spun.Cube.activeSelf);
        Assert.True(spun.Camerax.activeSelf);
        Assert.Equal(0.4f, Time.timeScale);
        // Calling MagicDeath twice likewise checks that a second death is ignored.
        magic.MagicDeath();
        magic.MagicDeath();

        // Every soldier is expected dead, with the Death flag set, a forward push, and its
        // surrender marker and minimap icon gone; only the kicked and brute-punched soldiers get
        // no upward push.
        foreach (var enemy in new[] { punched, kicked, worn, spun, spunLater, magic })
        {
            Assert.True(enemy.death && enemy.anim.GetBool("Death") && enemy.rigi.velocity.z > 0);
            Assert.Equal(enemy != kicked && enemy != worn, enemy.rigi.velocity.y > 0);
            Assert.False(enemy.Surrender.activeSelf || enemy.GetComponent<bl_MiniMapItem>().hasIcon);
        }
        // Six deaths but four death sounds are expected, and the magic death is expected to leave
        // its death camera off.
        Assert.Equal(4, Played(sounds, "enemyDiedSound"));
        Assert.False(magic.Camerax.activeSelf);
        // Slow motion is expected to last between 4.8 and 5.1 seconds of Run; after that, time
        // scale is back to 1 and every soldier except the magic one has its main camera back on.
        Run(4.8f);
        Assert.Equal(0.4f, Time.timeScale);
        Run(0.3f);
        Assert.Equal(1, Time.timeScale);
        foreach (var enemy in new[] { punched, kicked, worn, spun, spunLater })
            Assert.True(enemy.MainCam.activeSelf && !enemy.Camerax.activeSelf);
    }

    [Fact]
    public void SoldiersFireBulletsThatBurstOnThePlayer()
    {
        var sounds = MakeAudio();
        var enemy = MakeSoldier();
        // The bullet template is itself tagged Bullet, so it is counted among the shots found
        // later.
        var bullet = Make("Bullet", "Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<ParticleSystem>();
        bullet.AddComponent<BulletScript>();
        var muzzle = Make("Muzzle");
        muzzle.transform.position = new Vector3(0, 1, 2);
        enemy.gunParticles = muzzle.AddComponent<ParticleSystem>();
        enemy.gunLight = muzzle.AddComponent<Light>();
        enemy.bullet = bullet;
        enemy.bulletShooter = muzzle;
        enemy.shootSpeed = 500;
        // The AnimationEvents object shares the bullet and muzzle, so both shooters fire the same
        // template from the same point.
        var events = Make("Model").AddComponent<AnimationEvents>();
        events.gunParticles = Make("ModelMuzzle").AddComponent<ParticleSystem>();
        events.gunLight = events.gunParticles.gameObject.AddComponent<Light>();
        events.bullet = bullet;
        events.bulletShooter = muzzle;
        // Both lights start off so the test can see each shot switch its own light on.
        enemy.gunLight.enabled = events.gunLight.enabled = false;
        Time.RunFrame(0.02f);

        // One shot from each shooter makes three Bullet-tagged objects with the template. The test
        // treats shots[1] and shots[2] as the fired copies: the first sits at the muzzle and both
        // move along +z. Only one Shoot sound is expected for the two shots.
        enemy.FinalShoot();
        events.Shoot();
        var shots = GameObject.FindGameObjectsWithTag("Bullet");
        Assert.Equal(3, shots.Length);
        AssertNear(muzzle.transform.position, shots[1].transform.position);
        Assert.True(shots[1].GetComponent<Rigidbody>().velocity.z > 0 && shots[2].GetComponent<Rigidbody>().velocity.z > 0);
        Assert.True(enemy.gunParticles.isPlaying && events.gunParticles.isPlaying && enemy.gunLight.enabled && events.gunLight.enabled);
        Assert.Equal(1, Played(sounds, "Shoot"));
        // 0.3 s after firing, the model's light is still on and the enemy's is off. After
        // enemy.Shoot, the enemy's light is expected on 0.3 s later and off again by 0.6 s.
        Run(0.3f);
        Assert.True(events.gunLight.enabled && !enemy.gunLight.enabled);
        Run(0.3f);
        enemy.Shoot();
        Run(0.3f);
        Assert.True(enemy.gunLight.enabled && !events.gunLight.enabled);
        Run(0.3f);
        Assert.False(enemy.gunLight.enabled);

        // A hit on a wall is expected to leave the bullet alive with no burst; a hit on the hero
        // plays the burst, and the bullet is gone 0.1 s later.
        shots[1].SendMessage("OnCollisionEnter", Make("Wall"));
        Run(0.1f);
        Assert.True(shots[1] && !shots[1].GetComponent<ParticleSystem>().isPlaying);
        shots[1].SendMessage("OnCollisionEnter", hero);
        Assert.True(shots[1].GetComponent<ParticleSystem>().isPlaying);
        Run(0.1f);
        Assert.False(shots[1]);
        // Remaining Bullet-tagged objects are destroyed so none outlive this test.
        foreach (var left in GameObject.FindGameObjectsWithTag("Bullet"))
            Object.Destroy(left);
    }

    [Fact]
    public void AnimationHooksSwitchTheFistsAndFindTheirEnemy()
    {
        var soldier = MakeSoldier();
        var bruteEnemy = MakeBruteEnemy();
        var model = Make("Model");
        model.AddComponent<AnimationEvents>().Punch = soldier.Punch;

        // The same off-then-on pair goes to the soldier, to the model whose AnimationEvents holds
        // the soldier's fist, and to the brute enemy; each must toggle that fist's collider.
        foreach (var (hooked, fist) in new[] { (soldier.gameObject, soldier.Punch), (model, soldier.Punch), (bruteEnemy.gameObject, bruteEnemy.Punch) })
        {
            hooked.SendMessage("EnemyAttackOff");
            Assert.False(fist.GetComponent<Collider>().enabled);
            hooked.SendMessage("EnemyAttack");
            Assert.True(fist.GetComponent<Collider>().enabled);
        }

        // A brute fist reaching the model is expected to log Player hit as the latest debug line.
        model.SendMessage("OnTriggerEnter", MakeCollider("BruteFist", "HPunch"));
        Assert.Equal("Player hit", Debug.logs[^1]);

        // The behaviour keeps the enemy it resolves in a private field named enemy, so the test
        // reads it through reflection; given the soldier's animator, it must find that soldier's
        // EnemyScript.
        var behaviour = new EnemyBehaviourScript();
        behaviour.OnStateEnter(soldier.anim, default, 0);
        Assert.Same(soldier, typeof(EnemyBehaviourScript).GetField("enemy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(behaviour));
    }

    [Fact]
    public void SoldiersChaseThePlayerInTheirTriggerAndAttackUpClose()
    {
        // The chaser stands 10 units along z and the gunner 10 along x from the hero at the
        // origin, each with a grounded CharacterController.
        var chaser = MakeSoldier(new Vector3(0, 0, 10));
        var gunner = MakeSoldier(new Vector3(10, 0, 0));
        var detect = Make("Sight").AddComponent<DetectPlayer>();
        detect.anim = chaser.anim;
        detect.enemy = chaser.transform;
        detect.enemyScript = chaser;
        detect.captain = hero;
        detect.cc = chaser.gameObject.AddComponent<CharacterController>();
        var aim = Make("Sight").AddComponent<EnemyShoot>();
        aim.anim = gunner.anim;
        aim.enemy = gunner.transform;
        aim.enemyScript = gunner;
        aim.captain = hero;
        aim.cc = gunner.gameObject.AddComponent<CharacterController>();
        detect.cc.isGrounded = aim.cc.isGrounded = true;
        Time.RunFrame(0.1f);
        // Stay sends the same collider to both detection triggers in one go.
        void Stay(Collider other)
        {
            detect.gameObject.SendMessage("OnTriggerStay", other);
            aim.gameObject.SendMessage("OnTriggerStay", other);
        }

        // A collider tagged Passenger must not start a chase. The hero's collider starts both
        // running, moves each one unit toward the origin (10 to 9) and turns each to face it.
        Stay(MakeCollider("Civilian", "Passenger"));
        Assert.False(chaser.anim.GetBool("Run") || gunner.anim.GetBool("Run"));
        Stay(hero.GetComponent<Collider>());
        Assert.True(chaser.anim.GetBool("Run") && gunner.anim.GetBool("Run"));
        AssertNear(new Vector3(0, 0, 9), chaser.transform.position);
        AssertNear(new Vector3(9, 0, 0), gunner.transform.position);
        AssertNear(new Vector3(0, 0, -1), chaser.transform.forward);
        AssertNear(new Vector3(-1, 0, 0), gunner.transform.forward);

        // At 0.5 units both stop running; the chaser punches and the gunner shoots.
        chaser.transform.position = new Vector3(0, 0, 0.5f);
        gunner.transform.position = new Vector3(0.5f, 0, 0);
        Stay(hero.GetComponent<Collider>());
        Assert.False(chaser.anim.GetBool("Run") || gunner.anim.GetBool("Run"));
        Assert.True(chaser.anim.GetBool("Punch") && gunner.anim.GetBool("Shoot"));

        // At 5 units the gunner is expected to stop shooting.
        gunner.transform.position = new Vector3(5, 0, 0);
        Stay(hero.GetComponent<Collider>());
        Assert.False(gunner.anim.GetBool("Shoot"));

        // A dead chaser placed back at 10 is expected neither to run nor to move.
        chaser.death = true;
        chaser.transform.position = new Vector3(0, 0, 10);
        Stay(hero.GetComponent<Collider>());
        Assert.False(chaser.anim.GetBool("Run"));
        AssertNear(new Vector3(0, 0, 10), chaser.transform.position);
    }

    [Fact]
    public void BruteEnemyChasesStopsToPunchAndDiesAfterTwentyHits()
    {
        var enemy = MakeBruteEnemy();
        var detect = Make("Sight", parent: enemy.gameObject).AddComponent<HulkDetectScript>();
        detect.enemy = enemy.transform;
        var agent = enemy.GetComponent<NavMeshAgent>();
        var follow = enemy.GetComponent<NavFollow>();
        var anim = enemy.GetComponent<Animator>();
        Time.RunFrame(0.1f);

        // A passenger in the trigger must leave the follower and agent off.
        detect.gameObject.SendMessage("OnTriggerStay", MakeCollider("Civilian", "Passenger"));
        Assert.False(follow.enabled || agent.enabled);
        // The hero in the trigger starts the run, enables both, and turns the brute enemy to face
        // -z, toward the hero at the origin.
        detect.gameObject.SendMessage("OnTriggerStay", hero.GetComponent<Collider>());
        Assert.True(anim.GetBool("Run") && follow.enabled && agent.enabled);
        AssertNear(new Vector3(0, 0, -1), enemy.transform.forward);
        // After the hero moves, one frame is expected to copy its position into the agent's
        // destination.
        hero.transform.position = new Vector3(3, 0, 0);
        Time.RunFrame(0.1f);
        Assert.Equal(hero.transform.position, agent.destination);
        // Half a unit from the hero, the brute enemy stops, disables both and punches. random is
        // set to 5 first so the test can see it redrawn into 0 to 2.
        enemy.transform.position = new Vector3(3, 0, 0.5f);
        enemy.random = 5;
        detect.gameObject.SendMessage("OnTriggerStay", hero.GetComponent<Collider>());
        Assert.False(anim.GetBool("Run") || follow.enabled || agent.enabled);
        Assert.True(anim.GetBool("Punch"));
        Assert.InRange(enemy.random, 0, 2);

        // With agent and follower back on, one frame copies random from the PlayerScript on
        // character, and the hero's current state into humanStates.
        agent.enabled = follow.enabled = true;
        enemy.character.GetComponent<PlayerScript>().random = 2;
        hero.GetComponent<HumanScript>().currentState = HumanAnimationStates.Kick;
        Time.RunFrame(0.1f);
        Assert.Equal(2, enemy.random);
        Assert.Equal(HumanAnimationStates.Kick, enemy.humanStates);

        // Each of the four player attack tags plays the hit animation; Idle is played first so
        // each check sees a fresh state. Together the four are expected to leave 160 health.
        foreach (var tag in new[] { "Punch", "Kick", "HPunch", "HKick" })
        {
            anim.Play("Idle");
            enemy.gameObject.SendMessage("OnTriggerEnter", MakeCollider(tag, tag));
            Assert.Equal("GotHit", anim.playedState);
        }
        Assert.Equal(160, enemy.EnemyHealth);
        var bruteFoot = MakeCollider("BruteFoot", "HKick");
        // Twenty brute kicks are expected to bring health to 0 and no lower. They kill the enemy,
        // switch off agent and follower, remove marker and icon, and leave a forward push.
        for (int hit = 0; hit < 20; hit++)
            enemy.gameObject.SendMessage("OnTriggerEnter", bruteFoot);
        Assert.Equal(0, enemy.EnemyHealth);
        Assert.True(enemy.death && anim.GetBool("Death"));
        Assert.False(agent.enabled || follow.enabled || enemy.Surrender.activeSelf || enemy.GetComponent<bl_MiniMapItem>().hasIcon);
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.z > 0);
        // Two further hits after death are expected to take health from 0 to -10.
        enemy.gameObject.SendMessage("OnTriggerEnter", MakeCollider("BruteFist", "HPunch"));
        enemy.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Foot", "Kick"));
        Assert.Equal(-10, enemy.EnemyHealth);
    }
}
