/*
 * Runs the player's scripts through PlayerLoop frame by frame and checks what they leave in
 * PlayerLoop.log, in the last frame's GUI.drawn, in the guns' active flags, in PlayerPrefs and in
 * AdsManager's counters. xUnit makes a new instance for each test, so the constructor resets the
 * shared statics a test may change and runs one frame, which calls every Start first. Touch and
 * Click each feed one frame's input and run that frame, because RunFrame clears input at its end;
 * at 0.05 s a frame, 20 frames are 1 second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the example's scene on a 1280x720 screen and drives it through the player
/// loop with a frame's touches, clicks, keys and time, as the engine would.
/// </summary>
public class JobTests
{
    PlayerRotation player;

    public JobTests()
    {
        // Clear leaves Time.time alone, so the clock is reset on its own line.
        PlayerLoop.Clear();
        Time.time = 0;
        PlayerRotation.isPause = false;
        PlayerRotation.isSnipper = false;
        CharacterEnemyAI.isCheckPointsClear = false;
        // PlayerPrefs values are static and live on across tests, so the sound setting is put back
        // here; SelectedGun is not.
        PlayerPrefs.SetString("SoundOn", "True");
        Screen.width = 1280;
        Screen.height = 720;
        player = Scene.Build();
        PlayerLoop.RunFrame();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    static void Touch(float x, float y)
    {
        Input.touches.Add(new Touch { position = new Vector2(x, y) });
        PlayerLoop.RunFrame();
    }

    static void Click(float x, float y)
    {
        GUI.click = new Vector2(x, y);
        PlayerLoop.RunFrame();
    }

    static void Fire()
    {
        // Screen pixels, y up: the lower right of the 1280x720 screen, where every test fires.
        Touch(1180, 150);
    }

    /// <summary>
    /// Drew looks only at the last frame, as RunFrame empties GUI.drawn first; Said searches the
    /// whole log since the constructor.
    /// </summary>
    static bool Drew(string what) => GUI.drawn.Any(d => d.what == what);

    static bool Said(string line) => PlayerLoop.log.Contains(line);

    [Fact]
    public void StartLoadsTheArtAndDrawsTheHud()
    {
        Assert.Equal(3000, player.SPlayerProperties.playerHealth);
        Assert.Equal(25, player.guiSkin.customStyles[0].fontSize);
        Assert.False(AdsManager.bannerShown);
        // The labels include the three ammo counts, rockets 2/10, machine gun 30/90 and pistol 8/,
        // which later tests watch fall.
        foreach (string what in new[] { "cursor", "texFire", "texSnipper", "texRL", "texSecGun", "texDifGun", "2/10", "30/90", "8/", "...", "clockFG", "clockBG", "texPause" })
        {
            Assert.True(Drew(what), what);
        }
    }

    [Fact]
    public void WeaponButtonsShowOnlyTheChosenGun()
    {
        PlayerProperties guns = player.SPlayerProperties;
        // GUI pixels, y down: at x 100, heights 130, 260 and 380 press the rocket launcher,
        // machine gun and pistol buttons.
        Click(100, 130);
        Assert.Equal((false, false, true), (guns.GunTT.activeSelf, guns.GunMachine.activeSelf, guns.RL.activeSelf));
        Click(100, 260);
        Assert.Equal((false, true, false), (guns.GunTT.activeSelf, guns.GunMachine.activeSelf, guns.RL.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedGun"));
        Click(100, 380);
        Assert.Equal((true, false, false), (guns.GunTT.activeSelf, guns.GunMachine.activeSelf, guns.RL.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedGun"));
        player.counterRL = 0;
        Click(100, 130);
        Assert.Equal((true, false, false), (guns.GunTT.activeSelf, guns.GunMachine.activeSelf, guns.RL.activeSelf));
    }

    [Fact]
    public void PistolFiresEightThenReloads()
    {
        Fire();
        Assert.True(Said("Pistol plays TTFire") && Said("sound TTFire"));
        Assert.True(Drew("texFire1") && Drew("7/"));
        // Twenty frames, 1 s, between touches let each of the eight shots fire; the eighth leads
        // to the reload and the count 8/ again.
        for (int shot = 2; shot <= 8; shot++)
        {
            Frames(20);
            Fire();
        }
        Assert.Equal(8, PlayerLoop.log.Count(l => l == "Pistol plays TTFire"));
        Assert.True(Said("Pistol plays TTReload") && Drew("8/"));
    }

    [Fact]
    public void MachineGunFiresOncePerAnimationAndReloads()
    {
        Click(100, 260);
        float startHeight = player.transform.position.y;
        Fire();
        Assert.True(Said("created FireFlame(Clone)") && Said("MachineGun plays Fire") && Said("sound Fire"));
        Assert.True(Drew("29/90"));
        Assert.True(player.transform.position.y > startHeight);
        // A touch one frame later, within the 0.15 s Fire animation, fires nothing, so the count
        // stays 29/90.
        Fire();
        Assert.True(Drew("29/90"));
        Frames(5);
        Assert.Equal(startHeight, player.transform.position.y);
        // With playerGunBurst at 1 the next touch reloads instead, showing 30/60.
        player.playerGunBurst = 1;
        Fire();
        Assert.True(Said("MachineGun plays Reload") && Said("sound Reload") && Drew("30/60"));
        // Fifty frames, 2.5 s, are too soon to fire again after the reload; forty more, 4.5 s in
        // all, are enough.
        Frames(50);
        Fire();
        Assert.True(Drew("30/60"));
        Frames(40);
        Fire();
        Assert.True(Drew("29/60"));
        // With playerGunBurst and countReload both 0, two touches in a row make the EmptyBurst
        // sound only once.
        player.playerGunBurst = 0;
        player.countReload = 0;
        Frames(20);
        Fire();
        Fire();
        Assert.Equal(1, PlayerLoop.log.Count(l => l == "sound EmptyBurst"));
    }

    [Fact]
    public void RocketLauncherFiresItsTwoRockets()
    {
        Click(100, 130);
        Fire();
        // The camera is unrotated, so the whole 5000 push is along z.
        Assert.True(Said("RocketParticle shown") && Said("Rocket(Clone) pushed (0, 0, 5000)") && Said("sound RLFire"));
        Assert.Equal(5000, GameObject.Find("Rocket(Clone)").GetComponent<Rigidbody>().force.z);
        Assert.True(Drew("1/10"));
        Assert.False(player.rlRocket.activeSelf);
        // The launcher's rocket is hidden after a shot and back within 20 frames; after the second
        // shot it stays hidden.
        Frames(20);
        Assert.True(player.rlRocket.activeSelf);
        Fire();
        Assert.True(Drew("0/10"));
        Frames(30);
        Assert.False(player.rlRocket.activeSelf);
        Assert.False(Said("sound EmptyBurst"));
        Fire();
        Assert.True(Said("sound EmptyBurst"));
    }

    [Fact]
    public void BulletHitsActByTheTagInTheCrosshair()
    {
        // With nothing aimed at, the ray meets no collider and no effect is created.
        Fire();
        Assert.DoesNotContain(PlayerLoop.log, l => l.StartsWith("created"));
        GameObject enemy = Scene.Aim("Enemy1");
        Frames(20);
        Fire();
        Assert.Equal(1, enemy.GetComponent<EnemyBulletRotate>().health);
        Assert.True(Said("Enemy1 plays StandingGetHit"));
        Frames(20);
        Fire();
        Assert.Contains(PlayerLoop.log, l => l.StartsWith("Enemy1 plays Dayingonb"));
        Frames(40);
        // !enemy uses Object's bool conversion, which turns false once the destroy has run.
        Assert.True(Said("destroyed Enemy1") && !enemy);
        Scene.Aim("Container");
        Fire();
        Assert.True(Said("created Metal(Clone)") && Said("sound Metal"));
        GameObject pickup = Scene.Aim("Health");
        player.SPlayerProperties.playerHealth = 100;
        Frames(20);
        Fire();
        Assert.False(pickup.activeSelf);
        Assert.Equal(3000, player.SPlayerProperties.playerHealth);
        foreach ((string tag, string effect) in new[] { ("Tower", "Wood"), ("HouseObject", "Wood"), ("Terrain", "TerrainDust"), ("Untagged", "TerrainDust") })
        {
            Scene.Aim(tag);
            Frames(30);
            // Clearing the log first keeps an earlier shot's effect from passing the check.
            PlayerLoop.log.Clear();
            Fire();
            Assert.True(Said("created " + effect + "(Clone)"), tag);
        }
    }

    [Fact]
    public void RocketsDestroyOrExplodeWhatTheyHit()
    {
        Click(100, 130);
        player.counterRL = 10;
        foreach (string tag in new[] { "Enemy1", "MiniTank", "Heli" })
        {
            GameObject target = Scene.Aim(tag);
            Frames(25);
            Fire();
            // Five frames after the shot the target still exists; ten more destroy it and leave an
            // explosion.
            Frames(5);
            Assert.True(target);
            Frames(10);
            Assert.False(target, tag);
            Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        }
        GameObject container = Scene.Aim("Container");
        Frames(45);
        Fire();
        Frames(15);
        // Against a container the explosion appears between 15 and 25 frames after the shot.
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Frames(10);
        // The ray meets the radius-1 collider one unit before its centre and the explosion sits 10
        // beyond that point: a container at z 10 gives 19.
        Assert.Equal(container.transform.position.z - 1 + 10, GameObject.Find("Explosion(Clone)").transform.position.z);
        foreach (string tag in new[] { "Tower", "Untagged", "Terrain" })
        {
            Scene.Aim(tag);
            Frames(45);
            PlayerLoop.log.Clear();
            Fire();
            Frames(15);
            Assert.True(Said("created Explosion(Clone)"), tag);
        }
        // Starting 0.7 s past a whole second puts the second shot, six frames or 0.3 s later, at
        // the next whole second. The enemy, taken out of the scene by the following Aim, still
        // ends destroyed, while the container survives.
        Time.time = (int)Time.time + 1.7f;
        GameObject enemy = Scene.Aim("Enemy1");
        Fire();
        GameObject rocket = PlayerLoop.scene.Last(o => o.name == "Rocket(Clone)");
        GameObject other = Scene.Aim("Container");
        Frames(6);
        Fire();
        Frames(25);
        Assert.True(!enemy && other && !rocket);
    }

    [Fact]
    public void SniperScopeZoomsAndTakesTheMachineGun()
    {
        Camera camera = player.GetComponent<Camera>();
        // (1220, 330) is the scope button; one more frame later the view is 10, and the second
        // press makes it 40.
        Click(1220, 330);
        PlayerLoop.RunFrame();
        Assert.Equal(10, camera.fieldOfView);
        Assert.True(Drew("snipper") && !Drew("cursor"));
        Assert.Equal(player.WEAPON_GUN, player.SelWeapon);
        Assert.True(player.SPlayerProperties.GunMachine.activeSelf);
        Click(1220, 330);
        PlayerLoop.RunFrame();
        Assert.Equal(40, camera.fieldOfView);
        // With a reload running until 4 s ahead, the scope button leaves the scope off.
        player.timeReload = (int)Time.time + 4;
        Click(1220, 330);
        Assert.False(PlayerRotation.isSnipper);
    }

    [Fact]
    public void PauseMenuResumesRestartsAndGoesToTheMenu()
    {
        int ads = AdsManager.adsShown;
        // Escape pauses and shows the banner; the second Escape counts one ad.
        Input.keysDown.Add(KeyCode.Escape);
        PlayerLoop.RunFrame();
        Assert.True(PlayerRotation.isPause && AdsManager.bannerShown);
        Assert.True(Drew("game-paused-bg") && Drew("texResume") && Drew("texRestart") && Drew("texMenu"));
        Assert.False(Drew("texFire") || Drew("texPause"));
        Input.keysDown.Add(KeyCode.Escape);
        PlayerLoop.RunFrame();
        Assert.Equal(ads + 1, AdsManager.adsShown);
        // Health 0 for one frame puts the selected weapon back to the pistol.
        player.SPlayerProperties.playerHealth = 0;
        PlayerLoop.RunFrame();
        Assert.Equal(player.WEAPON_TT, player.SelWeapon);
        player.SPlayerProperties.playerHealth = 3000;
        // GUI clicks: (630, 350) resumes, (1230, 50) pauses and shows an ad, (430, 480) restarts
        // level 1 with the spinner and (850, 480) loads level 0.
        Click(630, 350);
        Assert.False(PlayerRotation.isPause || AdsManager.bannerShown);
        Click(1230, 50);
        Assert.True(PlayerRotation.isPause);
        Assert.Equal(ads + 2, AdsManager.adsShown);
        Click(430, 480);
        Assert.True(Said("spinner started (Large)"));
        Assert.Equal(1, Application.levelToLoad);
        Click(1230, 50);
        Click(850, 480);
        Assert.Equal(0, Application.levelToLoad);
        CharacterEnemyAI.isCheckPointsClear = true;
        Click(1230, 50);
        PlayerLoop.RunFrame();
        Assert.False(Drew("game-paused-bg"));
    }

    [Fact]
    public void GameOverHidesTheGunsAndOffersRestartAndMenu()
    {
        int ads = AdsManager.adsShown;
        player.SPlayerProperties.playerHealth = 0;
        // Three frames with health 0 hide all three guns, pause, and show the game-over screen.
        Frames(3);
        PlayerProperties guns = player.SPlayerProperties;
        Assert.False(guns.GunTT.activeSelf || guns.GunMachine.activeSelf || guns.RL.activeSelf);
        Assert.True(PlayerRotation.isPause && AdsManager.bannerShown);
        Assert.Equal(ads + 1, AdsManager.adsShown);
        Assert.True(Drew("game-over-bg"));
        Assert.False(Drew("cursor") || Drew("texPause") || Drew("game-paused-bg"));
        // The game-over restart and menu buttons are at y 400, 80 pixels above those of the pause
        // menu.
        Click(430, 400);
        Assert.Equal(1, Application.levelToLoad);
        Click(850, 400);
        Assert.Equal(0, Application.levelToLoad);
    }

    [Fact]
    public void HelicopterSoundFollowsTheSettingAndThePause()
    {
        AudioSource sound = Scene.Aim("Heli").GetComponent<AudioSource>();
        // Each frame turns the helicopter sound on while SoundOn is True and off while it is
        // False; pausing turns it off too.
        sound.enabled = false;
        PlayerLoop.RunFrame();
        Assert.True(sound.enabled);
        PlayerPrefs.SetString("SoundOn", "False");
        PlayerLoop.RunFrame();
        Assert.False(sound.enabled);
        PlayerPrefs.SetString("SoundOn", "True");
        PlayerLoop.RunFrame();
        Assert.True(sound.enabled);
        Click(1230, 50);
        Assert.False(sound.enabled);
    }

    [Fact]
    public void CooldownsAreCutToWholeSeconds()
    {
        void FireAt(float time, string label)
        {
            Time.time = time;
            Fire();
            Assert.True(Drew(label), label);
        }
        // The pistol fires at 12.7, not at 12.95 though its 0.2 s animation is over, and again at
        // 13.05: the wait ends at the whole second 13.
        FireAt(12.7f, "7/");
        FireAt(12.95f, "7/");
        FireAt(13.05f, "6/");
        Click(100, 260);
        player.playerGunBurst = 1;
        // The reload begun at 12.7 ends at 16, the whole second 12 plus 4: 15.95 still shows 30/60
        // and 16.05 fires to 29/60.
        FireAt(12.7f, "30/60");
        FireAt(15.95f, "30/60");
        FireAt(16.05f, "29/60");
    }

    [Fact]
    public void SwitchingDuringAMachineGunReloadShowsTheChosenGun()
    {
        // A reload set to end 4 s ahead must not keep the machine gun shown over the pistol, nor
        // hide it when it is chosen again.
        player.timeReload = (int)Time.time + 4;
        Click(100, 380);
        PlayerProperties guns = player.SPlayerProperties;
        Assert.Equal((true, false, false), (guns.GunTT.activeSelf, guns.GunMachine.activeSelf, guns.RL.activeSelf));
        Click(100, 260);
        Assert.Equal((false, true, false), (guns.GunTT.activeSelf, guns.GunMachine.activeSelf, guns.RL.activeSelf));
    }

    [Fact]
    public void HealthBarCountsFrom3000AndKeepsTheLastFigureAt5000()
    {
        // (int)(720 × 0.332) = 239 pixels, and 239 / 1.18 gives about 202.5 for the full bar.
        float full = (int)(720 * 0.332f) / 1.18f;
        player.SPlayerProperties.playerHealth = 1500;
        PlayerLoop.RunFrame();
        Assert.Equal(full / 2, GUI.drawn.First(d => d.what == "clockFG").rect.width, 3);
        player.SPlayerProperties.playerHealth = 5000;
        PlayerLoop.RunFrame();
        // At 5000 the bar is 15 times the full width, about 3038 pixels.
        Assert.Equal(15 * full, GUI.drawn.First(d => d.what == "clockFG").rect.width, 3);
    }
}
