/*
 * Tests for a one-bone spring. Build resets the engine and wires a SpringBone, its child tip and
 * one SpringCollider into a SpringManager. It steps once, then moves the bone so the tip lags.
 * Each test then steps or runs the engine and checks where the tip is against the bone or the
 * ball.
 */
using UnityEngine;
using Xunit;

public class SpringBoneTests
{
    /// <summary>
    /// Build sets these fields. Every test calls Build before reading them.
    /// </summary>
    Transform bone, tip, ball;

    // A bone at the origin with its tip 1 below, then the bone jumps 1 to the right, so the tip
    // lags behind and swings back down through the collider ball's place, (1,-1,0), radius 0.3.
    void Build(bool collid)
    {
        Engine.Reset();
        bone = new GameObject("bone").transform;
        tip = new GameObject("tip").transform;
        tip.SetParent(bone);
        tip.localPosition = new Vector3(0, -1, 0);
        ball = new GameObject("ball").transform;
        ball.position = new Vector3(1, -1, 0);
        SpringCollider col = ball.gameObject.AddComponent<SpringCollider>();
        col.radius = 0.3f;
        SpringBone sb = bone.gameObject.AddComponent<SpringBone>();
        sb.child = tip;
        sb.colliders = new SpringCollider[] { col };
        SpringManager m = new GameObject("manager").AddComponent<SpringManager>();
        m.springBones = new SpringBone[] { sb };
        m.collid = collid;
        // The engine steps once with the bone still at the origin, so the later jump to x 1 is
        // movement the spring has to follow.
        Engine.Step();
        bone.position = new Vector3(1, 0, 0);
    }

    [Fact]
    public void TipSpringsBackToRest()
    {
        Build(false);
        // Build(false) already turns colliders off. Moving the ball far away as well keeps it out
        // of the swing entirely.
        ball.position = new Vector3(5, 5, 0);
        Engine.Step();
        // The tip still lags near (0,-1) while the bone is at (1,0), so the bone-to-tip direction
        // is about (-1,-1). That is 45° from straight down.
        Assert.True(Vector3.Angle(tip.position - bone.position, Vector3.down) > 30);
        Engine.Run(3);
        // Within 3 s the swing must settle to within 2° of straight down, one unit below the moved
        // bone.
        Assert.True(Vector3.Angle(tip.position - bone.position, Vector3.down) < 2);
        Assert.True(Vector3.Distance(tip.position, new Vector3(1, -1, 0)) < 0.05f);
    }

    [Fact]
    public void CollidersStopTheTipOnlyWhileCollidIsOn()
    {
        Build(true);
        // With collid on, the tip is checked on each of 150 steps and must stay at least the
        // ball's radius 0.3 from its centre. That centre sits on the tip's resting spot.
        for (int i = 0; i < 150; i++)
        {
            Engine.Step();
            Assert.True(Vector3.Distance(tip.position, ball.position) >= 0.3f);
        }
        // With collid off, the tip is free to settle at (1,-1,0), the ball's centre, so it ends
        // inside the radius.
        Build(false);
        Engine.Run(3);
        Assert.True(Vector3.Distance(tip.position, ball.position) < 0.3f);
    }

    [Fact]
    public void OffDisablesTheManager()
    {
        Build(false);
        SpringManager m = Object.FindObjectOfType<SpringManager>();
        m.off = true;
        Engine.Run(1);
        Assert.False(m.enabled);
        // While off, the tip keeps its offset from the bone exactly, with no lag.
        Assert.True(Vector3.Distance(tip.position, new Vector3(1, -1, 0)) < 0.001f); // carried along, no spring step
        m.off = false;
        Engine.Step();
        Assert.True(m.enabled);
        // A second jump after re-enabling must again leave the tip lagging by more than 30°.
        bone.position = new Vector3(2, 0, 0);
        Engine.Step();
        Assert.True(Vector3.Angle(tip.position - bone.position, Vector3.down) > 30); // springs again
    }
}
