/*
 * Drives the hero's two bodies and the rifle. A helper builds a HumanScript hero with a health
 * slider, controls, a lose screen, fist and foot colliders (both off) and three dust effects.
 * Tests call its input methods or send it collision and trigger messages while advancing time. The
 * rifle test fires GunShoot along +z at a PlayerScript brute and reads the line renderer's end
 * points to see what the shot reached.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The hero form, the brute form and the rifle that shoots it.
public class HeroTests : SceneTest
{
    /// <summary>
    /// Returns the hero without running a frame; each test runs its own first frame after adding
    /// whatever else it needs.
    /// </summary>
    HumanScript MakeHero()
    {
        var hero = Make("Hero", "Player");
        hero.AddComponent<Rigidbody>();
        hero.AddComponent<Animator>();
        var human = hero.AddComponent<HumanScript>();
        human.healthSlider = Make("HealthSlider").AddComponent<Slider>();
        human.Controls = Make("Controls");
        human.youLose = Hidden("YouLose");
        human.punch = MakeCollider("Fist", "Punch").gameObject;
        human.kick = MakeCollider("Foot", "Kick").gameObject;
        human.punch.GetComponent<Collider>().enabled = human.kick.GetComponent<Collider>().enabled = false;
        human.par1 = Make("Dust1").AddComponent<ParticleSystem>();
        human.par2 = Make("Dust2").AddComponent<ParticleSystem>();
        human.par3 = Make("Dust3").AddComponent<ParticleSystem>();
        return human;
    }

    [Fact]
    public void HeroRunsFightsAndFallsToEnemyHits()
    {
        var human = MakeHero();
        var anim = human.GetComponent<Animator>();
        // With the Vertical axis at 0.7, one frame is expected to copy it into both the Speed and
        // SpeedN parameters.
        ETCInput.SetAxis("Vertical", 0.7f);
        Time.RunFrame(0.02f);
        Assert.Equal(0.7f, anim.GetFloat("Speed"));
        Assert.Equal(0.7f, anim.GetFloat("SpeedN"));

        human.Punch();
        Assert.Equal("Attack", anim.playedState);
        human.Kick();
        Assert.Equal("Kick", anim.playedState);
        human.Jump();
        Assert.True(anim.GetBool("Jump"));
        // Force is expected to push the grounded hero upward and clear grounded.
        human.grounded = true;
        human.Force();
        Assert.True(human.GetComponent<Rigidbody>().velocity.y > 0);
        Assert.False(human.grounded);

        var fist = human.punch.GetComponent<Collider>();
        var foot = human.kick.GetComponent<Collider>();
        // The four animation hooks switch the fist and foot colliders on and off in pairs.
        human.gameObject.SendMessage("CollisionOn");
        human.gameObject.SendMessage("CollisionOnK");
        Assert.True(fist.enabled && foot.enabled);
        human.gameObject.SendMessage("CollisionOff");
        human.gameObject.SendMessage("CollisionOffK");
        Assert.False(fist.enabled || foot.enabled);

        // A spinner leaves health at 100. One enemy fist and one enemy foot then play Hitimpact
        // and bring the slider to 90.
        human.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Spinner", "Spinner"));
        Assert.Equal(100, human.currentHealth);
        human.gameObject.SendMessage("OnTriggerEnter", MakeCollider("EnemyFist", "EPunch"));
        human.gameObject.SendMessage("OnTriggerEnter", MakeCollider("EnemyFoot", "EKick"));
        Assert.Equal("Hitimpact", anim.playedState);
        Assert.Equal(90, human.healthSlider.value);
        Assert.False(human.youLose.activeSelf);

        // 18 more fist hits take the remaining 90 to 0. That sets Death, hides the controls and
        // shows the lose screen.
        var enemyFist = MakeCollider("EnemyFist", "EPunch");
        for (int hit = 0; hit < 18; hit++)
            human.gameObject.SendMessage("OnTriggerEnter", enemyFist);
        Assert.Equal(0, human.currentHealth);
        Assert.True(anim.GetBool("Death"));
        Assert.False(human.Controls.activeSelf);
        Assert.True(human.youLose.activeSelf);
    }

    [Fact]
    public void HeroLandsOnlyHalfASecondAfterLeavingTheGround()
    {
        var human = MakeHero();
        var ground = Make("Ground");
        // The ground sits on the Ground layer, the layer the hero's collision handlers are
        // expected to check.
        ground.layer = LayerMask.NameToLayer("Ground");
        Time.RunFrame(0.02f);
        human.Jump();

        // Touching ground marks the hero grounded and leaving clears it. A touch only 0.2 s after
        // leaving is no landing: Jump stays set and no dust plays.
        human.gameObject.SendMessage("OnCollisionStay", ground);
        Assert.True(human.grounded);
        human.gameObject.SendMessage("OnCollisionExit", ground);
        Assert.False(human.grounded);
        Run(0.2f);
        human.gameObject.SendMessage("OnCollisionStay", ground);
        Assert.False(human.par1.isPlaying);
        Assert.True(human.GetComponent<Animator>().GetBool("Jump"));

        // This time the hero leaves the ground and touches again 0.6 s later, past half a second,
        // so Jump clears and all three dust effects play.
        Run(0.6f);
        human.gameObject.SendMessage("OnCollisionExit", ground);
        Run(0.6f);
        human.gameObject.SendMessage("OnCollisionStay", ground);
        Assert.False(human.GetComponent<Animator>().GetBool("Jump"));
        Assert.True(human.par1.isPlaying && human.par2.isPlaying && human.par3.isPlaying);

        // After a new jump with no exit sent, a touch 0.6 s later is no landing, since the timing
        // runs from leaving the ground.
        human.Jump();
        Run(0.6f);
        human.gameObject.SendMessage("OnCollisionStay", ground);
        Assert.True(human.GetComponent<Animator>().GetBool("Jump"));
    }

    [Fact]
    public void BruteTakesRifleShotsOnTheHeroLayerUntilItDies()
    {
        // The rifle at height 0.2 has range 10. A wall at z 3 stays on the default layer, while
        // the brute at z 5 is on the Hero layer.
        var gun = Make("Rifle");
        gun.transform.position = new Vector3(0, 0.2f, 0);
        var line = gun.AddComponent<LineRenderer>();
        var light = gun.AddComponent<Light>();
        var rifle = gun.AddComponent<GunShoot>();
        rifle.range = 10;
        Make("Wall").AddComponent<Collider>().transform.position = new Vector3(0, 0, 3);
        var brute = Make("Brute", "Player");
        brute.layer = LayerMask.NameToLayer("Hero");
        brute.transform.position = new Vector3(0, 0, 5);
        brute.AddComponent<Collider>();
        var anim = brute.AddComponent<Animator>();
        var player = brute.AddComponent<PlayerScript>();
        player.healthSlider = Make("HealthSlider").AddComponent<Slider>();
        player.Controls = Make("Controls");
        player.youLose = Hidden("YouLose");
        line.enabled = light.enabled = false;
        Time.RunFrame(0.02f);

        // The shot passes the nearer wall and stops at the brute's box, whose near face at unit
        // scale lies at 5 - 0.5 = 4.5. So the line runs from the muzzle to (0, 0.2, 4.5), and the
        // slider drops from 100 to 99.
        rifle.FinalShoot();
        Assert.Equal(99, player.healthSlider.value);
        Assert.False(anim.GetBool("Death") || player.youLose.activeSelf);
        AssertNear(gun.transform.position, line.GetPosition(0));
        AssertNear(new Vector3(0, 0.2f, 4.5f), line.GetPosition(1));
        Assert.True(line.enabled && light.enabled);
        // Line and light are expected off again 0.3 s after the shot.
        Run(0.3f);
        Assert.False(line.enabled || light.enabled);

        // 99 damage takes the last 99 health, so the brute dies, shows the lose screen and hides
        // the controls.
        rifle.damagePerShot = 99;
        rifle.Shoot();
        Assert.True(anim.GetBool("Death") && player.youLose.activeSelf);
        Assert.False(player.Controls.activeSelf);

        // With the brute at z 15, beyond range, the line ends at the muzzle plus range along z,
        // (0, 0.2, 10), and health stays at 0.
        brute.transform.position = new Vector3(0, 0, 15);
        rifle.Shoot();
        Assert.Equal(0, player.currentHealth);
        AssertNear(new Vector3(0, 0.2f, 10), line.GetPosition(1));

        // Entering a state is expected to copy the behaviour's states value into the PlayerScript
        // found through the animator.
        new HulkBehaviourScript { states = HulkAnimationStates.Death }.OnStateEnter(anim, default, 0);
        Assert.Equal(HulkAnimationStates.Death, player.currentState);
    }
}
