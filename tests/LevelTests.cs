/*
 * Runs the GameManager, the fly buttons and the last-mission script against objects built in the
 * scene. Tests advance time and check which UI objects are active, time scale, audio pause, and
 * how many ads were asked of the ad manager. Ad counts are compared before and after each step
 * rather than as absolute values, because the manager is reached through a static Instance.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The level timer and its end, flight and the last mission.
public class LevelTests : SceneTest
{
    /// <summary>
    /// Both timer fields start at 125 seconds, so the label reads 2:05.
    /// </summary>
    GameManager MakeGame()
    {
        var game = Make("GameManager").AddComponent<GameManager>();
        game.timerLabel = Make("TimerLabel").AddComponent<Text>();
        game.rageSlider = Make("RageSlider").AddComponent<Slider>();
        game.youWin = Hidden("YouWin");
        game.youLose = Hidden("YouLose");
        game.Controls = Make("Controls");
        game.controls2 = Make("Controls2");
        game.WeaponChangeButton = Make("WeaponChangeButton");
        game.time = 125;
        game.time2 = 125;
        return game;
    }

    [Fact]
    public void LevelIsLostWhenTheTimerRunsOut()
    {
        // The surrender marker stays active, so no win can happen and the timer alone decides the
        // level.
        MakeAudio();
        Make("Surrender", "Surrender");
        var ads = admob_mannager.Instance;
        int banners = ads.bannersAsked, interstitials = ads.interstitialsAsked;
        var game = MakeGame();

        // The first frame asks for one banner and hides the weapon change button.
        Time.RunFrame(0.5f);
        Assert.Equal(banners + 1, ads.bannersAsked);
        Assert.False(game.WeaponChangeButton.activeSelf);
        Assert.Equal("2:05", game.timerLabel.text);

        // After 125 s the level is not yet lost. Within 2 more seconds the lose screen shows,
        // audio pauses, both control sets hide and time stops.
        Run(125, 1);
        Assert.False(game.youLose.activeSelf);
        Run(2, 1);
        Assert.True(game.youLose.activeSelf);
        Assert.True(AudioListener.pause);
        Assert.False(game.Controls.activeSelf || game.controls2.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // An interstitial is asked only after a further 2 s.
        Run(2, 1);
        Assert.Equal(interstitials + 1, ads.interstitialsAsked);
        Assert.False(game.youWin.activeSelf);
        // Restart undoes the pause and the time stop.
        game.RestartGame();
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
    }

    [Fact]
    public void LevelIsWonTwoSecondsAfterTheLastEnemySurrenders()
    {
        var sounds = MakeAudio();
        var surrender = Make("Surrender", "Surrender");
        var game = MakeGame();
        var ads = admob_mannager.Instance;
        Time.RunFrame(0.1f);
        // Deactivating the only surrender marker starts the win delay. Nothing shows at 1.9 s; by
        // 2.2 s the level is won with time stopped, one completion sound and at least one
        // interstitial.
        surrender.SetActive(false);

        Run(1.9f);
        Assert.False(game.youWin.activeSelf);
        int interstitials = ads.interstitialsAsked;
        Run(0.3f);
        Assert.True(game.youWin.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Played(sounds, "LevelCompleteSound"));
        Assert.True(ads.interstitialsAsked > interstitials);

        // rageFull fills the slider to 100; restart loads Level1 and asks for one more
        // interstitial.
        game.rageFull();
        Assert.Equal(100, game.rageSlider.value);
        interstitials = ads.interstitialsAsked;
        game.RestartGame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(interstitials + 1, ads.interstitialsAsked);
    }

    [Fact]
    public void FlightSwapsTheFightingButtonsForTheFlyButtons()
    {
        var game = Make("GameManager").AddComponent<GameManager>();
        game.MagicDetectButton1 = Make("Magic1");
        game.MagicDetectButton2 = Make("Magic2");
        game.MagicDetectButton3 = Make("Magic3");
        game.MagicDetectButton4 = Make("Magic4");
        game.Jump = Make("Jump");
        game.Punch = Make("Punch");
        game.Kick = Make("Kick");
        game.spinnerButton = Make("Spinner");
        game.flyUp = Hidden("FlyUp");
        game.flyDown = Hidden("FlyDown");
        var brute = Make("Brute");
        game.anim = brute.AddComponent<Animator>();
        game.playerScript = brute.AddComponent<PlayerScript>();
        game.post = new PostProcessingProfile();
        var fighting = new[] { game.MagicDetectButton1, game.MagicDetectButton2, game.MagicDetectButton3, game.MagicDetectButton4, game.Jump, game.Punch, game.Kick, game.spinnerButton };

        // The first call hides all eight fighting buttons and shows fly up and down. It also turns
        // on flying, the Fly parameter and the profile's vignette.
        game.gameObject.SendMessage("flyFunction");
        Assert.All(fighting, button => Assert.False(button.activeSelf));
        Assert.True(game.flyUp.activeSelf && game.flyDown.activeSelf);
        Assert.True(game.playerScript.flying && game.anim.GetBool("Fly") && game.post.vignette.enabled);

        // Landing brings back six of the eight, while Magic1 and Magic3 stay hidden; a third call
        // flies again, so the function toggles.
        game.gameObject.SendMessage("flyFunction");
        Assert.Equal(new[] { false, true, false, true, true, true, true, true }, System.Array.ConvertAll(fighting, b => b.activeSelf));
        Assert.False(game.flyUp.activeSelf || game.flyDown.activeSelf);
        Assert.False(game.playerScript.flying || game.anim.GetBool("Fly") || game.post.vignette.enabled);
        game.gameObject.SendMessage("flyFunction");
        Assert.True(game.playerScript.flying);
    }

    [Fact]
    public void FlyButtonsMoveTronWhileHeldWithinTheirLimits()
    {
        // Both buttons move the same transform at 10 units a second while held.
        var tron = Make("Tron").transform;
        var up = Make("FlyUp").AddComponent<FlyUpScript>();
        up.tron = tron;
        up.upSpeed = 10;
        var down = Make("FlyDown").AddComponent<FlyDown>();
        down.tron = tron;
        down.downSpeed = 10;
        var floor = Make("Floor", "Floor");
        floor.transform.position = new Vector3(0, -5, 0);
        floor.AddComponent<Collider>();

        // Held for 0.5 s, the up button raises tron from 0 to 5 and stops on release. Held from
        // 40, it stays at 40, its upper limit.
        up.gameObject.SendMessage("buttonpress", null);
        Run(0.5f);
        up.gameObject.SendMessage("buttonpressN", null);
        Run(0.5f);
        Assert.Equal(5, tron.localPosition.y, 3);
        tron.localPosition = new Vector3(0, 40, 0);
        up.gameObject.SendMessage("buttonpress", null);
        Run(0.5f);
        up.gameObject.SendMessage("buttonpressN", null);
        Assert.Equal(40, tron.localPosition.y, 3);

        // Going down from 0, tron stops at -3 and reports grounded above the floor tagged Floor at
        // -5. Once untagged, the floor no longer stops it, so one more second gives -3 - 10 = -13.
        // From -40 it stays put, its lower limit.
        tron.localPosition = default;
        down.gameObject.SendMessage("buttonpress", null);
        Run(1);
        Assert.Equal(-3, tron.localPosition.y, 3);
        Assert.True(down.grounded);
        floor.tag = "Untagged";
        Run(1);
        Assert.Equal(-13, tron.localPosition.y, 3);
        tron.localPosition = new Vector3(0, -40, 0);
        Run(1);
        down.gameObject.SendMessage("buttonpressN", null);
        Assert.Equal(-40, tron.localPosition.y, 3);
    }

    [Fact]
    public void LastMissionShowsItsCutsceneThenIsWonWhenTheEnemiesSurrender()
    {
        var mission = Make("LastMission").AddComponent<LastMissionScript>();
        mission.mainCam = Make("MainCamera");
        mission.npcCam = Hidden("NpcCamera");
        mission.Image = Hidden("Image");
        mission.youWin = Hidden("YouWin");
        mission.Civi = Make("Civi");
        var civilianIcon = mission.Civi.AddComponent<bl_MiniMapItem>();
        // The enemy starts hidden and carries its surrender marker as a child.
        var enemy = Hidden("Enemy");
        var surrender = Make("Surrender", "Surrender", enemy);
        mission.enemies = new[] { enemy };
        Time.RunFrame(0.1f);

        // Only a collider tagged Player starts the cutscene, swapping the main camera for the NPC
        // camera and image.
        mission.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Civilian", "Passenger"));
        Assert.True(mission.mainCam.activeSelf);
        mission.gameObject.SendMessage("OnTriggerEnter", MakeCollider("Hero", "Player"));
        Assert.False(mission.mainCam.activeSelf);
        Assert.True(mission.npcCam.activeSelf && mission.Image.activeSelf);
        // The cutscene ends between 3.9 and 4.1 s, bringing back the main camera and the enemies.
        Run(3.9f);
        Assert.False(enemy.activeSelf);
        Run(0.2f);
        Assert.True(mission.mainCam.activeSelf && enemy.activeSelf);
        Assert.False(mission.npcCam.activeSelf || mission.Image.activeSelf);

        // With one enemy counted, deactivating its surrender marker removes the civilian's minimap
        // icon on the next frame. The win screen shows between 2.0 and 2.2 s later; 2 s after that
        // it is hidden and the mission component is gone.
        Run(3);
        Assert.Equal(1, mission.enemyCount);
        Assert.False(mission.youWin.activeSelf);
        surrender.SetActive(false);
        Time.RunFrame(0.1f);
        Assert.False(civilianIcon.hasIcon);
        Run(1.9f);
        Assert.False(mission.youWin.activeSelf);
        Run(0.2f);
        Assert.True(mission.youWin.activeSelf);
        Run(2);
        Assert.False(mission.youWin.activeSelf);
        Assert.False(mission);
    }
}
