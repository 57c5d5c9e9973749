/*
 * Plays the game through User's commands: each test opens the menu with default settings, may
 * change settings through menu clicks, clicks Play, advances frames with run and checks objects
 * found by name. Frames are 0.02 s, as the walking check 5 * 0.02f * 13 shows, so 50 frames is one
 * second. Tests whose outcome depends on spawn choices seed UnityEngine.Random after Play, so the
 * same walls, orbs or losses come each run. NoCrushing turns collisions off in the custom menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Direct children in sibling order, since Transform enumerates its children; several asserts
    /// depend on that order.
    /// </summary>
    static Transform[] Children(string name) => User.Find(name).transform.Cast<Transform>().ToArray();
    static string Text(string name) => User.Find(name).GetComponent<TMP_Text>().text;

    [Fact]
    public void GroundIsACentredGridOfTiles()
    {
        User.Play();
        User.Do("run 1");
        var tiles = Children("Ground");
        var steps = new float[] { -9, -6, -3, 0, 3, 6, 9 };
        // With the default tile size 3 this is a centred 7 by 7 grid; sequences compare in order,
        // so the children must run x-major: (-9,-9), (-9,-6), and so on up to (9,9).
        Assert.Equal(steps.SelectMany(x => steps.Select(z => (x, z))), tiles.Select(t => (t.position.x, t.position.z)));
        Assert.All(tiles, t => Assert.Equal((3f, 0f), (t.localScale.x, t.position.y)));
        Assert.Equal(-20, User.Find("SideHoleGround").transform.position.y);
    }

    [Fact]
    public void GroundTurnsAtItsRotationSpeed()
    {
        User.Play("click Custom", "click Ground", "set Rotation true", "click Back");
        User.Do("run 1");
        var corner = Children("Ground").Last();
        float before = MathF.Atan2(corner.position.z, corner.position.x);
        User.Do("run 50");
        // The last tile, the (9,9) corner, starts at 45 degrees; one second at speed 5 takes it to
        // 40, negative because a positive Unity yaw turns +x toward -z.
        Assert.Equal(-5 * MathF.PI / 180, MathF.Atan2(corner.position.z, corner.position.x) - before, 3);
    }

    [Fact]
    public void GroundModeOneRaisesTheHoledGroundInsteadOfTiles()
    {
        User.Open();
        // Set on the settings object before Play, not through a menu command.
        User.Settings.groundMode = 1;
        User.Do("click Play", "run 50");
        Assert.Empty(Children("Ground"));
        Assert.Equal(0, User.Find("SideHoleGround").transform.position.y);
        Assert.Equal(1, User.Player.position.y, 3);
    }

    [Fact]
    public void SteppedOnTileTurnsDropsAndComesBackSolid()
    {
        User.Play("click Custom", "click Ground", "set FallingTiles true", "set TileSpawnDelay 0.2", "click Back");
        User.Do("run 1");
        var tile = Children("Ground").First(t => t.position.x == 0 && t.position.z == 0);
        var (renderer, collider) = (tile.GetComponent<MeshRenderer>(), tile.GetComponent<BoxCollider>());
        // Once stepped on, the tile turns Second within one second, then vanishes within 76 more
        // frames as a trigger: the player is still at height 1 in that frame and below it five
        // frames later.
        User.RunUntil(() => renderer.material.name == "Second", 50);
        User.RunUntil(() => !renderer.enabled, 76);
        Assert.Equal(1, User.Player.position.y, 3);
        Assert.True(collider.isTrigger);
        User.Do("run 5");
        Assert.True(User.Player.position.y < 1);
        // The 0.2 s spawn delay is 10 frames, so the tile returns within 11, with the Default
        // material and solid again.
        User.RunUntil(() => renderer.enabled, 11);
        Assert.Equal(("Default", false), (renderer.material.name, collider.isTrigger));
    }

    [Fact]
    public void PlayerWalksStopsAtWallsLandsAndSpendsChargedJumps()
    {
        User.Play(User.NoCrushing);
        var controller = User.Player.GetComponent<PlayerController>();
        User.Do("run 50");
        Assert.Equal(0, controller.currNumJumps);
        User.Do("axis Vertical 1", "run 5");
        Assert.Equal(1, User.Player.position.y, 3);
        // Five frames at the default speed 13: 5 × 0.02 × 13 = 1.3 units forward, at standing
        // height 1.
        Assert.Equal(5 * 0.02f * 13, User.Player.position.z, 3);
        User.Do("run 100");
        // 105 frames of walking would reach 27.3, but the wall at z 10 holds the player at 8.
        Assert.Equal(8, User.Player.position.z, 3);
        User.Do("run 400");
        // 400 more frames fill the charges to the default maximum of 3; a jump then spends one.
        Assert.Equal(3, controller.currNumJumps);
        User.Do("press Jump", "run 10");
        Assert.Equal(2, controller.currNumJumps);
        Assert.True(User.Player.position.y > 1.5f);
    }

    [Fact]
    public void JumpBarsShowFullAndGrowingCharges()
    {
        User.Play(User.NoCrushing);
        User.Do("run 50");
        User.RunUntil(() => User.Player.GetComponent<PlayerController>().currNumJumps == 1, 150);
        User.Do("run 50");
        var bars = Children("JumpProgress");
        // Twelve bars in three groups of four, one group per charge under the default three jumps:
        // full at width 12, half after 50 of a charge's roughly 100 frames, and not begun.
        Assert.Equal(12, bars.Length);
        Assert.All(bars.Take(4), b => Assert.Equal("Complete", b.GetComponent<MeshRenderer>().material.name));
        Assert.All(bars.Skip(4).Take(4), b => Assert.Equal("Incomplete", b.GetComponent<MeshRenderer>().material.name));
        Assert.Equal(12, bars[0].localScale.x, 3);
        Assert.Equal(6, bars[4].localScale.x, 1);
        Assert.Equal(0, bars[8].localScale.x);
    }

    [Fact]
    public void HoleWallsComeAfterTwoSecondsNeverFromTheOppositeEdgeAndCross()
    {
        User.Play(User.NoCrushing.Concat(new[] { "click Custom", "click Obstacles", "set HoleSize 4", "set ObstacleWidth 2", "set SpawnDelay 0.3", "click Back" }).ToArray());
        UnityEngine.Random.InitState(7);
        // None in 99 frames and one by frame 104, so the first wall comes after about two seconds.
        User.Do("run 99");
        Assert.Null(User.Find("HoleObstacle(Clone)"));
        User.RunUntil(() => User.Find("HoleObstacle(Clone)") != null, 5);
        var first = User.Find("HoleObstacle(Clone)").GetComponent<holeObstacleScript>();
        User.Do("run 1");
        var start = first.transform.position;
        User.Do("run 10");
        // 1 unit in 10 frames is 5 units per second.
        Assert.Equal(10 * 0.02f * 5, (first.transform.position - start).magnitude, 3);
        var (startCube, endCube) = (first.startCube.transform, first.endCube.transform);
        // The start cube's left face minus the end cube's right face is the hole, HoleSize 4; each
        // cube is ObstacleWidth 2 deep.
        Assert.Equal(4, startCube.localPosition.x - startCube.localScale.x / 2 - endCube.localPosition.x - endCube.localScale.x / 2, 3);
        Assert.Equal(2, startCube.localScale.z);
        var walls = new List<holeObstacleScript> { first };
        for (int frame = 0; frame < 1000; frame++)
        {
            User.Do("run 1");
            walls.AddRange(User.Roots<holeObstacleScript>().Except(walls));
        }
        Assert.True(walls.Count > 40);
        var modes = walls.Select(w => w.mode).ToList();
        // All four modes appear, and consecutive ones never differ by 2, the difference that marks
        // opposite edges.
        Assert.All(modes.Zip(modes.Skip(1)), pair => Assert.NotEqual(2, Math.Abs(pair.First - pair.Second)));
        Assert.Equal(4, modes.Distinct().Count());
        // The first 30 walls have crossed and been deactivated within the 20 s.
        Assert.True(walls.Take(30).All(w => !w.gameObject.activeInHierarchy));
    }

    [Fact]
    public void PlayerOutsideAHoleWallsHoleIsCrushedAndTheScoreKept()
    {
        User.Play();
        UnityEngine.Random.InitState(3);
        float score = 0;
        // Copied every frame while still in the game scene, so it holds the last score before the
        // lose screen loads.
        User.RunUntil(() =>
        {
            if (User.Scene == "sss")
                score = User.Find("ScoreController").GetComponent<ScoreController>().rawScore;
            return User.Scene == "loseScreen";
        }, 1000);
        Assert.True(score > 2);
        Assert.Equal(score, User.Settings.finalScore);
        User.Do("run 1");
        Assert.Equal(score.ToString("F3"), Text("Score"));
    }

    [Fact]
    public void SensorLetsGoOfAWallRemovedOverIt()
    {
        User.Play(User.NoCrushing.Concat(new[] { "click Custom", "click Obstacles", "set ObstacleWidth 4", "set SpawnDelay 5", "click Back" }).ToArray());
        UnityEngine.Random.InitState(1);
        User.Do("axis Vertical 1", "run 500");
        // No wall is left, and the forward sensor must not still report a hit from one removed
        // while over it.
        Assert.Null(User.Find("HoleObstacle(Clone)"));
        Assert.False(User.Find("SensorPosZ").GetComponent<PlayerSensorScript>().hit);
    }

    [Fact]
    public void WithCollisionsOffHoleWallsPassThrough()
    {
        User.Play(User.NoCrushing);
        UnityEngine.Random.InitState(3);
        // Seed 3 crushes the idle player with collisions on; here 20 s pass without leaving the
        // game scene.
        User.Do("run 1000");
        Assert.Equal("sss", User.Scene);
    }

    [Fact]
    public void PlayerWhoJumpsOverTheWallFallsAndLoses()
    {
        User.Play(User.NoCrushing);
        User.RunUntil(() => User.Player.GetComponent<PlayerController>().currNumJumps == 1, 200);
        // Walking 40 frames toward the wall at z 10 and jumping with one charge carries the player
        // over it; it must then fall and reach the lose screen within 200 frames.
        User.Do("axis Vertical 1", "run 40", "press Jump");
        User.RunUntil(() => User.Scene == "loseScreen", 200);
    }

    [Fact]
    public void TimeScoreCountsFromLandingWithTwoDecimals()
    {
        User.Play();
        User.Do("run 50");
        float score = User.Find("ScoreController").GetComponent<ScoreController>().rawScore;
        // Below 1 after one second, since counting starts when the player lands, not at Play.
        Assert.InRange(score, 0.6f, 0.95f);
        Assert.All(new[] { "TopText", "BottomText", "LeftText", "RightText" }, name => Assert.Equal(score.ToString("F2"), Text(name)));
    }

    [Fact]
    public void TouchingAnOrbScoresOneAndBringsANewOrb()
    {
        User.Play("click Custom", "click Stage", "set ScoreMode 1", "click Back");
        UnityEngine.Random.InitState(5);
        User.Do("run 30");
        var orb = Children("OrbHolder").Single();
        // Hold the horizontal axis toward the orb's x until within 0.2, then the vertical axis
        // toward its z until the orb is taken.
        User.Do("axis Horizontal " + MathF.Sign(orb.position.x));
        User.RunUntil(() => MathF.Abs(User.Player.position.x - orb.position.x) < 0.2f, 60);
        User.Do("axis Horizontal 0", "axis Vertical " + MathF.Sign(orb.position.z));
        User.RunUntil(() => !orb.gameObject.activeInHierarchy, 60);
        User.Do("run 1");
        // A frame after the orb goes, a different one replaces it and the score reads 1.
        Assert.NotSame(orb, Children("OrbHolder").Single());
        Assert.Equal("1", Text("TopText"));
    }

    [Fact]
    public void BoulderFallsFromHeightAndItsMarkerGoesWhenItLands()
    {
        User.Play(User.NoCrushing);
        // None in 249 frames and one by 251, so the first boulder comes after about five seconds,
        // at height 100 with its marker at the same x and z.
        User.Do("run 249");
        Assert.Null(User.Find("Boulder(Clone)"));
        User.RunUntil(() => User.Find("Boulder(Clone)") != null, 2);
        var (boulder, marker) = (User.Find("Boulder(Clone)").transform, User.Find("DropIndicator(Clone)").transform);
        Assert.Equal((100f, boulder.position.x, boulder.position.z), (boulder.position.y, marker.position.x, marker.position.z));
        User.Do("run 100");
        Assert.InRange(Children("DropIndicator(Clone)")[0].localScale.y, 1, 5);
        // A fall of 100 from rest under gravity 9.81 takes about 4.5 s, about 226 frames, within
        // the 250 allowed here; the marker must be gone once the boulder is at height 0 or below.
        User.RunUntil(() => !marker.gameObject.activeInHierarchy, 150);
        Assert.True(boulder.position.y <= 0);
    }

    [Fact]
    public void WallsFollowTheWorldSize()
    {
        User.Play();
        User.Do("run 1");
        // At the default world size 20 the top wall is at z 10; a size changed during play takes
        // effect by the next frame.
        Assert.Equal((0f, 1f, 10f), (User.Find("WallTop").transform.position.x, User.Find("WallTop").transform.position.y, User.Find("WallTop").transform.position.z));
        User.Settings.worldSize = 30;
        User.Do("run 1");
        Assert.Equal(-15, User.Find("WallLeft").transform.position.x);
        Assert.Equal(30, User.Find("WallRight").transform.localScale.z);
    }

    [Fact]
    public void KeysRestartTheGameOrOpenTheMenuWithSettingsKept()
    {
        User.Play("click Preset2");
        User.Do("run 30");
        var player = User.Player;
        // R reloads the game with a new player back at its starting height 3; O then opens the
        // menu with Preset2's world size 30 still set.
        User.Do("press R", "run 1");
        Assert.Equal("sss", User.Scene);
        Assert.NotSame(player, User.Player);
        Assert.Equal(3, User.Player.position.y, 1);
        User.Do("press O", "run 1");
        Assert.Equal("menu", User.Scene);
        Assert.Equal(30, User.Settings.worldSize);
    }

    [Fact]
    public void LightStaysAtHeightFiveAsThePlayerFalls()
    {
        User.Play("click Custom", "click Ground", "set FallingTiles true", "click Back");
        // Falling tiles let the player drop below -2 while the light stays at 5.
        User.RunUntil(() => User.Player.position.y < -2, 200);
        Assert.Equal(5, User.Find("Light").transform.position.y);
    }

    [Fact]
    public void SlidingAndRisingWallsCrossAndGoWhilePlayerKeepsItsWallContacts()
    {
        User.Play(User.NoCrushing);
        // top is a private PlayerController field read by reflection; GetValue boxes it, so
        // Assert.Equal compares as objects and 1 matches only if the field is an int.
        var top = typeof(PlayerController).GetField("top", BindingFlags.NonPublic | BindingFlags.Instance);
        var controller = User.Player.GetComponent<PlayerController>();
        // After 2.5 s the walls have crossed to z 0 and to x 0 at height -4; top goes from 1 to 0
        // in the next second, and both walls are gone 80 frames after that.
        User.Do("run 125");
        var (sliding, rising) = (User.Find("SlidingWall").transform, User.Find("RisingWall").transform);
        Assert.Equal(0, sliding.position.z, 1);
        Assert.Equal((0f, -4f), (MathF.Round(rising.position.x, 1), MathF.Round(rising.position.y, 1)));
        Assert.Equal(1, top.GetValue(controller));
        User.Do("run 50");
        Assert.Equal(0, top.GetValue(controller));
        User.Do("run 80");
        Assert.False(sliding.gameObject.activeInHierarchy || rising.gameObject.activeInHierarchy);
    }

    [Fact]
    public void SpikeBombRisesAfterItsStartDelayAndGoesAfterItsActiveDelay()
    {
        User.Play(User.NoCrushing);
        // Hidden at -1 at 145 frames and up at 0.5 by 160, so it rises near 3 s; still active at
        // 300 frames and gone by 310.
        User.Do("run 145");
        Assert.Equal(-1, User.Find("SpikeBomb").transform.position.y);
        User.Do("run 15");
        var bomb = User.Find("SpikeBomb");
        Assert.Equal(0.5f, bomb.transform.position.y);
        User.Do("run 140");
        Assert.True(bomb.activeInHierarchy);
        User.Do("run 10");
        Assert.False(bomb.activeInHierarchy);
    }
}
