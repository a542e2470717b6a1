/*
 * Tests drive the example's scenes frame by frame with Engine.Step and Engine.Run and check,
 * through asserts, the title's fade and emission pulse, the menu and stage-select buttons, and how
 * Stet carries HP, score, weapon and stage through scene loads. Each test begins with Boot or
 * PlainScenes, both of which call Engine.Reset before loading a scene. Timings assume a two-second
 * fade on both sides of a load. A pushed button's scene change is checked between 1.9 and 2.1 s.
 * Run(2f) waits out the next scene's fade in before anything is pushed there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 1-3 and 5: the title, its menu, the stage select and the run state (Stet) across scenes.
public class TitleAndStateTests
{
    // the example's scenes, starting in the given one (built at the end of the frame)
    static void Boot(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // The load is only built at the end of a frame, so without this Step the callers'
        // FindObjectOfType and GameObject.Find would see none of the scene's objects.
        Engine.Step();
    }

    static string Active()
    {
        return SceneManager.GetActiveScene().name;
    }

    static T Get<T>(string name)
    {
        // GameObject.Find gives null when no active object has that name, so a wrong name fails
        // here with a NullReferenceException rather than an assert message.
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void TitleFadesInAfterASecondThenPulsesTheEmission()
    {
        Boot("start");
        styrt s = Object.FindObjectOfType<styrt>();
        Image[] images = { s.FadeImageOne, s.FadeImageTwo, s.FadeImageThree, s.FadeImageFour, s.FadeImageFive, s.FadeImageSix, s.FadeImageSeven };
        Material[] stealth = { s.StealthMaterialOne, s.StealthMaterialTwo, s.StealthMaterialThree };
        // The fade begins after one second. At 0.9 s it has not started and _Stealth is still 0.
        // At 0.9 + 0.6 = 1.5 s it is under way, with every alpha and _Stealth strictly between
        // 0.05 and 0.95.
        Engine.Run(0.9f);
        Assert.False(s.FadeInActive);
        Assert.Equal(0f, stealth[0].GetFloat("_Stealth"));
        Engine.Run(0.6f);
        Assert.True(s.FadeInActive);
        foreach (Image i in images)
            Assert.InRange(i.color.a, 0.05f, 0.95f);
        foreach (Material m in stealth)
            Assert.InRange(m.GetFloat("_Stealth"), 0.05f, 0.95f);
        Assert.False(s.EmissionMaterial.IsKeywordEnabled("_EMISSION"));
        // By 6.5 s the fade is over: alphas rise to exactly 1 while _Stealth falls to near 0, so
        // the two run in opposite directions.
        Engine.Run(5f);
        Assert.False(s.FadeInActive);
        foreach (Image i in images)
            Assert.Equal(1f, i.color.a);
        foreach (Material m in stealth)
            Assert.InRange(m.GetFloat("_Stealth"), 0f, 0.02f);
        Assert.False(s.EmissionMaterial.IsKeywordEnabled("_EMISSION")); // the pulse waits 3 s from the fade's end
        // The fade ends no later than 6.5 s and the pulse starts 3 s after that, so 10 s in total
        // is past its start. Red 0 with equal green and blue gives a cyan emission near full.
        Engine.Run(3.5f);
        Assert.True(s.EmissionMaterial.IsKeywordEnabled("_EMISSION"));
        Color c = s.EmissionMaterial.GetColor("_EmissionColor");
        Assert.True(s.EmissionStrength > 1f); // the pulse has stopped at the top
        Assert.Equal(0f, c.r);
        Assert.InRange(c.g, 0.85f, 1f);
        Assert.Equal(c.g, c.b);
    }

    [Fact]
    public void MenuButtonsClickAndChangeSceneAfterTheFade()
    {
        Boot("start");
        Engine.Step();
        backrend quit = Get<backrend>("Quit");
        // Quit changes no scene; it only sets Engine.QuitRequested and plays the click, so a
        // second Boot is used for the other buttons.
        quit.ButtonPush();
        Assert.True(Engine.QuitRequested);
        Assert.Same(quit.ClickSound, quit.GetComponent<AudioSource>().lastPlayed);

        Boot("start");
        Engine.Step();
        // Pairs are matched by index, and each push happens in the scene the previous push loaded:
        // start → serect → start → stt. That is why Title is found on the select screen.
        string[] buttons = { "Select", "Title", "Start" };
        string[] scenes = { "serect", "start", "stt" };
        for (int k = 0; k < 3; k++)
        {
            backrend b = Get<backrend>(buttons[k]);
            b.ButtonPush();
            Assert.Same(b.ClickSound, b.GetComponent<AudioSource>().lastPlayed);
            Engine.Run(1.9f);
            Assert.NotEqual(scenes[k], Active());
            Engine.Run(0.2f);
            Assert.Equal(scenes[k], Active());
            Engine.Run(2f); // the fade back in ends
        }
    }

    [Fact]
    public void StageSelectSetsTheStageAndFreshStateThenLoadsIt()
    {
        Boot("serect");
        Stet stet = Object.FindObjectOfType<Stet>();
        // These non-default values show that the select screen's first frame overwrites them: HP
        // 100, Score 0, weapon HUTU.
        stet.HP = 3;
        stet.Score = 99;
        stet.Multiplier = 1;
        stet.buki = Stet.WeaponType.Plasma;
        Engine.Step();
        Assert.Equal(100, stet.HP); // the select screen resets the run
        Assert.Equal(0, stet.Score);
        Assert.Equal(Stet.WeaponType.HUTU, stet.buki);

        // The push sets stge2 and hpoff at once, before the two-second fade that leads to unreal3.
        Get<serectseen>("Boss3").ButtonPush();
        Assert.Equal(Stet.StageId.Boss3, stet.stge2);
        Assert.True(stet.hpoff);
        Engine.Run(1.9f);
        Assert.Equal("serect", Active());
        Engine.Run(0.2f);
        Assert.Equal("unreal3", Active());
        Engine.Step();
        Assert.Equal(Stet.StageId.Boss3, stet.stge2);
        Assert.False(stet.hpoff); // fresh HP and lives taken
        Assert.Equal(5, Get<Hero>("hero").Lives);

        Engine.Run(2f);
        SceneManager.LoadScene("serect");
        // This gives the reloaded select screen a frame to build and run before Stage4 is looked
        // up.
        Engine.Run(0.1f);
        Get<serectseen>("Stage4").ButtonPush();
        Assert.Equal(Stet.StageId.Stage4, stet.stge2);
        Engine.Run(2.1f);
        // Stage4 loads stt, the same scene as stage 1, and stge2 stays Stage4 across the load.
        Assert.Equal("stt", Active());
        Assert.Equal(Stet.StageId.Stage4, stet.stge2);
    }

    [Fact]
    public void RunStateCarriesThroughStageBossAndTitle()
    {
        Boot("start");
        Engine.Step();
        Stet stet = Object.FindObjectOfType<Stet>();
        Assert.Equal(100, stet.HP);
        stet.TAMA = 12;
        stet.Multiplier = 4;
        Get<backrend>("Start").ButtonPush();
        Engine.Run(2.1f);
        Assert.Equal("stt", Active());
        Engine.Step();
        Assert.Same(stet, Get<Stet>("stet")); // the stage's own stet gave way
        Hero hero = Get<Hero>("hero");
        Assert.Equal(100, hero.HP); // stage 1 starts fresh
        Assert.Equal(5, hero.Lives);
        Assert.Equal(12, hero.bukitama);
        Assert.Equal(new Vector3(-10f, 1.5f, 0f), hero.vect);

        // the goal: the hero's state goes back to Stet with the bonus
        Engine.Run(2f);
        // The score is captured here so the goal bonus can be measured: 13000 per clear, so 26000
        // after the boss below.
        int score = stet.Score;
        hero.HP = 40;
        hero.Lives = 3;
        hero.bukitama = 7;
        hero.buki = Hero.WeaponType.Lazer;
        stet.goll = true; // as StageController does once the goal opening is over
        Engine.Step();
        Assert.Equal(40, stet.HP);
        // The hero's Lives go back into Stet.Multiplier, and Hero's Lazer maps to Stet's ZapLaser.
        Assert.Equal(3, stet.Multiplier);
        Assert.Equal(7, stet.TAMA);
        Assert.Equal(Stet.WeaponType.ZapLaser, stet.buki);
        Assert.Equal(score + 13000, stet.Score);
        Engine.Run(2.1f);
        Assert.Equal("unreal", Active());
        Engine.Step();
        hero = Get<Hero>("hero");
        Assert.Equal(Stet.StageId.Boss1, stet.stge2);
        Assert.Equal(40, hero.HP);
        Assert.Equal(3, hero.Lives);
        Assert.Equal(7, hero.bukitama);
        Assert.Equal(Hero.WeaponType.Lazer, hero.buki);
        // The boss scene places the hero at a different start vector than stage 1's (-10, 1.5, 0).
        Assert.Equal(new Vector3(0f, 10f, -1.5f), hero.vect);
        Assert.True(hero.bossstOP);
        Assert.False(hero.bossclea);

        // boss 1 down and Next on its score screen: unlock stored, back to the title
        Engine.Run(2f);
        Get<BossEnemy>("boss").dead = true;
        Engine.Step();
        Assert.True(stet.scoo);
        Assert.Equal(score + 26000, stet.Score);
        // scoas stores the unlock as SavedText 1; about 2 s later the title is back, with Score,
        // HP and weapon reset.
        Object.FindObjectOfType<StageHud>().scoas();
        Engine.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("SavedText"));
        Engine.Run(2.1f);
        Assert.Equal("start", Active());
        Assert.Equal(0, stet.Score);
        Assert.Equal(100, stet.HP);
        Assert.Equal(Stet.WeaponType.HUTU, stet.buki);

        // Start again: stage 2, and the hero has the extra fire keys
        Engine.Run(2f);
        // After boss 1 is cleared, Start leads to stage 2 rather than stage 1, and the hero there
        // has bossclea set.
        Get<backrend>("Start").ButtonPush();
        Engine.Run(2.1f);
        Engine.Step();
        Assert.Equal("stt", Active());
        Assert.Equal(Stet.StageId.Stage2, stet.stge2);
        Assert.True(Get<Hero>("hero").bossclea);
        Engine.Run(2f);
        stet.goll = true;
        Engine.Run(2.1f);
        Engine.Step();
        Assert.True(Get<Hero>("hero").bossstOP); // boss 2 opens as boss 1 did
    }

    [Fact]
    public void ABossChosenAfterABoss1ClearAndTheTitleStillEndsInTheScorePanel()
    {
        // Boot goes straight into boss 1 here, without passing through stage 1.
        Boot("unreal");
        Stet stet = Object.FindObjectOfType<Stet>();
        Engine.Run(2f);
        Get<BossEnemy>("boss").dead = true;
        Engine.Step();
        Object.FindObjectOfType<StageHud>().scoas();
        Engine.Run(2.2f);
        Assert.Equal("start", Active());
        Engine.Run(2f);
        Get<backrend>("Select").ButtonPush();
        // 4.1 s covers the 2 s fade out plus the 2 s fade in, so the select screen's buttons exist
        // before the push.
        Engine.Run(4.1f);
        Get<serectseen>("Boss2").ButtonPush();
        Engine.Run(4.1f);
        Assert.Equal("unreal2", Active());
        Get<BossEnemy>("boss").dead = true;
        Engine.Step();
        Assert.True(stet.scoo);
    }

    // each scene holds just a stet and an idle hero
    static Stet PlainScenes(string first)
    {
        Engine.Reset();
        // Every scene gets its own Stet and a disabled Hero but no HUD or buttons, so only setting
        // goll moves between scenes.
        foreach (string s in new[] { "start", "stt", "unreal", "unreal2", "unreal3", "unreal4", "unreal5" })
            Engine.AddScene(s, () =>
            {
                new GameObject("stet").AddComponent<Stet>();
                new GameObject("hero").AddComponent<Hero>().enabled = false;
            });
        SceneManager.LoadScene(first);
        Engine.Step();
        return Object.FindObjectOfType<Stet>();
    }

    [Fact]
    public void EachStageGoalLeadsToItsBossAndEachBossToTheNextStage()
    {
        Stet stet = PlainScenes("stt");
        // Stage n is StageId n - 1 and boss n is n + 4. For n = 3: StageId 2 in stt, goal to
        // unreal3, StageId 7, goal back to stt.
        for (int n = 1; n <= 5; n++)
        {
            Engine.Run(2f);
            Assert.Equal("stt", Active());
            Assert.Equal((Stet.StageId)(n - 1), stet.stge2);
            stet.goll = true;
            Engine.Run(2.1f);
            Assert.Equal(n == 1 ? "unreal" : "unreal" + n, Active());
            Engine.Run(2f);
            Assert.Equal((Stet.StageId)(n + 4), stet.stge2);
            // SavedText is cleared each round so the assert reads only this boss's write. Only
            // bosses 1 and 5 set it and return to the title.
            PlayerPrefs.SetInt("SavedText", 0);
            stet.goll = true;
            Engine.Run(2.1f);
            Assert.Equal(n == 1 || n == 5 ? "start" : "stt", Active());
            Assert.Equal(n == 1 || n == 5 ? 1 : 0, PlayerPrefs.GetInt("SavedText"));
            if (n == 1)
                SceneManager.LoadScene("stt"); // the title's Start goes on with stage 2
        }
    }

    [Fact]
    public void GameOverAndReplayReloadTheSceneWithTheStateItStartedWith()
    {
        // a boss stage keeps what Stet brought in
        Boot("unreal2");
        Stet stet = Object.FindObjectOfType<Stet>();
        // The values are set after Boot's first frame. The reload below must restore them into the
        // hero rather than the stage's defaults.
        stet.HP = 60;
        stet.Multiplier = 2;
        stet.TAMA = 5;
        stet.buki = Stet.WeaponType.Fireball;
        Engine.Run(2f);
        stet.Score = 700;
        // The hero's dedon2 is what raises Stet.Gover on the next frame.
        Get<Hero>("hero").dedon2 = true;
        Engine.Step();
        Assert.True(stet.Gover);
        Object.FindObjectOfType<StageHud>().reeply();
        Engine.Step();
        // reeply's request is consumed within one frame, yet the reload still follows after the
        // fade.
        Assert.False(stet.replay);
        Engine.Run(2.1f);
        Assert.Equal("unreal2", Active());
        Hero hero = Get<Hero>("hero");
        Assert.False(stet.Gover);
        Assert.Equal(0, stet.nankaidead);
        Assert.Equal(Stet.StageId.Boss2, stet.stge2);
        Assert.Equal(60, hero.HP);
        // Lives come from Multiplier 2. nankaidead is reset to 0 while the score of 700 is kept.
        Assert.Equal(2, hero.Lives);
        Assert.Equal(5, hero.bukitama);
        Assert.Equal(Hero.WeaponType.Fireball, hero.buki);
        Assert.True(hero.bossstOP);
        Assert.Equal(700, stet.Score);

        // stage 1 starts over from scratch
        stet = PlainScenes("stt");
        Engine.Run(2f);
        stet.Score = 700;
        stet.Multiplier = 1;
        Get<Hero>("hero").dedon2 = true;
        // On stage 1, setting replay directly reloads stt with Score back to 0 and 5 lives,
        // whatever Multiplier held.
        stet.replay = true;
        Engine.Run(2.1f);
        Assert.Equal("stt", Active());
        Engine.Step();
        Assert.False(stet.Gover);
        Assert.Equal(Stet.StageId.Stage1, stet.stge2);
        Assert.Equal(0, stet.Score);
        Assert.Equal(5, Get<Hero>("hero").Lives);
    }
}
