/*
 * Each test resets the engine, builds by hand only the objects one behaviour needs, steps
 * simulated time and asserts the outcome. MakeStet, MakeHero and Bullet are shared builders.
 * MakeHero disables the hero so it only carries state. Bullet mutes sound and supplies the effect
 * objects the bullet script uses.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test per mended fault; each fails on the code before its mend.
public class RegressionTests
{
    /// <summary>
    /// The tests that read stet.Score, stet.goll or stet.stge2 depend on the scripts under test
    /// finding this instance.
    /// </summary>
    static Stet MakeStet()
    {
        return new GameObject("stet").AddComponent<Stet>();
    }

    // The hero's script only holds state here; it does not run.
    static Hero MakeHero()
    {
        Hero h = new GameObject("hero").AddComponent<Hero>();
        h.enabled = false;
        return h;
    }

    /// <summary>
    /// Builds a zero-gravity trigger shot at (x, y), with right stored in heroR. Sounds holds 14
    /// empty slots with sound muted. FireballEffect starts inactive so the fireball test can see it
    /// switched on.
    /// </summary>
    static EnemyBullet Bullet(EnemyBullet.BulletType kind, float x, float y, bool right)
    {
        GameObject go = new GameObject("shot");
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        go.AddComponent<AudioSource>();
        EnemyBullet b = go.AddComponent<EnemyBullet>();
        b.tamaS = kind;
        b.heroR = right;
        b.MuteSound = true;
        b.Sounds = new AudioClip[14];
        b.FireballEffect = new GameObject("fire");
        b.ShotgunEffect = new GameObject("pellet");
        b.FireballEffect.SetActive(false);
        return b;
    }

    [Fact]
    public void FireAndWaterExplosionsRemoveThemselves()
    {
        // Both kinds must still exist at 4.9 s and be gone by 5.1 s. go == null becomes true once
        // the object is destroyed.
        foreach (Explosion.ShotKind kind in new[] { Explosion.ShotKind.Fire, Explosion.ShotKind.Water })
        {
            Engine.Reset();
            GameObject go = new GameObject("explosion");
            go.AddComponent<Explosion>().tamaS = kind;
            Engine.Run(4.9f);
            Assert.True(go != null);
            Engine.Run(0.2f);
            Assert.True(go == null);
        }
    }

    [Fact]
    public void StageHudRunsItsScoreRoutine()
    {
        Engine.Reset();
        MakeStet().scoo = true;
        StageHud hud = new GameObject("hud").AddComponent<StageHud>();
        hud.hero = MakeHero().gameObject;
        hud.tami = new GameObject("icon").AddComponent<Image>();
        // Every public Text field gets a new Text. Every public GameObject field still unset gets
        // a new object with a RectTransform. Fields already set, such as hero, are kept, and tami
        // is an Image set above.
        foreach (FieldInfo f in typeof(StageHud).GetFields())
            if (f.FieldType == typeof(Text)) f.SetValue(hud, new GameObject(f.Name).AddComponent<Text>());
            else if (f.FieldType == typeof(GameObject) && f.GetValue(hud) == null)
            {
                GameObject g = new GameObject(f.Name);
                g.AddComponent<RectTransform>();
                f.SetValue(hud, g);
            }
        // With scoo set on the Stet, a single step must show the score panel.
        Engine.Step();
        Assert.True(hud.scoa.activeSelf);
        // scoani's only effect is its own guard flag.
        Assert.True((bool)typeof(StageHud).GetField("isRunning2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hud));
    }

    [Fact]
    public void EnemyHitPaysTheBonus()
    {
        Engine.Reset();
        Stet stet = MakeStet();
        GameObject go = new GameObject("enemy");
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<AudioSource>();
        Enemy e = go.AddComponent<Enemy>();
        e.heropo = new GameObject("far");
        e.heropo.transform.position = new Vector3(100, 0, 0);
        // Health and LastHealth start equal. Lowering Health to 4 after the first step counts as
        // the hit, and the 20-point ScoreBonus must reach stet.Score within 1.5 s. The heropo
        // marker sits at x 100, far from the enemy at the origin.
        e.Health = e.LastHealth = 5;
        e.ScoreBonus = 20;
        Engine.Step();
        e.Health = 4;
        Engine.Run(1.5f);
        Assert.Equal(20, stet.Score);
    }

    [Fact]
    public void BossKeepsItsSceneStage()
    {
        Engine.Reset();
        GameObject boss = new GameObject("boss");
        boss.AddComponent<NavMeshAgent>();
        BossEnemy be = boss.AddComponent<BossEnemy>();
        be.sund2 = boss.AddComponent<AudioSource>();
        // The level is set before the first step. Afterwards the boss must still report Stage3 and
        // bosscl must hold 70 HP, the same level-3 health BossHealthAndSpeedByStage expects.
        be.stge = BossEnemy.StageLevel.Stage3;
        bosscl cl = new GameObject("bosscl").AddComponent<bosscl>();
        cl.BossObject = boss;
        Engine.Step();
        Assert.Equal(BossEnemy.StageLevel.Stage3, be.stge);
        Assert.Equal(70, cl.HP);
    }

    [Fact]
    public void StageAfterBossBuildsItsBlocks()
    {
        Engine.Reset();
        Engine.AddScene("stt", () =>
        {
            // A stge2 of Boss1 means the stage is entered after the first boss. Within 0.1 s a
            // SpawnController whose stge is Stage2 must exist.
            MakeStet().stge2 = Stet.StageId.Boss1;
            StageController sc = new GameObject("stage").AddComponent<StageController>();
            sc.Hero = MakeHero().gameObject;
            sc.Aste = Engine.Prefab(new GameObject("A"));
            sc.Bste = Engine.Prefab(new GameObject("B"));
            sc.Aste.AddComponent<SpawnController>().enabled = false;
            sc.Bste.AddComponent<SpawnController>().enabled = false;
            sc.GollTriggerTwo = new GameObject("goal2");
            sc.GollTriggerTwo.AddComponent<gollcl>().enabled = false;
        });
        SceneManager.LoadScene("stt");
        Engine.Run(0.1f);
        SpawnController block = Object.FindObjectOfType<SpawnController>();
        Assert.True(block != null);
        Assert.Equal(SpawnController.Stage.Stage2, block.stge);
    }

    [Fact]
    public void BossExitsClearGoalAndTitleResetsClearedGame()
    {
        foreach (string scene in new[] { "unreal", "unreal5" })
        {
            Engine.Reset();
            Stet stet = null;
            Engine.AddScene("start", () => { });
            Engine.AddScene(scene, () =>
            {
                stet = MakeStet();
                stet.goll = true;
                MakeHero();
            });
            SceneManager.LoadScene(scene);
            Engine.Run(0.04f);
            Assert.False(stet.goll);
            Engine.Run(2.5f);
            Assert.Equal("start", SceneManager.GetActiveScene().name);
            Assert.Equal(scene == "unreal" ? Stet.StageId.Boss1 : Stet.StageId.Stage1, stet.stge2);
        }
    }

    [Fact]
    public void HeroFireballMovesShowsHitsAndEnds()
    {
        Engine.Reset();
        GameObject foe = new GameObject("foe") { tag = "ZAKO" };
        foe.transform.position = new Vector3(3, 0, 0);
        foe.AddComponent<BoxCollider2D>();
        Enemy e = foe.AddComponent<Enemy>();
        e.enabled = false;
        e.Health = 10;
        // hit starts at the origin with the foe at x 3. far starts at y 20, with nothing in its
        // path. After one frame the effect must show and far must be past x 0.1. By 0.54 s, hit
        // has cost the foe 2 health and is gone. far lasts past 0.54 s but is gone by 4.14 s.
        EnemyBullet hit = Bullet(EnemyBullet.BulletType.Fireball, 0, 0, true);
        EnemyBullet far = Bullet(EnemyBullet.BulletType.Fireball, 0, 20, false);
        Engine.Run(0.04f);
        Assert.True(hit.FireballEffect.activeSelf);
        Assert.True(far.transform.position.x > 0.1f);
        Engine.Run(0.5f);
        Assert.Equal(8, e.Health);
        Assert.True(hit == null);
        Assert.True(far != null);
        Engine.Run(3.6f);
        Assert.True(far == null);
    }

    [Fact]
    public void LeftShotgunPelletFliesLeftAtAnyX()
    {
        Engine.Reset();
        // Both pellets have heroR false, one at x 2 and one at x 100. After one step each must
        // move at (-14, 0), whatever its position.
        EnemyBullet near = Bullet(EnemyBullet.BulletType.Shotgun, 2, 0, false);
        EnemyBullet away = Bullet(EnemyBullet.BulletType.Shotgun, 100, 0, false);
        Engine.Step();
        foreach (EnemyBullet b in new[] { near, away })
        {
            Vector2 v = b.GetComponent<Rigidbody2D>().velocity;
            Assert.Equal(-14f, v.x, 3);
            Assert.Equal(0f, v.y, 3);
        }
    }

    [Fact]
    public void WalkerAtRightFloorOneSpotJumps()
    {
        Engine.Reset();
        Random.InitState(1);
        // The floor is on layer 8, which matches the ground mask 1 << 8 = 256. The walker starts
        // at x 4.25 with zero walking force and a seeded random.
        GameObject floor = new GameObject("floor") { layer = 8 };
        floor.AddComponent<BoxCollider2D>().size = new Vector2(30, 1);
        GameObject go = new GameObject("walker");
        go.transform.position = new Vector3(4.25f, 1f, 0);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>();
        aites a = go.AddComponent<aites>();
        a.ground = 1 << 8;
        a.wolkForce = 0;
        float top = 0;
        for (int i = 0; i < 150; i++)
        {
            Engine.Step();
            top = Mathf.Max(top, go.transform.position.y);
        }
        // Over 150 steps, the recorded jump must start at or right of 4.25 and end at or left of
        // it, and the walker must rise above y 2.
        Assert.True(a.JumpStartX >= 4.25f && a.JumpEndX <= 4.25f);
        Assert.True(top > 2f);
    }
}
