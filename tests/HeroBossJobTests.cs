using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 8, 9, 13, 14, 15 and 17: the hero, its hits, the goal, the boss fight, the HUD and the
// camera, then the rules they rest on: weapon ammo and fallback, boss health and speed by stage.
public class HeroBossJobTests
{
    static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    static List<GameObject> Clones(GameObject prefab) { return Game.Made.all.FindAll(g => g != null && g.name == prefab.name + "(Clone)"); }
    static string Active() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void HeroDropsWalksJumpsFiresTakesDamageDiesRespawnsAndRunsOutOfLives()
    {
        Stet stet = Game.Enter("stt");
        Hero h = Get<Hero>("hero");
        Animator anim = h.hontai.GetComponent<Animator>();
        h.guntama.AddComponent<Game.Made>();
        h.ExploadObj.AddComponent<Game.Made>();
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(1f);
        Assert.True(h.introActive); // the drop: landed, no walking yet
        Assert.Equal(-10f, h.transform.position.x, 2);
        Assert.Equal(0.5f, h.transform.position.y, 1);
        Engine.Run(2f);
        Assert.False(h.introActive);
        Assert.True(h.transform.position.x > -8f);

        Engine.SetAxis("Horizontal", -1);
        float x = h.transform.position.x;
        Engine.Run(0.5f);
        Assert.False(h.facingRight);
        Assert.True(h.transform.position.x < x - 3f);
        Engine.SetAxis("Horizontal", 0);
        Engine.PressButton("Jump");
        Engine.Run(0.3f);
        Assert.True(h.transform.position.y > 2f);
        Engine.Run(2.5f);
        Assert.Equal(0.5f, h.transform.position.y, 1);

        // the plain gun: a shot every 0.5 s while Z is held, along the facing
        Engine.SetKey(KeyCode.Z, true);
        Engine.Step();
        Assert.Single(Clones(h.guntama));
        Assert.False(Clones(h.guntama)[0].GetComponent<EnemyBullet>().heroR);
        Engine.Run(0.6f);
        Engine.SetKey(KeyCode.Z, false);
        Assert.Equal(2, Clones(h.guntama).Count);

        // damage (as a hit sets it): no walking and blasts for 1 s
        h.damge = true;
        Engine.SetAxis("Horizontal", 1);
        x = h.transform.position.x;
        Engine.Run(0.9f);
        Assert.Equal(x, h.transform.position.x, 2);
        Assert.NotEmpty(Clones(h.ExploadObj));
        Engine.Run(0.4f);
        Assert.False(h.damge);
        Assert.True(h.transform.position.x > x + 1f);
        Engine.SetAxis("Horizontal", 0);

        // death: blasts, the death play, the hero's death effect, then a life less at the start point
        h.Lives = 2;
        h.HP = 0;
        Engine.Run(2f);
        Assert.Equal("di", anim.currentState);
        Engine.Run(2f);
        Assert.True(h.dedcoll);
        bosoef fx = Object.FindObjectOfType<bosoef>();
        Assert.Equal(bosoef.AttackKind.Player, fx.ATAC);
        Assert.True(fx.HeadObject.activeSelf && fx.BombsObject.activeSelf);
        Engine.Run(3f);
        Assert.Equal(1, h.Lives);
        Assert.Equal(100, h.HP);
        Assert.False(h.dedcoll);
        Assert.Equal(-10f, h.transform.position.x, 2);
        Assert.False(stet.Gover);

        // the last life: game over
        h.HP = 0;
        Engine.Run(7f);
        Assert.Equal(0, h.Lives);
        Assert.Equal(0, h.HP);
        Assert.True(h.dedon2);
        Assert.True(stet.Gover);
    }

    // steps until the condition holds, at most the given seconds
    static bool Until(System.Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds / Engine.FixedStep && !done(); i++) Engine.Step();
        return done();
    }

    [Fact]
    public void BossOpensRoamsChasesFiresFleesTakesHitsAndDiesIntoTheScoreScreen()
    {
        Stet stet = Game.Enter("unreal3", Stet.StageId.Boss3);
        Hero h = Get<Hero>("hero");
        BossEnemy be = Get<BossEnemy>("boss");
        bosscl bc = Get<bosscl>("bosscl");
        NavMeshAgent agent = be.GetComponent<NavMeshAgent>();
        heroC cam = h.herocame.GetComponent<heroC>();
        h.guntama.AddComponent<Game.Made>();
        be.ExploadObj.AddComponent<Game.Made>();
        Engine.Step();

        // opening: the boss lands, the hero floats until it is over, the fight starts 4 s later
        Assert.False(be.OpeningDone);
        Assert.Equal("jumpOP", be.anim.currentState);
        Assert.True(h.bossstOP);
        Engine.Run(2.1f);
        Assert.True(be.OpeningDone);
        Assert.False(h.bossstOP);
        Assert.False(be.BOST);
        Engine.Run(4f);
        Assert.True(be.BOST);
        Assert.Equal(13f, agent.speed);

        // the hero out of sight: walks from target to target and takes the weapons lying on its way
        // (bb, sb, then lt: a strong one)
        HashSet<float> went = new HashSet<float>();
        BossEnemy.WeaponKind[] strong = { BossEnemy.WeaponKind.Fireball, BossEnemy.WeaponKind.LongLaser, BossEnemy.WeaponKind.Laser, BossEnemy.WeaponKind.SpreadShot };
        for (int i = 0; i < 300 && System.Array.IndexOf(strong, be.buki) < 0; i++)
        {
            Engine.Step();
            Assert.Contains(agent.destination, System.Array.ConvertAll(be.target, t => t.transform.position));
            went.Add(agent.destination.x);
        }
        Assert.True(went.Count >= 2);
        Assert.Equal(BossEnemy.WeaponKind.Laser, be.buki);
        Assert.Equal("WW", be.anim.currentState);
        Assert.True(be.anim.startedAt < Time.time - 0.5f); // the walk goes on, not started anew each frame

        // a strong weapon on stage 3: goes for the hero, takes ll and fb on the way, fires on sight
        Assert.True(Until(() => Vector3.Distance(agent.destination, h.transform.position) < 0.01f, 0.1f));
        Assert.True(Until(() => be.groundedH, 3f));
        Assert.True(Until(() => Clones(h.guntama).Count > 0, 1f));
        EnemyBullet shot = Clones(h.guntama)[0].GetComponent<EnemyBullet>();
        Assert.True(shot.Boss);
        Assert.Equal(EnemyBullet.BulletType.Fireball, shot.tamaS);
        Assert.Equal(5 + 10 + 10 + 5 + 10 - 1, bc.bukitama); // the five pickups' ammo, less the shot

        // the hero on a ledge above the boss, out of its sight: stuck under it for 5 s, it makes for the middle
        float bx = be.transform.position.x;
        GameObject ledge = Scenes.Floor("ledge", new Vector3(bx, 3f, 0f), new Vector2(2f, 1f));
        h.transform.position = new Vector3(bx, 4f, 0f);
        Assert.True(Until(() => agent.destination.Equals(be.mannaka.transform.position), 7f));
        Engine.Run(0.2f);
        Assert.True(be.transform.position.x > bx + 0.5f);
        Object.Destroy(ledge);

        // the hero jumps, then drops in from its respawn point: the boss chases it along its floor
        Engine.PressButton("Jump");
        for (int i = 0; i < 150; i++)
        {
            if (i == 60) h.transform.position = h.vect;
            Engine.Step();
            Assert.Equal(0f, be.transform.position.y, 1);
        }

        // low on health with no ammo left and the hero in sight on the right: runs to the far right point
        h.transform.position = new Vector3(0f, -0.5f, 0f);
        bc.HP = 20;
        bc.bukitama = 0;
        Assert.True(Until(() => Vector3.Distance(agent.destination, be.LowerRightPoint.transform.position) < 0.01f, 1f));
        float x = be.transform.position.x;
        Engine.Run(0.3f);
        Assert.True(be.transform.position.x > x + 1f);

        // the hero's shots hit, then one ends it
        h.Bster.AddComponent<Game.Made>();
        Engine.SetKey(KeyCode.Z, true);
        Assert.True(Until(() => bc.HP < 20, 3f));
        bc.HP = 1;
        Assert.True(Until(() => be.HP <= 0, 3f));
        Engine.SetKey(KeyCode.Z, false);
        Assert.True(Until(() => be.anim.currentState == "DED", 3f)); // after its blasts
        Assert.True(Clones(be.ExploadObj).Count >= 6);
        Engine.Run(2.1f);
        Assert.True(be.dedcoll);
        Assert.False(bc.skinR[0].enabled);
        bosoef fx = Object.FindObjectOfType<bosoef>();
        Assert.Equal(bosoef.AttackKind.Attack3, fx.ATAC);
        Assert.True(fx.Zone3.activeSelf && !fx.Zone1.activeSelf);

        // then the hero's exit: the camera follows the hero's double as it flies up
        Engine.Run(1f);
        Assert.True(cam.FollowSecondPlayer && cam.sabcame.enabled);
        Assert.True(h.bossST && h.heroOP);
        Assert.True(Until(() => h.bossgoll, 6f));
        Assert.True(h.bunnsin.activeSelf);
        Assert.Equal(h.Background.GetComponent<busbot>().FirstTarget.transform.position, h.Background.transform.position);
        Assert.Equal(2, Clones(h.Bster).Count);
        Engine.Run(1f);
        Assert.All(Clones(h.Bster), b => Assert.True(b.GetComponent<buster>().flea2.activeSelf));
        Assert.True(cam.transform.position.y > h.transform.position.y + 10f);
        Assert.True(Until(() => be.dead, 8f));
        Assert.True(cam.PositionFrozen);
        Engine.Step();
        Assert.True(stet.scoo);
        Assert.True(Object.FindObjectOfType<StageHud>().scoa.activeSelf);
        Assert.Equal(10000 + 1000 * h.Lives, stet.Score);
    }

    // a shot of the prefab put on the hero, fired by the boss, a minion or (neither) the hero
    static void ShotAt(Hero h, GameObject prefab, bool boss, bool minion)
    {
        EnemyBullet b = Object.Instantiate(prefab, h.transform.position, Quaternion.identity).GetComponent<EnemyBullet>();
        b.Boss = boss;
        b.IsMinion = minion;
        Engine.Step();
    }

    [Fact]
    public void HeroHitsCostTwoOnContactWithAGuardAndOneOrFourByShot()
    {
        Game.Enter("unreal", Stet.StageId.Boss1);
        Engine.Step();
        Hero h = Get<Hero>("hero");
        heroDD dd = Get<heroDD>("hitbox");
        Vector3 boss = GameObject.Find("bosscl").transform.position;
        Vector3 away = h.transform.position;
        h.introActive = false; // skips the drop-in; the boss stands still in its opening

        h.transform.position = boss;
        Engine.Step();
        Assert.Equal(98, h.HP);
        Assert.True(h.damge && dd.IsInvulnerable);
        h.transform.position = away;
        Engine.Step();
        h.transform.position = boss;
        Engine.Step();
        Assert.Equal(98, h.HP); // guarded
        h.transform.position = away;
        Engine.Run(1.1f);
        Assert.False(h.damge || dd.IsInvulnerable);
        h.transform.position = boss;
        Engine.Step();
        Assert.Equal(96, h.HP);
        h.transform.position = away;
        Engine.Run(1.1f);
        GameObject zako = new GameObject("zako") { tag = "ZAKO" }; // a walker running into the hero
        zako.AddComponent<Rigidbody2D>().gravityScale = 0;
        zako.AddComponent<CircleCollider2D>();
        zako.transform.position = away;
        Engine.Step();
        Assert.Equal(94, h.HP);
        Object.Destroy(zako);
        Engine.Run(2.2f); // the hurt state runs out

        // SS pellets (the shotgun's) cost 1 from the boss only; SS2 shots cost 4 from the boss or a minion
        ShotAt(h, h.guntama3, true, false);
        Assert.Equal(93, h.HP);
        Assert.True(h.damge);
        Engine.Run(0.2f);
        ShotAt(h, h.guntama3, false, true);
        Assert.Equal(93, h.HP);
        ShotAt(h, h.guntama2, true, false);
        Assert.Equal(89, h.HP);
        Engine.Run(0.2f);
        ShotAt(h, h.guntama2, false, true);
        Assert.Equal(85, h.HP);
        Engine.Run(0.2f);
        ShotAt(h, h.guntama2, false, false);
        Assert.Equal(85, h.HP);
    }

    [Fact]
    public void GoalAddsTheBonusSavesTheHeroRunsTheOpeningAndLoadsTheBoss()
    {
        Stet stet = Game.Enter("stt", Stet.StageId.Stage1, true);
        Hero h = Get<Hero>("hero");
        heroC cam = h.herocame.GetComponent<heroC>();
        gollcl goal = Get<gollcl>("goal1");
        sitaAA flag = Get<sitaAA>("sitaAA");
        h.Bster.AddComponent<Game.Made>();
        Assert.True(Until(() => !cam.startOP, 6f)); // the drop and the camera's sweep are over
        h.buki = Hero.WeaponType.Lance;
        h.bukitama = 9;
        h.transform.position = new Vector3(571f, 0.5f, 0f); // next to the goal
        Engine.Step();
        Assert.True(goal.GOLL);
        Assert.Equal(10000, stet.Score);
        Assert.Equal(h.HP, stet.HP);
        Assert.Equal(9, stet.TAMA);
        Assert.Equal(Stet.WeaponType.TwinLaser, stet.buki);
        Assert.Same(goal.goalClip, goal.GetComponent<AudioSource>().lastPlayed);
        Engine.Step();
        AudioSource music = flag.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip == flag.goalClip);

        // the camera's opening, then the hero's: the busters come and the hero runs off
        Assert.True(h.heroOP);
        Assert.Equal("newOP", cam.anim.currentState);
        Assert.True(cam.sabcame.enabled);
        Assert.False(cam.GetComponent<Camera>().enabled);
        Assert.True(Until(() => cam.OPEND, 2.5f));
        Engine.Step();
        Assert.Equal("WWOP", h.hontai.GetComponent<Animator>().currentState);
        Engine.Run(2f);
        Assert.Equal("PP", h.hontai2.GetComponent<Animator>().currentState);
        Assert.Same(h.sound01.clip, h.sound01.lastPlayed);
        Engine.Run(2.1f);
        List<GameObject> busters = Clones(h.Bster);
        Assert.Equal(2, busters.Count);
        Assert.Same(h.BusterSpawnA, busters[0].GetComponent<buster>().TrackedObject);
        Assert.True(busters[0].GetComponent<buster>().flea.activeSelf && !busters[0].GetComponent<buster>().flea2.activeSelf);
        Assert.True(h.opap);
        float x = h.transform.position.x;
        Engine.Run(1f);
        Assert.True(h.transform.position.x > x + 2f);
        Assert.True(busters[1].transform.position.x > x + 2f);

        // 12 s after the goal, Stet takes over and the boss scene comes
        Assert.True(Until(() => Active() == "unreal", 8f));
        Engine.Step();
        Assert.Equal(Stet.StageId.Boss1, stet.stge2);
    }

    [Fact]
    public void HudShowsTheHeroAndRunAndItsDeathAndScorePanelsButtons()
    {
        Stet stet = Game.Enter("unreal5", Stet.StageId.Boss5);
        Engine.Step();
        Engine.Step();
        StageHud hud = Object.FindObjectOfType<StageHud>();
        Hero h = Get<Hero>("hero");
        Assert.Equal(" : ∞", hud.tama.text);
        Assert.Same(hud.plainIcon, hud.tami.sprite);
        Assert.Equal("HP : 100", hud.HpText.text);
        Assert.Equal("5", hud.KiText.text);
        Assert.Equal("STAGE BOSS 5 / SCORE : 0", hud.StageText.text);
        Assert.False(hud.deathPanel.activeSelf || hud.scoa.activeSelf || hud.clea.activeSelf || hud.bbut.activeSelf);
        h.buki = Hero.WeaponType.Plasma;
        h.bukitama = 7;
        h.HP = 64;
        h.Lives = 3;
        stet.Score = 12000;
        Engine.Step();
        Engine.Step();
        Assert.Equal(" : 7", hud.tama.text);
        Assert.Same(hud.pzIcon, hud.tami.sprite);
        Assert.Equal("HP : 64", hud.HpText.text);
        Assert.Equal("STAGE BOSS 5 / SCORE : 12000", hud.StageText.text);
        Assert.Equal("STAGE 5", hud.StageLabel.text);
        Assert.Equal("LIFE : 3", hud.LifeText.text);
        Assert.Equal("SCORE : 12000", hud.ScoreText.text);
        Assert.Equal("HIT : 9000", hud.hit.text);

        // out of lives: the death panel; Replay starts the boss again
        h.dedon2 = true;
        Engine.Step();
        Engine.Step();
        Assert.True(hud.deathPanel.activeSelf);
        hud.reeply();
        Assert.True(Until(() => Object.FindObjectOfType<StageHud>() != hud, 2.2f));
        Engine.Step();
        Engine.Step();
        hud = Object.FindObjectOfType<StageHud>();
        Assert.Equal("unreal5", Active());
        Assert.False(stet.Gover || hud.deathPanel.activeSelf);

        // the boss down: the score panel; Next shows the clear panel (boss 5), Next2 goes to the title
        Get<BossEnemy>("boss").dead = true;
        Engine.Step();
        Engine.Step();
        Assert.True(hud.scoa.activeSelf);
        hud.scoas();
        Engine.Step();
        Assert.True(hud.clea.activeSelf);
        Engine.Run(2.2f);
        Assert.Equal("unreal5", Active());
        hud.scoas2();
        Assert.True(Until(() => Active() == "start", 2.2f));
    }

    [Fact]
    public void CameraSweepsInFollowsTheHeroAndSwitchesForTheBossOpening()
    {
        Game.Enter("unreal", Stet.StageId.Boss1);
        Engine.Step();
        Hero h = Get<Hero>("hero");
        heroC cam = h.herocame.GetComponent<heroC>();
        BossEnemy be = Get<BossEnemy>("boss");
        Camera main = cam.GetComponent<Camera>();
        System.Func<Vector3> off = () => cam.transform.position - h.transform.position;

        // the boss's opening on the boss camera, then the chase camera, then the main one
        Assert.True(cam.BossCamera.enabled);
        Assert.False(main.enabled || cam.ChaseCamera.enabled || cam.sabcame.enabled);
        Engine.Run(1f);
        Assert.Equal(0f, cam.OffsetY); // swept down onto the falling hero
        Assert.Equal(new Vector3(0f, 0f, -10f), off());
        Assert.True(Until(() => be.OpeningDone, 1.5f));
        Engine.Step();
        Assert.True(cam.ChaseCamera.enabled);
        Assert.False(main.enabled || cam.BossCamera.enabled);
        Assert.True(Until(() => be.bosspostart, 4.5f));
        Engine.Step();
        Assert.True(main.enabled);
        Assert.False(cam.ChaseCamera.enabled || cam.BossCamera.enabled);

        // the hero landed: up, back and tilted down
        Assert.True(Until(() => !cam.startOP, 4f));
        Engine.Step();
        Assert.Equal(10f, cam.transform.rotation.eulerAngles.x, 1);
        Assert.Equal(3f, off().y, 2);
        Assert.Equal(-15f, off().z, 2);
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        Assert.True(h.transform.position.x > -8f);
        Assert.Equal(0f, off().x, 2);
        Assert.Equal(3f, off().y, 2);
    }

    [Fact]
    public void EachWeaponFiresItsShotSpendsAmmoAndFallsBackToThePlainGun()
    {
        Game.Enter("stt");
        Hero h = Get<Hero>("hero");
        h.Hzigen = Hero.zigen.hero3D; // the other dimension option: the same body, fires the same
        foreach (GameObject p in new[] { h.guntama, h.guntama2, h.guntama3 }) p.AddComponent<Game.Made>();
        GameObject[] models = { h.Weapon0, h.Weapon1, h.Weapon2, h.Weapon3, h.Weapon4, h.Weapon5, h.Weapon6 };
        Engine.Run(3f);
        // weapon, its model (none for two), what one press of Z fires
        var table = new (Hero.WeaponType w, GameObject model, GameObject shot, int n, EnemyBullet.BulletType kind)[]
        {
            (Hero.WeaponType.Bubble, h.Weapon2, h.guntama2, 1, EnemyBullet.BulletType.Diagonal),
            (Hero.WeaponType.Bazooka, null, h.guntama, 1, EnemyBullet.BulletType.Blast),
            (Hero.WeaponType.Fireball, null, h.guntama, 1, EnemyBullet.BulletType.Fireball),
            (Hero.WeaponType.LongLaser, h.Weapon5, h.guntama, 1, EnemyBullet.BulletType.Laser),
            (Hero.WeaponType.Lance, h.Weapon0, h.guntama, 1, EnemyBullet.BulletType.Lance),
            (Hero.WeaponType.Lazer, h.Weapon3, h.guntama3, 8, EnemyBullet.BulletType.Shotgun),
            (Hero.WeaponType.Plasma, h.Weapon4, h.guntama, 1, EnemyBullet.BulletType.Pillar),
            (Hero.WeaponType.Spread, h.Weapon1, h.guntama, 1, EnemyBullet.BulletType.Shuriken),
        };
        foreach (var t in table)
        {
            Game.Made.all.Clear();
            h.buki = t.w;
            h.bukitama = 2;
            Engine.SetKey(KeyCode.Z, true);
            Engine.Step();
            Assert.All(models, m => Assert.Equal(m == t.model, m.activeSelf));
            Assert.Equal(t.n, Game.Made.all.Count);
            Assert.All(Game.Made.all, g => Assert.Equal(t.kind, g.GetComponent<EnemyBullet>().tamaS));
            AudioSource snd = t.w == Hero.WeaponType.Spread ? h.sund3 : h.GetComponent<AudioSource>();
            snd.lastPlayed = null;
            Engine.Run(0.2f); // Z held in the cooldown: the firing sound is not played each frame
            Assert.Null(snd.lastPlayed);
            if (t.w == Hero.WeaponType.Bazooka) // it fires the plain gun's way, which spends nothing
            {
                Engine.SetKey(KeyCode.Z, false);
                Engine.Run(0.6f);
                continue;
            }
            Assert.Equal(1, h.bukitama);
            Assert.True(Until(() => h.buki == Hero.WeaponType.HUTU, 2.5f));
            Assert.Equal(2 * t.n, Game.Made.all.Count);
            Assert.Equal(0, h.bukitama);
            Engine.Step(); // the plain gun, endless
            Assert.True(h.Weapon6.activeSelf);
            Assert.Equal(1, h.bukitama);
            Engine.SetKey(KeyCode.Z, false);
            Engine.Run(2.1f);
        }

        // unlocked: nothing spends ammo, and X C V B N M fire six of the weapons
        h.bossclea = true;
        h.buki = Hero.WeaponType.Bubble;
        h.bukitama = 3;
        Engine.SetKey(KeyCode.Z, true);
        Engine.Run(1.1f);
        Engine.SetKey(KeyCode.Z, false);
        Assert.Equal(3, h.bukitama);
        h.buki = Hero.WeaponType.HUTU;
        Engine.Run(1.1f);
        var keys = new (KeyCode k, int n, EnemyBullet.BulletType kind)[]
        {
            (KeyCode.X, 1, EnemyBullet.BulletType.Diagonal), (KeyCode.C, 8, EnemyBullet.BulletType.Shotgun),
            (KeyCode.V, 1, EnemyBullet.BulletType.Pillar), (KeyCode.B, 1, EnemyBullet.BulletType.Shuriken),
            (KeyCode.N, 1, EnemyBullet.BulletType.Lance), (KeyCode.M, 1, EnemyBullet.BulletType.Laser),
        };
        foreach (var t in keys)
        {
            Game.Made.all.Clear();
            Engine.SetKey(t.k, true);
            Engine.Step();
            Engine.SetKey(t.k, false);
            Assert.Equal(t.n, Game.Made.all.Count);
            Assert.All(Game.Made.all, g => Assert.Equal(t.kind, g.GetComponent<EnemyBullet>().tamaS));
            Engine.Run(2.1f);
        }
    }

    [Fact]
    public void BossHealthAndSpeedByStage()
    {
        // per level: health, speed, health below which it flees, sight
        int[,] want = { { 50, 10, 10, 10 }, { 60, 12, 15, 18 }, { 70, 13, 20, 15 }, { 80, 14, 20, 18 }, { 90, 15, 25, 25 } };
        for (int level = 1; level <= 5; level++)
        {
            Stet stet = Game.Enter(level == 1 ? "unreal" : "unreal" + level, Stet.StageId.Boss1 + level - 1);
            Engine.Step();
            Engine.Step();
            BossEnemy be = Get<BossEnemy>("boss");
            Assert.Equal(Stet.StageId.Boss1 + level - 1, stet.stge2);
            Assert.Equal(want[level - 1, 0], Get<bosscl>("bosscl").HP);
            Assert.Equal(want[level - 1, 0], be.HP);
            Assert.Equal(want[level - 1, 1], be.speed);
            Assert.Equal(6f, be.JumpSpeedDown);
            Assert.Equal(7f, be.JumpSpeedUp);
            Assert.Equal(want[level - 1, 2], be.HealthThreshold);
            Assert.Equal(want[level - 1, 3], be.serhi);
            Assert.True(Until(() => be.BOST, 6.5f));
            Engine.Step();
            Assert.Equal(want[level - 1, 1], be.GetComponent<NavMeshAgent>().speed);
        }
    }
}
