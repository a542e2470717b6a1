/*
 * Tests for single scripts, each built on a bare object. Every test resets the engine first. It
 * adds only the components, layer masks and colliders the script reads. Then it drives the script
 * with Engine steps, keys and axes and checks positions, states, played clips or counts. Box2D,
 * Box3D and Floor place colliders on chosen layers. WalkTurnJump holds the walk, turn and climb
 * checks that both walker tests share.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Jobs 18-20 and 22-26: scripts no scene holds, each built on its own object.
public class StandaloneJobTests
{
    // Counts the shots playmy makes from its bullet prefab.
    public class Shot : MonoBehaviour
    {
        /// <summary>
        /// This counter is static, so it outlives Engine.Reset. The playmy test sets it to zero
        /// before counting.
        /// </summary>
        public static int made;
        void Awake() { made++; }
    }

    static GameObject Box2D(float x, float y, float w, float h, int layer)
    {
        // Setting the layer matters because each script's ground mask picks which boxes it sees.
        GameObject go = new GameObject("box") { layer = layer };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    static GameObject Box3D(Vector3 at, Vector3 size, int layer)
    {
        GameObject go = new GameObject("box") { layer = layer };
        go.transform.position = at;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    [Fact]
    public void ClipSwitcherPlaysIntroOnceThenLoopOnceGoolIsSet()
    {
        Engine.Reset();
        GameObject go = new GameObject("music");
        AudioSource src = go.AddComponent<AudioSource>();
        ClipSwitcher cs = go.AddComponent<ClipSwitcher>();
        cs.introClip = new AudioClip { name = "intro" };
        cs.loopClip = new AudioClip { name = "loop" };
        // The intro plays on the first step, with no flag set.
        Engine.Step();
        Assert.Same(cs.introClip, src.lastPlayed);
        Assert.True(src.isPlaying);
        // Once stopped, the intro is not replayed during a full second while gool is still false.
        src.Stop();
        Engine.Run(1);
        Assert.False(src.isPlaying);
        // Setting gool swaps the source's clip to the loop and starts it.
        cs.gool = true;
        Engine.Step();
        Assert.Same(cs.loopClip, src.clip);
        Assert.Same(cs.loopClip, src.lastPlayed);
        Assert.True(src.isPlaying);
        // Like the intro, the loop is not restarted after being stopped.
        src.Stop();
        Engine.Run(1);
        Assert.False(src.isPlaying);
    }

    [Fact]
    public void GalaxyBoxUpdaterTurnsACopyOfTheSkyWithTheObject()
    {
        Engine.Reset();
        // Clearing the skybox first means the non-null check can only pass if the updater sets
        // one.
        RenderSettings.skybox = null;
        Material galaxy = new Material { name = "galaxy" };
        GalaxyBoxUpdater g = new GameObject("sky").AddComponent<GalaxyBoxUpdater>();
        g.galaxyBox = galaxy;
        Engine.Step();
        Material sky = RenderSettings.skybox;
        Assert.NotNull(sky);
        // The sky is a different Material instance with the same name. Only this copy gets the
        // rotation matrix, and the assigned material stays at the default matrix.
        Assert.NotSame(galaxy, sky);
        Assert.Equal("galaxy", sky.name);
        g.transform.rotation = Quaternion.Euler(10, 45, 0);
        g.transform.position = new Vector3(1, 2, 3);
        Engine.Step();
        Assert.Same(sky, RenderSettings.skybox);
        // The matrix must track the object's full transform, rotation and position alike.
        Assert.Equal(g.transform.localToWorldMatrix, sky.GetMatrix("_RotationMatrix"));
        Assert.Equal(default(Matrix4x4), galaxy.GetMatrix("_RotationMatrix"));
    }

    [Fact]
    public void NumberKeyActivatorHidesPanelsThenShowsTheHeldNumber()
    {
        Engine.Reset();
        GameObject[] p = new GameObject[7];
        for (int i = 0; i < 7; i++) p[i] = new GameObject("Panel" + (i + 1));
        NumberKeyActivator n = new GameObject("keys").AddComponent<NumberKeyActivator>();
        n.Panel1 = p[0]; n.Panel2 = p[1]; n.Panel3 = p[2]; n.Panel4 = p[3];
        n.Panel5 = p[4]; n.Panel6 = p[5]; n.Panel7 = p[6];
        // After one step with no key held, all seven panels are hidden.
        Engine.Step();
        Assert.All(p, g => Assert.False(g.activeSelf));
        // Alpha3 maps to Panel3, index 2. Only that panel becomes active.
        Engine.SetKey(KeyCode.Alpha3, true);
        Engine.Step();
        for (int i = 0; i < 7; i++) Assert.Equal(i == 2, p[i].activeSelf);
    }

    [Fact]
    public void CubeAICarvesAndMovesToAlternateSidesEvery3Seconds()
    {
        Engine.Reset();
        GameObject go = new GameObject("cube");
        go.transform.position = new Vector3(2, 0, 5);
        NavMeshObstacle ob = go.AddComponent<NavMeshObstacle>();
        go.AddComponent<cubeAI>().wolk = true;
        // Start x 2 plus 4 gives x 6 after the first step, and carving is on.
        Engine.Step();
        Assert.True(ob.carving);
        Assert.Equal(new Vector3(6, 0, 5), go.transform.position);
        // At 2.9 s the cube is still at x 6. By 3.1 s it is at -2, which is start minus 4. Three
        // seconds later it is back at 6.
        Engine.Run(2.9f);
        Assert.Equal(6, go.transform.position.x);
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(-2, 0, 5), go.transform.position); // 4 left of its start
        Engine.Run(3);
        Assert.Equal(6, go.transform.position.x);
    }

    /// <summary>
    /// This makes a box 1 unit thick whose top sits at `top`. For example, Floor(-20, 20, 0) is
    /// centred at (0, -0.5) and is 40 wide.
    /// </summary>
    static void Floor(float x0, float x1, float top) { Box2D((x0 + x1) / 2, top - 0.5f, x1 - x0, 1, Layers.Ground); }

    // Floor 1 (top at y 0) with walls (ground2 layer) at x -1.3 and 1.3, away from any jump spot:
    // within 3 s the walker must walk both ways and never pass a wall. Then it is put at `at`,
    // near jump spots, and must sooner or later (each spot is a coin flip) jump up a floor and
    // walk again there.
    static void WalkTurnJump(GameObject w, Vector3 at, Func<bool> upAndWalking)
    {
        Floor(-20, 20, 0);
        // Each wall is 0.2 wide and 3 tall, centred at y 1.5. The inner faces are at ±1.2, which
        // matches the InRange bound below.
        Box2D(-1.3f, 1.5f, 0.2f, 3, Layers.Wall);
        Box2D(1.3f, 1.5f, 0.2f, 3, Layers.Wall);
        w.transform.position = new Vector3(0, 0.5f, 0);
        bool wentLeft = false, wentRight = false;
        float last = 0;
        for (int i = 0; i < 150; i++)
        {
            Engine.Step();
            float x = w.transform.position.x;
            // Moves smaller than 0.01 count as standing still, not as a direction.
            wentLeft |= x < last - 0.01f;
            wentRight |= x > last + 0.01f;
            last = x;
            Assert.InRange(x, -1.2f, 1.2f);
        }
        Assert.True(wentLeft && wentRight);
        w.transform.position = at;
        // Each spot is a coin flip, so the test allows up to 3000 steps before asserting the
        // climb.
        for (int i = 0; i < 3000 && !upAndWalking(); i++) Engine.Step();
        Assert.True(upAndWalking());
    }

    // Floor-1 spots near x 3.5 and 4.5 (walls at 2.4 and 5.3 keep it crossing them); floor 2
    // (top 5.4) is open above the spots, so the walker lands at x <= 2 or >= 6.
    [Fact]
    public void PlatformerAIWalksTurnsAtWallsAndJumpsUpAFloor()
    {
        Engine.Reset();
        PlatformerAI ai = new GameObject("walker").AddComponent<PlatformerAI>();
        // The masks are single-layer bitmasks: Ground for floors, Wall for the walls the walker
        // turns at.
        ai.ground = 1 << Layers.Ground;
        ai.ground2 = 1 << Layers.Wall;
        Floor(-20, 2.6f, 5.4f);
        Floor(5.6f, 20, 5.4f);
        Box2D(2.4f, 1.5f, 0.2f, 3, Layers.Wall);
        Box2D(5.3f, 1.5f, 0.2f, 3, Layers.Wall);
        // The climb counts as done once itiwall reads block2 and zyoutai reads stat.
        WalkTurnJump(ai.gameObject, new Vector3(3.8f, 0.5f, 0), () => ai.itiwall == PlatformerAI.BlockZone.block2 && ai.zyoutai == PlatformerAI.WalkerState.stat);
    }

    // Floor 2 (top 4.5, x -12..0) between walls at -10.3 and -5, with the spot at x -9.5..-9;
    // floor 3 (top 9) starts at x -7.5, where the walker lands.
    [Fact]
    public void AitesWalksTurnsAtWallsAndJumpsUpAFloor()
    {
        Engine.Reset();
        GameObject go = new GameObject("aites");
        go.AddComponent<Rigidbody2D>();
        // The collider radius is 0.45, so a walker standing on the floor at top 9 has its centre
        // at about 9.45.
        go.AddComponent<CircleCollider2D>().radius = 0.45f;
        aites a = go.AddComponent<aites>();
        a.ground = 1 << Layers.Ground;
        a.ground2 = 1 << Layers.Wall;
        Floor(-12, 0, 4.5f);
        Floor(-7.5f, 5, 9);
        Box2D(-10.3f, 8, 0.2f, 7, Layers.Wall);
        Box2D(-5, 5.5f, 0.2f, 2, Layers.Wall);
        WalkTurnJump(go, new Vector3(-6, 5, 0), () => a.itiwall == aites.BlockLevel.block3 && a.zyoutai == aites.EnemyState.stat);
        // The 9.6 limit leaves 0.15 above the standing height of about 9.45, so any further hop
        // fails the check.
        for (int i = 0; i < 50; i++) { Engine.Step(); Assert.True(go.transform.position.y < 9.6f); } // landed: no more hops
    }

    [Fact]
    public void PlayhPatrolsToACornerThenAttacksASeenTarget()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(2); // the first corner lies south: the guard faces its way, not +z
        // The ground box is 30 by 30 with its top at y 0.
        Box3D(new Vector3(0, -0.5f, 0), new Vector3(30, 1, 30), Layers.Ground);
        GameObject target = new GameObject("target");
        // The target starts 100 units off in -z.
        target.transform.position = new Vector3(0, 1, -100);
        GameObject go = new GameObject("guard");
        go.transform.position = new Vector3(0, 1, 0);
        NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
        playh g = go.AddComponent<playh>();
        g.ground = 1 << Layers.Ground;
        g.target = target;
        Engine.Run(0.1f);
        Assert.Equal(playh.zisin.walk, g.zibunzisin);
        Assert.NotEqual(playh.PatrolPoint.reszyun, g.CurrentPatrolPoint);
        Engine.Run(4.7f);
        Vector3 p = go.transform.position;
        Assert.Equal(playh.zisin.stop, g.zibunzisin);
        // The guard stops within 0.1 of a corner at ±10.5 in both x and z.
        Assert.True(Vector3.Distance(p, new Vector3(Mathf.Sign(p.x) * 10.5f, 1, Mathf.Sign(p.z) * 10.5f)) <= 0.1f);

        Assert.True(p.z < 0);
        target.transform.position = p + new Vector3(0, 0, -3);
        // A wall 4 tall, set halfway between guard and target, blocks the line to the target 3
        // units ahead. That gives stopA. Hiding the wall gives attack, with the agent sent to the
        // target.
        GameObject wall = Box3D(p + new Vector3(0, 0, -1.5f), new Vector3(2, 4, 0.2f), Layers.Ground);
        Engine.Step();
        Assert.Equal(playh.zisin.stopA, g.zibunzisin);
        wall.SetActive(false);
        Engine.Step();
        Assert.Equal(playh.zisin.attack, g.zibunzisin);
        Assert.Equal(target.transform.position, agent.destination);
    }

    [Fact]
    public void PlaymyMovesTurnsAndFiresWithZEveryHalfSecond()
    {
        Engine.Reset();
        Box3D(new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), Layers.Ground);
        GameObject shot = Engine.Prefab(new GameObject("tama"));
        shot.AddComponent<Shot>();
        GameObject go = new GameObject("player");
        go.transform.position = new Vector3(0, 1, 0);
        GameObject gun = new GameObject("gunpo");
        gun.transform.SetParent(go.transform);
        gun.transform.localPosition = new Vector3(0, 0, 1);
        go.AddComponent<CharacterController>();
        playmy pm = go.AddComponent<playmy>();
        pm.ground = 1 << Layers.Ground;
        pm.gunpo = gun;
        pm.guntama = shot;
        Shot.made = 0;

        Engine.SetAxis("Vertical", 1);
        for (int i = 0; i < 10; i++) Engine.Step();
        // Ten steps of Vertical 1 move the player 3.6 along +z, which is 0.36 a step.
        Assert.True(Vector3.Distance(new Vector3(0, 1, 3.6f), go.transform.position) < 0.01f);
        Engine.SetAxis("Vertical", 0);
        Engine.SetAxis("Horizontal", 1);
        for (int i = 0; i < 15; i++) Engine.Step();
        // Fifteen steps of Horizontal 1 turn it to 90°, which is 6° a step. After that, forward
        // input moves it 3.6 along +x.
        Assert.Equal(90, go.transform.rotation.eulerAngles.y, 0.01f);
        Engine.SetAxis("Vertical", 1);
        Engine.SetAxis("Horizontal", 0);
        for (int i = 0; i < 10; i++) Engine.Step();
        Assert.True(Vector3.Distance(new Vector3(3.6f, 1, 3.6f), go.transform.position) < 0.01f);

        Engine.SetAxis("Vertical", 0);
        Engine.SetKey(KeyCode.Z, true);
        // The first shot comes on the first step with Z down. None follows within 0.4 s, and the
        // second comes by 0.6 s.
        Engine.Step();
        Assert.Equal(1, Shot.made);
        Engine.Run(0.4f);
        Assert.Equal(1, Shot.made);
        Engine.Run(0.2f);
        Assert.Equal(2, Shot.made);
        Engine.SetKey(KeyCode.Z, false);
        // Once Z is released, a further second makes no shots.
        Engine.Run(1);
        Assert.Equal(2, Shot.made);
    }

    [Fact]
    public void PlayerControllerWalksJumpsAndFacesTheWayItMoves()
    {
        Engine.Reset();
        Box2D(0, -0.5f, 100, 1, Layers.Ground);
        GameObject go = new GameObject("player");
        go.transform.position = new Vector3(0, 0.6f, 0);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        PlayerController pc = go.AddComponent<PlayerController>();
        pc.ground = 1 << Layers.Ground;
        // The player gets 0.2 s to settle on the ground before input starts.
        Engine.Run(0.2f);
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(1);
        // One second of Horizontal 1 gives about 5 units. Half a second back gives about 2.5, so
        // 2..3. The facing flips with the input's sign.
        Assert.InRange(go.transform.position.x, 4.5f, 5.5f);
        Assert.True(go.transform.right.x > 0.99f);
        Engine.SetAxis("Horizontal", -1);
        Engine.Run(0.5f);
        Assert.InRange(go.transform.position.x, 2, 3);
        Assert.True(go.transform.right.x < -0.99f);

        Engine.SetAxis("Horizontal", 0);
        Engine.PressButton("Jump");
        Engine.Run(0.3f);
        Assert.True(go.transform.position.y > 2);
        Engine.Run(3);
        // The default 1-unit box lands with its centre 0.5 above the ground top at y 0.
        Assert.Equal(0.5f, go.transform.position.y, 0.02f);
    }
}
