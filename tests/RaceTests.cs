/*
 * Covers track powerup slots, the track coordinate helper, AI cars driving a whole track, the AI
 * turn-point weights, the race order refresh, the player's arrow and camera-facing billboards.
 * NewRace rebuilds the scene with the given number of sections, runs a frame, clears the cars and
 * creates the player's car, leaving callers to add AI cars and reset. Several tests seed Random so
 * that sampled counts and paths are repeatable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Track powerups; AI drivers; race order; the player's arrow; billboards.
/// </summary>
public class RaceTests
{
    private static GameController NewRace(int sections)
    {
        GameScene.Restart(true);
        GameScene.BuildGame(sections);
        Host.RunFrame();
        GameController race = GameController.Instance;
        race.ClearCars();
        race.CreatePlayerCar();
        return race;
    }

    [Fact]
    public void EachPopulateLeavesAtMostOnePowerupOrAvoidableOnByTheLevelsChances()
    {
        GameScene.Restart(true);
        PowerupGroup group = GameScene.BuildTrack(1).PowerupGroup;
        Random.InitState(3);
        Host.RunFrame();
        int powerups = 0;
        int avoidables = 0;
        // 400 populates with seed 3. Each time at most one slot is on, and the share of each kind
        // must fall within 0.07 of the level-1 probability reported by the track controller.
        for (int i = 0; i < 400; i++)
        {
            group.Populate();
            int on = group.PowerUps().Count(slot => slot.activeSelf);
            int avoidableOn = group.Avoidables().Count(slot => slot.activeSelf);
            Assert.True(on + avoidableOn <= 1);
            powerups += on;
            avoidables += avoidableOn;
        }

        Assert.InRange(powerups / 400f, TrackController.OverrideProbabilityOfTurboBoost(1) - 0.07f, TrackController.OverrideProbabilityOfTurboBoost(1) + 0.07f);
        Assert.InRange(avoidables / 400f, TrackController.OverrideProbabilityOfSlowDown(1) - 0.07f, TrackController.OverrideProbabilityOfSlowDown(1) + 0.07f);
        // Inactive children are included so that every slot counts: two boost slots and three
        // slow-down slots.
        Assert.Equal(2, group.GetComponentsInChildren<TurboBoost>(true).Length);
        Assert.Equal(3, group.GetComponentsInChildren<SlowDown>(true).Length);
    }

    [Fact]
    public void TrackCoordsSumsThePositionsUpToTheGroup()
    {
        GameScene.Restart(true);
        PowerupGroup group = GameScene.BuildTrack(1).PowerupGroup;
        group.transform.localPosition = new Vector3(0.5f, 0f, 2f);
        Host.RunFrame();
        TurboBoost boost = group.GetComponentsInChildren<TurboBoost>(true)[0];
        boost.transform.localPosition = new Vector3(0.25f, 0f, 1f);

        // The expected value is not just the sum of the two local offsets set here, so TrackCoords
        // also takes in the track's own layout.
        Assert.Equal(new Vector3(-0.75f, 0f, 15f), group.TrackCoords(boost.transform));
    }

    [Fact]
    public void FaultlessAICarsFromEveryStartSlotTurnAtEveryCornerAndFinishOnTheTrack()
    {
        GameController race = NewRace(6);
        race.AddAICarsSequence(false);
        Random.InitState(3);
        race.Reset(true);
        // The AI cars are taken from the race order, leaving out the player's car.
        List<Car> ais = race.GetAllCarPositionsInRace().Select(rank => rank.car).Where(car => car != race.GetPlayerCar()).ToList();
        List<string>[] sections = ais.Select(car => new List<string>()).ToArray();

        // Runs at most 1500 frames, stopping early once every AI car has finished.
        for (int frame = 0; frame < 1500 && !ais.All(car => car.IsFinished()); frame++)
        {
            Host.RunFrame();
            for (int i = 0; i < ais.Count; i++)
            {
                TrackSection section = ais[i].GetCurrentTrackSection();
                Assert.True(section != null || ais[i].IsFinished(), "AI " + i + " off the track on frame " + frame);
                // Only a change of section is recorded, so each list is the sequence of sections a
                // car passed through, without repeats for the frames spent in one section.
                if (section != null && (sections[i].Count == 0 || sections[i][sections[i].Count - 1] != section.name))
                {
                    sections[i].Add(section.name);
                }
            }
        }

        for (int i = 0; i < ais.Count; i++)
        {
            Assert.True(ais[i].IsFinished());
            // Each AI car visits all six sections in order, so none left the track at a corner.
            Assert.Equal(new[] { "Section 0", "Section 1", "Section 2", "Section 3", "Section 4", "Section 5" }, sections[i]);
        }
    }

    private static float[] Weights(AIWaveFunction wave)
    {
        // Reads the private m_probabilityArray field by reflection so the tests can inspect the
        // weights.
        return (float[])typeof(AIWaveFunction).GetField("m_probabilityArray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wave);
    }

    [Fact]
    public void TheWaveFunctionSkewsItsEdgeKeepsItsTotalAndPicksInRange()
    {
        AIWaveFunction wave = new AIWaveFunction();
        wave.InitArray(0.25f, 0.5f, 2f);
        Assert.Equal(34f, Weights(wave)[16], 3);
        Assert.Equal(0.1f, Weights(wave)[17], 3);
        Assert.Equal(0f, Weights(wave)[33]);

        float total = Weights(wave).Sum();
        // Setting a desired range must move weight around without changing the total.
        wave.SetDesiredRange(0.4f, 0.4f, 0.6f);
        Assert.Equal(total, Weights(wave).Sum(), 3);

        Random.InitState(5);
        for (int i = 0; i < 200; i++)
        {
            // Every pick must fall inside the bounds passed in.
            Assert.InRange(wave.PickTurnPointAtRandom(0.3f, 0.45f), 0.3f, 0.45f);
        }
    }

    [Fact]
    public void TheRaceOrderRefreshesEveryFifthFrameUntilThePlayerFallsOff()
    {
        GameController race = NewRace(3);
        race.AddAICarsSequence(true);
        race.Reset(true);
        // Four cars: the player's car plus the AI cars added with true.
        List<CarRank> atStart = PositionManager.Instance.GetPositions();
        Assert.Equal(4, atStart.Count);

        // Four frames keep the same list instance and the fifth replaces it, so the order is
        // rebuilt every fifth frame.
        Host.RunFrames(4);
        Assert.Same(atStart, PositionManager.Instance.GetPositions());
        Host.RunFrame();
        List<CarRank> fifth = PositionManager.Instance.GetPositions();
        Assert.NotSame(atStart, fifth);
        // The new list is sorted by distance travelled, farthest first, and the leader holds
        // position 1.
        Assert.Equal(fifth.Select(rank => rank.car.DistanceTravelled()).OrderByDescending(d => d), fifth.Select(rank => rank.car.DistanceTravelled()));
        Assert.Equal(1, fifth[0].position);

        // Runs until the player's car is on no track section, at most 400 frames, then one more
        // frame before the list is taken.
        for (int frame = 0; frame < 400 && race.GetPlayerCar().GetCurrentTrackSection() != null; frame++)
        {
            Host.RunFrame();
        }
        Host.RunFrame();
        List<CarRank> afterFall = PositionManager.Instance.GetPositions();
        Host.RunFrames(10);
        // Ten frames later the list instance is still the same, so refreshing stopped once the
        // player left the track.
        Assert.Same(afterFall, PositionManager.Instance.GetPositions());
    }

    [Fact]
    public void ThePlayersArrowShowsItsTagFadesAndHides()
    {
        GameController race = NewRace(1);
        race.AddArrowToCar(race.GetPlayerCar());
        CarArrow arrow = race.GetPlayerCar().GetComponentsInChildren<CarArrow>()[0];
        Animator animator = arrow.GetComponent<Animator>();
        // A new arrow carries the YouTag child and starts in the FadeIn state.
        Assert.Contains(arrow.GetComponentsInChildren<Transform>(), t => t.name == "YouTag");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("FadeIn"));

        arrow.FadeArrow();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("FadeOut"));
        arrow.Hide();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("null"));
        arrow.Config(false);
        // After Config(false) the tag is no longer among the arrow's children.
        Assert.DoesNotContain(arrow.GetComponentsInChildren<Transform>(), t => t.name == "YouTag");

        // Clearing the manager removes the arrow from the car.
        InGameArrowManager.Instance.Clear();
        Assert.Empty(race.GetPlayerCar().GetComponentsInChildren<CarArrow>());
    }

    [Fact]
    public void ABillboardFacesTheCameraAndKeepsItsRotationWithoutOne()
    {
        GameScene.Restart(true);
        Transform billboard = new GameObject("Billboard").AddComponent<FaceTheCamera>().transform;
        // With no camera in the scene, the billboard keeps its 45° yaw through a frame.
        billboard.rotation = Quaternion.Euler(0f, 45f, 0f);
        Host.RunFrame();
        Assert.Equal(Quaternion.Euler(0f, 45f, 0f) * Vector3.forward, billboard.rotation * Vector3.forward);

        GameScene.BuildGame(1);
        CameraController.Instance.SetUpForStartLine();
        billboard.position = new Vector3(0f, 0f, 20f);
        Host.RunFrame();

        // Once a camera is set up, the billboard's forward axis points from the billboard toward
        // the camera, as the normalized difference of the two positions.
        Assert.Equal((CameraController.Instance.transform.position - billboard.position).normalized, billboard.rotation * Vector3.forward);
    }
}
