/*
 * Tests for the menu, loading, store-prompt, audio, wheel-demo, post-effect material and credit
 * scripts. Each test builds objects with Make or Hidden, moves time forward with Time.RunFrame or
 * Run, then checks active flags, bar fills, scene names, opened URLs, played clips and log lines.
 * Several of these values are shared statics that outlive a test, such as admob_mannager.Instance,
 * PlayerPrefs, Application.openedURLs and Debug.logs. So checks read the newest entry or compare
 * against a counter taken just before the action.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Menus and loading, store prompts, audio, the wheel demo, post FX materials and the credit.
public class MenuTests : SceneTest
{
    [Fact]
    public void LevelSelectionOpensSavedLevelsAndKeepsTheRestLocked()
    {
        // Each row holds three objects named with the suffixes 1 to 3, so index 0 is the first
        // level and index 1 the second.
        GameObject[] Row(string name) => Enumerable.Range(1, 3).Select(i => Make(name + i)).ToArray();
        var panel = Make("LevelPanel");
        var menu = panel.AddComponent<LevelManager>();
        // The main panel starts hidden, so BackButton's effect on it can be seen.
        menu.mainPanel = Hidden("MainPanel");
        menu.loading = Make("Loading");
        menu.level = Row("Level");
        menu.lockImg = Row("Lock");
        menu.replaceImage = Row("Selected");
        menu.levelCountImage = Row("Count");
        // Next starts hidden with a disabled Button, so the checks after the first frame show the
        // manager turned both on.
        menu._next = Hidden("Next");
        var next = menu._next.AddComponent<Button>();
        next.interactable = false;
        // The ad counter is shared across tests, so it is only compared as a difference from a
        // count read just before NextButton.
        var ads = admob_mannager.Instance;
        // Time is frozen here so the check after one frame shows the level menu set timeScale back
        // to 1.
        Time.timeScale = 0;
        Time.RunFrame(0.1f);

        Assert.Equal(1, Time.timeScale);
        Assert.False(menu.lockImg[0].activeSelf || menu.loading.activeSelf);
        // After one frame the first level has no lock and is marked as selected and counted, while
        // the second level shows its lock.
        Assert.True(menu.lockImg[1].activeSelf && menu.replaceImage[0].activeSelf && menu.levelCountImage[0].activeSelf);
        Assert.True(menu._next.activeSelf && next.interactable);

        // The argument is a level number, not an index: level 2 lights levelCountImage[1] and
        // clears index 0's markers. Because the second level is locked, Next becomes
        // non-interactable.
        menu.OnClickLevel(2);
        Assert.True(menu.levelCountImage[1].activeSelf);
        Assert.False(menu.levelCountImage[0].activeSelf || menu.replaceImage[0].activeSelf || next.interactable);

        int interstitials = ads.interstitialsAsked;
        menu.NextButton();
        Assert.True(menu.loading.activeSelf);
        Assert.Equal(interstitials + 1, ads.interstitialsAsked);
        menu.BackButton();
        Assert.True(menu.mainPanel.activeSelf);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void LoadingFillsItsBarAndLetsTheSceneInAtSixTenths()
    {
        // Starting in Level_selection makes the scene-name check show exactly when Loading
        // switches scenes.
        SceneManager.LoadScene("Level_selection");
        // With an empty level name the loader does nothing: its bar stays at 0 even after two
        // seconds.
        PlayerPrefs.SetString("leveltoloadz", "");
        var idleBar = Make("IdleBar").AddComponent<Image>();
        Make("IdleLoading").AddComponent<Loading>().bar = idleBar;
        Run(2);
        Assert.Equal(0, idleBar.fillAmount);

        PlayerPrefs.SetString("leveltoloadz", "Level2");
        var bar = Make("Bar").AddComponent<Image>();
        Make("Loading").AddComponent<Loading>().bar = bar;
        int interstitials = admob_mannager.Instance.interstitialsAsked;
        // The first frame asks for one interstitial and puts the bar at 0.1.
        Time.RunFrame(0.1f);
        Assert.Equal(interstitials + 1, admob_mannager.Instance.interstitialsAsked);
        Assert.Equal(0.1f, bar.fillAmount, 3);
        // The bar reaches 0.5 after four more seconds and 0.6 one second later, so it grows by a
        // tenth per second. The scene changes only when it reaches 0.6.
        Run(4);
        Assert.Equal(0.5f, bar.fillAmount, 3);
        Assert.Equal("Level_selection", SceneManager.GetActiveScene().name);
        Run(1);
        Assert.Equal(0.6f, bar.fillAmount, 3);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        // At that rate six more seconds would give 1.2, so the expected 1 shows the fill stops at
        // full.
        Run(6);
        Assert.Equal(1, bar.fillAmount, 3);

        // The splash loads Level1 after between 3.9 and 4.1 seconds.
        Make("Splash").AddComponent<LoadingLevel>();
        Run(3.9f);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RateUsPromptIsShownUntilRatedOrRefused()
    {
        var sounds = MakeAudio();
        Make("Preferences").AddComponent<UserPreferences>();
        Assert.Equal("https://store.example/developer/sample-studio", UserPreferences.rateUsLink);
        Assert.Equal("https://store.example/developer/sample-studio", UserPreferences.moreAppsLink);
        // One frame runs the new prompt's start logic, which decides whether the prompt stays
        // visible.
        RateUsScript Prompt()
        {
            var prompt = Make("RateUs").AddComponent<RateUsScript>();
            Time.RunFrame(0.1f);
            return prompt;
        }

        var later = Prompt();
        Assert.True(later.gameObject.activeSelf);
        later.Later();
        Assert.False(later.gameObject.activeSelf);
        var never = Prompt();
        Assert.True(never.gameObject.activeSelf);
        never.Never();
        Assert.False(never.gameObject.activeSelf);
        // Later and Never each hide the prompt and play one button click, which gives two clicks
        // in total.
        Assert.Equal(2, Played(sounds, "ButtonClick"));

        // After Never, a new prompt hides itself as soon as it starts.
        Assert.False(Prompt().gameObject.activeSelf);

        // Setting the stored answer back to "no" lets Rate be tested. Rate opens rateUsLink, hides
        // the prompt and stores "yes".
        PlayerPrefs.SetString("RateUs", "no");
        var rate = Prompt();
        rate.Rate();
        Assert.False(rate.gameObject.activeSelf);
        Assert.Equal(UserPreferences.rateUsLink, Application.openedURLs[^1]);
        Assert.Equal("yes", PlayerPrefs.GetString("RateUs"));
    }

    [Fact]
    public void PromotionsOpenTheirStorePagesAndMoveOn()
    {
        var splash = Make("Splash").AddComponent<SplashScrip>();
        splash.OpenLink();
        Assert.EndsWith("splashgame", Application.openedURLs[^1]);
        // The splash stays up for between 0.1 and 0.3 seconds after OpenLink.
        Run(0.1f);
        Assert.True(splash.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(splash.gameObject.activeSelf);

        var promo = Make("Promo").AddComponent<NewGamePromo>();
        promo.str = "https://store.example/apps/details?id=com.example.next";
        promo._OnPromo();
        Assert.Equal(promo.str, Application.openedURLs[^1]);

        var promotion = Make("Promotion").AddComponent<PromotionGameNew>();
        // The promotion is run from Level1 so its delayed move to Level_selection can be seen. It
        // happens between 0.4 and 0.6 seconds after PlayNow, while Later moves at once.
        SceneManager.LoadScene("Level1");
        promotion.PlayNow();
        Assert.EndsWith("promogame", Application.openedURLs[^1]);
        Run(0.4f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("Level_selection", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("Level1");
        promotion.Later();
        Assert.Equal("Level_selection", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AudioHelpersPlayTheirClipsAndSkipWhatIsMissing()
    {
        var source = MakeAudio();
        var audio = source.GetComponent<AudioManager>();
        // A second manager with only a click clip and no AudioSource. Its buttonSound adds nothing
        // to the list checked below.
        var silent = Make("SilentAudio").AddComponent<AudioManager>();
        silent.ButtonClick = audio.ButtonClick;
        Time.RunFrame(0.1f);
        // MakeAudio already ran audio's Start, so a second manager starting later does not take
        // over _Instance.
        Assert.Same(audio, AudioManager._Instance);

        audio.buttonSound();
        audio.buttonSound1();
        audio.levelFailSound();
        audio.levelCompleteSound();
        audio.txtWriteeSound();
        audio.EnemyDeath();
        audio.OnPlayerPunchSound();
        audio.OnEnemyPunchSound();
        audio.OnShootingSound();
        // OnHuntingFishSound plays whatever clip it is given, which is why textSound appears twice
        // in the list.
        audio.OnHuntingFishSound(audio.textSound);
        // A null click clip and a null fish clip are skipped without playing anything or throwing.
        audio.ButtonClick = null;
        audio.buttonSound();
        audio.OnHuntingFishSound(null);
        silent.buttonSound();
        // MakeAudio names each clip after its field, so this list is the order of the helper calls
        // above.
        Assert.Equal(new[] { "ButtonClick", "ButtonClick1", "LevelFialSound", "LevelCompleteSound", "textSound", "enemyDiedSound", "playerPunch", "enemyPunch", "Shoot", "textSound" },
            source.playedClips.Select(c => c.name));

        var music = Make("Music").AddComponent<AudioSource>();
        // Only the music object is checked: stopBgMusic hides it and PlayBgMusic shows it again.
        audio.adSource = new[] { source, music };
        audio.stopBgMusic();
        Assert.False(music.gameObject.activeSelf);
        audio.PlayBgMusic();
        Assert.True(music.gameObject.activeSelf);
    }

    [Fact]
    public void WheelSpinsWithTheArrowKeysAndBlursItsMaterial()
    {
        var controller = Make("Wheel").AddComponent<ExampleWheelController>();
        controller.acceleration = 50;
        controller.motionVectorRenderer = Make("Blur").AddComponent<Renderer>();
        var body = controller.GetComponent<Rigidbody>();
        float Motion() => controller.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount"));

        Input.SetKey(KeyCode.UpArrow, true);
        // Each 0.1 s frame with an arrow key held changes the x angular velocity by 1, with Up
        // making it more negative.
        Time.RunFrame(0.1f);
        Assert.Equal(-1, body.angularVelocity.x, 3);
        Assert.Equal(0.01f, Motion(), 4);
        // 110 more frames would reach -111, so the expected -100 shows a speed limit.
        // _MotionAmount reads 0.01 at speed 1 and 0.25 at speed 100.
        Run(11);
        Assert.Equal(-100, body.angularVelocity.x, 3);
        Assert.Equal(0.25f, Motion(), 4);
        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        Time.RunFrame(0.1f);
        Input.SetKey(KeyCode.DownArrow, false);
        // One frame of Down moves the speed back by 1, from -100 to -99.
        Assert.Equal(-99, body.angularVelocity.x, 3);
    }

    [Fact]
    public void MaterialFactoryKeepsOneMaterialPerShaderUntilDisposed()
    {
        // Creating the shaders makes them findable by name. The "Missing" name is never created,
        // so Get throws ArgumentException.
        new Shader("Hidden/Post FX/Bloom");
        new Shader("Uber");
        var factory = new MaterialFactory();

        var bloom = factory.Get("Hidden/Post FX/Bloom");
        // A material's name is "PostFX - " plus the last segment of the shader path: "Bloom" for
        // the bloom shader and "Uber" for "Uber".
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Uber", factory.Get("Uber").name);
        Assert.Throws<System.ArgumentException>(() => factory.Get("Hidden/Post FX/Missing"));

        // Dispose destroys the cached materials, so the old one compares false as a destroyed
        // Unity object and the next Get builds a new one.
        factory.Dispose();
        Assert.False(bloom);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }

    [Fact]
    public void LicenseLogsTheCredit()
    {
        // Adding the component is enough for the credit to become the newest log line.
        Make("Credits").AddComponent<License>();
        Assert.StartsWith("Sam Author - http://blog.sample.example", Debug.logs[^1]);
    }
}
