/*
 * Checks the bird flock in the menu and in Scene1: pool size and parenting, flight bounds over a
 * minute, soaring back to flight, the shared waypoint timer, feeler avoidance, delayed singing and
 * gizmo drawing. Two helpers build the avoidance cases. One aims the first bird at the shared
 * waypoint. The other drops a small sphere collider where one feeler, or the space below, will
 * meet it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FlockTests : GameTest
{
	[Fact]
	public void TheMenuPoolIsBirdsAmountParentedUnderTheController()
	{
		// BirdsAmount is set before the frames run, so the pool is built at six birds. NewDelta
		// and PosBuffer are checked at the values the controller holds once started.
		Run("set FlockController.BirdsAmount 6", "frames 3");
		var flock = One<FlockController>();
		Assert.Equal((6, 6f, 0.02f), (flock.transform.childCount, flock.ActiveChildren, flock.NewDelta));
		Assert.All(Engine.Live<FlockChild>(), bird => Assert.Same(flock, bird.FlockController));
		Assert.True(flock.PosBuffer == new Vector3(0, 20, 100));
	}

	[Fact]
	public void TheScene1PoolFollowsThePlayersBirdsIndicator()
	{
		// In Scene1 the pool size comes from the player's BirdsIndicator maximum, not from
		// BirdsAmount.
		Run("load Scene1", "set PlayerControl.BirdsIndicator.maxValue 4", "frames 1");
		Assert.Equal(4, One<FlockController>().transform.childCount);
	}

	[Fact]
	public void BirdsKeepFlyingAroundTheBoxForAMinute()
	{
		Run("load Scene1", "frames 1");
		var birds = Engine.Live<FlockChild>();
		var start = birds.ConvertAll(bird => bird.transform.position);
		// 3600 frames are a minute at 60 a second. Each bird must stay in a box wider than the
		// drawn zone, end more than one unit from its start and keep its animator speed between 1
		// and 1.5.
		Run("frames 3600");
		for (var i = 0; i < birds.Count; i++)
		{
			var p = birds[i].transform.position;
			Assert.True(Math.Abs(p.x) < 150 && p.y > -60 && p.y < 100 && p.z > 0 && p.z < 200, p.ToString());
			Assert.True((p - start[i]).magnitude > 1);
			Assert.InRange(birds[i].BirdModel.GetComponent<Animator>().speed, 1f, 1.5f);
		}
	}

	[Fact]
	public void ASoarEndsInFlightAfterSoarMaxTime()
	{
		// Probability 1 puts every bird into Soar within 30 frames. The next 150 frames must
		// outlast SoarMaxTime so each is back in Flying.
		Run("set FlockController.SoarProbability 1", "frames 30");
		var models = Engine.Live<FlockChild>().ConvertAll(bird => bird.BirdModel.GetComponent<Animator>());
		Assert.All(models, model => Assert.True(model.GetCurrentAnimatorStateInfo(0).IsName("Soar")));
		Run("frames 150");
		Assert.All(models, model => Assert.True(model.GetCurrentAnimatorStateInfo(0).IsName("Flying")));
	}

	[Fact]
	public void TheSharedWaypointMovesOnItsTimerAndEveryBirdTakesIt()
	{
		Run("frames 1");
		var flock = One<FlockController>();
		Assert.True(flock.FlockWaypoint == flock.StartWaypoint);
		Run("frames 760");
		// The moved waypoint must leave the zone center and stay within 100, 30 and 50 units on x,
		// y and z. Those are half the 200 by 60 by 100 zone the gizmo test draws.
		var w = flock.FlockWaypoint - flock.PosBuffer;
		Assert.True(w != Vector3.zero && Math.Abs(w.x) <= 100 && Math.Abs(w.y) <= 30 && Math.Abs(w.z) <= 50);
		// wayPoint is a private field of FlockChild, so reflection reads it to confirm every bird
		// took the new shared point.
		var wayPoint = typeof(FlockChild).GetField("wayPoint", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.All(Engine.Live<FlockChild>(), bird => Assert.True((Vector3)wayPoint.GetValue(bird) == flock.FlockWaypoint));
	}

	[Theory]
	[InlineData(1, -1)] // a collider in the right feeler turns the bird left
	[InlineData(-1, 1)] // one in the left feeler, the right clear, turns it right
	public void AColliderInAFeelerTurnsTheBirdAway(float side, int turn)
	{
		var bird = BirdFacingTheSharedWaypoint();
		var before = bird.transform.forward;
		// The rock sits 1.5 units ahead, shifted by 0.2 of the bird's right vector times side
		// toward one feeler.
		Obstacle(bird.transform.position + (before + bird.transform.right * 0.2f * side).normalized * 1.5f);
		Run("frames 2");
		var after = bird.transform.forward;
		// This is the y part of before × after. A positive value means the forward swung right and
		// a negative one left, matched against the InlineData turn.
		Assert.Equal(turn, Math.Sign(before.z * after.x - before.x * after.z));
	}

	[Fact]
	public void WithBirdAvoidDownAColliderBelowPitchesTheBirdUp()
	{
		Run("set FlockController.BirdAvoidDown true");
		var bird = BirdFacingTheSharedWaypoint();
		var before = bird.transform.forward.y;
		Obstacle(bird.transform.position + Vector3.down * 1.5f);
		Run("frames 2");
		Assert.True(bird.transform.forward.y > before);
	}

	[Fact]
	public void BirdsSingFromOneToTwoSecondsAfterStartAtTheSavedSfxVolume()
	{
		PlayerPrefs.SetFloat("SFXVolume", 0.3f);
		// Chance 1 makes every check sing. No sound may play in the first 56 frames, yet within 66
		// more at least ten must play at the saved 0.3 volume.
		Run("frames 1", "set FlockChild.SoundRandomChance 1", "frames 55");
		Assert.DoesNotContain("Audio: BirdSound", Output);
		Run("frames 66");
		Assert.True(Regex.Matches(Output, @"Audio: BirdSound\d at .*, volume 0.3\n").Count >= 10);
	}

	[Fact]
	public void GizmosDrawTheZoneAndTheSharedWaypointAndFollowTheControllerInEditMode()
	{
		Run("frames 1", "gizmos");
		Assert.Contains("wire cube at (0.00, 20.00, 100.00), size (200.00, 60.00, 100.00), RGBA(0.000, 1.000, 1.000, 1.000)", Output);
		Assert.Contains("wire cube at (0.00, 0.00, 0.00), size (1.00, 1.00, 1.00), RGBA(1.000, 0.000, 0.000, 1.000)", Output);
		// With isPlaying false, the gizmo pass alone must copy the controller's moved position
		// into PosBuffer.
		Application.isPlaying = false;
		One<FlockController>().transform.position = new Vector3(5, 5, 5);
		Run("gizmos");
		Assert.True(One<FlockController>().PosBuffer == new Vector3(5, 5, 5));
	}

	static FlockChild BirdFacingTheSharedWaypoint()
	{
		Run("frames 1");
		var bird = One<FlockChild>();
		// Points the first bird straight at the shared waypoint, so its forward starts along the
		// course it is already given.
		bird.transform.rotation = Quaternion.LookRotation(One<FlockController>().FlockWaypoint - bird.transform.position);
		return bird;
	}

	static void Obstacle(Vector3 at)
	{
		var rock = new GameObject("Rock");
		rock.transform.position = at;
		rock.AddComponent<SphereCollider>().radius = 0.3f;
	}
}
