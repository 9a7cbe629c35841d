/*
 * Drives the helicopter through its input axes and checks how it behaves in flight. The tests
 * cover spool-up and lift-off, forward flight and landing, the height ceiling and speed cap,
 * easy-mode steering, collision damage ending in loss of the run, rotor visuals and ground dust,
 * and fuel use in free mode. Each test builds its scene with LevelScene, then alternates Sticks
 * calls with timed runs. Every assertion is a checkpoint on state that has built up since the test
 * began.
 */
using UnityEngine;
using Xunit;

public class FlightTests : EngineTest
{
    /// <summary>
    /// Sets all four flight axes at once, so any stick not named in a call is reset to 0. The
    /// parameter order (leftVertical, vertical, horizontal, leftHorizontal) is the order every call
    /// below uses.
    /// </summary>
    static void Sticks(float leftVertical, float vertical, float horizontal, float leftHorizontal)
    {
        Engine.SetAxis("LeftVertical", leftVertical);
        Engine.SetAxis("Vertical", vertical);
        Engine.SetAxis("Horizontal", horizontal);
        Engine.SetAxis("LeftHorizontal", leftHorizontal);
    }

    [Fact]
    public void Helicopter_SpoolsUpOnTheGround_LiftsOff_FliesForward_AndLands()
    {
        Helicopter h = new LevelScene(new Vector3(0, 0.5f, 0), false).heli;
        Sticks(1, 0, 0, 0);
        // Nine seconds of full LeftVertical should only spool the power up to about 0.9. The craft
        // stays landed and on the ground at y 0.5.
        Engine.Run(9);
        Assert.Equal(Helicopter.HelicoperState.Land, h.state);
        Assert.InRange(h.powerValue, 0.85f, 0.95f);
        Assert.InRange(h.transform.position.y, 0.49f, 0.51f);
        Engine.Run(2);
        // By 11 s, power has reached 1 and the craft has lifted off and is flying above 5.
        Assert.Equal(Helicopter.HelicoperState.Fly, h.state);
        Assert.Equal(1f, h.powerValue);
        Assert.True(h.transform.position.y > 5);

        Sticks(0, 1, 0, 0);
        Engine.Run(2);
        // Full Vertical for 2 s should carry the craft past z 10.
        Assert.True(h.transform.position.z > 10);

        int landings = 0;
        // Counts OnLand events, so the landing below can be checked to fire exactly once.
        h.OnLand += () => landings++;
        Sticks(-1, 0, 0, 0);
        Engine.Run(5);
        Assert.Equal(Helicopter.HelicoperState.Land, h.state);
        // Holding the stick down on the ground lands the craft once.
        Assert.Equal(1, landings);
        Assert.InRange(h.transform.position.y, 0.49f, 0.51f);
        // The skids touched the ground: no hit on the Up colliders.
        Assert.Equal(3, h.hp);
    }

    [Fact]
    public void Helicopter_KeepsUnderItsCeilingAndSpeedCap_AndEasyModeYawsInsteadOfStrafing()
    {
        Helicopter h = new LevelScene(new Vector3(0, 10, 0), true).heli;
        h.maxHeight = 20;
        Sticks(1, 1, 1, 0);
        // 240 frames of 1/60 s make 4 s, with the limits checked after every frame rather than
        // only at the end.
        for (int i = 0; i < 240; i++)
        {
            Engine.Frame(1 / 60f);
            // Each step's move and forces land after the limits, as in Unity.
            Assert.True(h.transform.position.y <= 20.5f);
            Assert.True(h.rigibody.velocity.magnitude < 2 * h.maxSpeed);
        }
        // In normal mode, Horizontal strafes toward +x and leaves the heading within 1 degree of
        // 0.
        Assert.True(h.transform.position.x > 10);
        Assert.InRange(h.transform.eulerAngles.y, 0f, 1f);

        h.isEasyMode = true;
        // Zeroing the velocity removes the drift from the previous run, so the x check measures
        // only the next second.
        h.rigibody.velocity = Vector3.zero;
        float x = h.transform.position.x;
        Sticks(0, 0, 1, 0);
        Engine.Run(1);
        Assert.InRange(h.transform.position.x, x - 0.1f, x + 0.1f);
        // In easy mode, the same Horizontal input turns the heading by 10 to 90 degrees, while x
        // moves less than 0.1.
        Assert.InRange(h.transform.eulerAngles.y, 10f, 90f);
    }

    [Fact]
    public void HitsOnTheUpColliders_CostHp_AndEndInDestruction_LosingTheRun()
    {
        LevelScene s = new LevelScene(new Vector3(0, 10, 0), true);
        Helicopter h = s.heli;
        h.hp = 2;
        LevelScene.Box("Wall", null, new Vector3(0, 10, 10), new Vector3(20, 20, 1), false);
        // Half a second passes before the forward push toward the wall.
        Engine.Run(0.5f);
        Sticks(0, 1, 0, 0);
        Engine.Run(1.5f);
        // The first ram costs one point, taking hp from 2 to 1, and the craft keeps flying.
        Assert.Equal(1, h.hp);
        Assert.Equal(Helicopter.HelicoperState.Fly, h.state);

        // Backing off for 1 s and then pushing forward again gives the craft a second collision
        // with the wall.
        Sticks(0, -1, 0, 0);
        Engine.Run(1);
        Sticks(0, 1, 0, 0);
        Engine.Run(1.5f);
        Assert.Equal(0, h.hp);
        Assert.Equal(Helicopter.HelicoperState.Destroying, h.state);
        // At 0 hp the craft is only Destroying. The run is expected to stay Playing until the
        // destruction completes.
        Assert.Equal(CarParkGameRule.RunState.Playing, s.rule.runState);
        Engine.Run(2);
        Assert.Equal(Helicopter.HelicoperState.Destroy, h.state);
        Assert.False(h.gameObject.activeSelf);
        // In Unity, an instantiated copy is named after its prefab with "(Clone)" added, so the
        // explosion is looked up by that name.
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Equal(CarParkGameRule.RunState.Lost, s.rule.runState);
    }

    [Fact]
    public void Rotor_SpinsWithPowerAndBlurs_AndDustPlaysOnlyNearTheGround()
    {
        LevelScene s = new LevelScene(new Vector3(0, 0.5f, 0), false);
        Transform rotor = LevelScene.Child("Rotor", s.heli.transform, new Vector3(0, 2, 0));
        Airscrew screw = rotor.gameObject.AddComponent<Airscrew>();
        screw.wingObj = LevelScene.Child("Blades", rotor, Vector3.zero).gameObject;
        screw.wingShadow = LevelScene.Child("Blur", rotor, Vector3.zero).gameObject;
        screw.wingShadow.SetActive(false);
        ReachLand dust = s.heli.gameObject.AddComponent<ReachLand>();
        dust.ray = LevelScene.Child("Ray", s.heli.transform, Vector3.zero);
        // An x rotation of 90 turns the ray's forward, (0, 0, 1), to point straight down, under
        // Unity's left-handed axes.
        dust.ray.localEulerAngles = new Vector3(90, 0, 0);
        // A layer mask holds one bit per layer, so shifting 1 left by the Ground layer number
        // selects that layer alone.
        dust.groundLayer = 1 << LevelScene.Ground;
        ParticleSystem ps = LevelScene.Child("Dust", s.heli.transform, Vector3.zero).gameObject.AddComponent<ParticleSystem>();
        dust.particleSystem = ps;

        Engine.Run(1);
        // With no power, one second on the ground gives no dust.
        Assert.False(ps.isPlaying);
        Sticks(1, 0, 0, 0);
        Engine.Run(2);
        Assert.NotEqual(Quaternion.identity, rotor.localRotation);
        Assert.True(screw.wingObj.activeSelf);
        // During the 2 s of spool-up, dust should play for some frames and sit near the ground,
        // between y 0.5 and 1.5.
        Assert.True(PlayingFrames(ps) > 0);
        Assert.InRange(ps.transform.position.y, 0.5f, 1.5f);

        Engine.Run(10);
        // Ten seconds later, at full power and high up, the solid blades are hidden and the blur
        // is shown. With the ground out of reach of the ray, no dust plays.
        Assert.False(screw.wingObj.activeSelf);
        Assert.True(screw.wingShadow.activeSelf);
        Assert.True(s.heli.transform.position.y > 12);
        Assert.Equal(0, PlayingFrames(ps));
    }

    /// <summary>
    /// Advances 30 frames of 1/60 s, which is half a second, and counts the frames in which the
    /// dust is playing. Each call also moves the simulation forward.
    /// </summary>
    static int PlayingFrames(ParticleSystem ps)
    {
        int n = 0;
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame(1 / 60f);
            n += ps.isPlaying ? 1 : 0;
        }
        return n;
    }

    [Fact]
    public void FreeMode_FuelDrainsWhileAStickIsUsed_AndGroundsTheAircraftWhenEmpty()
    {
        LevelScene s = new LevelScene(new Vector3(0, 10, 0), true);
        Helicopter h = s.heli;
        OilAdder oil = new GameObject("Oil").AddComponent<OilAdder>();
        oil.fullTime = 4;
        new GameObject("Check").AddComponent<OilUseCheck>();
        Sticks(0, 0, 0, 1);
        Engine.Run(1);
        // Outside free mode, a second of stick use leaves the fuel full.
        Assert.Equal(1f, oil.OilPesent());

        s.mode.freeMode = true;
        Engine.Run(1);
        Assert.True(oil.decreaseOil);
        // One second of use out of a fullTime of 4 drains a quarter, leaving about 0.75.
        Assert.InRange(oil.OilPesent(), 0.7f, 0.8f);
        Sticks(0, 0, 0, 0);
        Engine.Run(1);
        Assert.False(oil.decreaseOil);
        // With no stick held, the level stays where it was.
        Assert.InRange(oil.OilPesent(), 0.7f, 0.8f);
        Assert.True(h.isCanUse);

        Sticks(0, 0, 0, 1);
        Engine.Run(3.5f);
        // At the full draining rate, the 0.75 left lasts 3 s, so 3.5 s empties it to exactly 0.
        Assert.Equal(0f, oil.OilPesent());
        Assert.False(h.isCanUse);
        float y = h.transform.position.y;
        Sticks(1, 0, 0, 0);
        Engine.Run(1);
        // Once isCanUse is false, full LeftVertical is expected to leave the height unchanged,
        // within 0.1.
        Assert.InRange(h.transform.position.y, y - 0.1f, y + 0.1f);
    }
}
