/*
 * Checks three pieces of the game world. A spawned car follows its path until it is removed.
 * Clicking a building turns the camera onto it and narrows the field of view, and closing the
 * panel restores the start view. The ambient sound swaps between two clips as each one ends.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void ACarDrivesItsPathWaypointByWaypointAndIsRemovedAtItsEnd()
	{
		Session game = Play.NewGame();
		// The wait gives time for a car clone to appear.
		game.Do("wait 7.5");
		Assert.Contains("car(Clone): active at", game.Do("show car(Clone)"));
		GameObject car = Session.Find("car(Clone)");
		var driver = car.GetComponent<carSystem>();
		List<Transform> path = driver.waypoints;
		// The car's path must be one of its three preset paths, and it starts heading for waypoint
		// 1.
		Assert.Contains(path, new[] { driver.path1, driver.path2, driver.path3 });
		Assert.Equal(1, Kit.Get<int>(driver, "k"));

		var reached = new List<int>();
		Vector3 last = car.transform.position;
		// At 0.1 seconds per step, 600 steps allow 60 seconds. The loop stops early once the
		// destroyed car compares equal to null under Unity's equality.
		for (int step = 0; car != null && step < 600; step++)
		{
			int k = Kit.Get<int>(driver, "k");
			last = car.transform.position;
			game.Do("wait 0.1");
			// A step counts only when k changed, and last holds the position just before that
			// change.
			if (car == null || Kit.Get<int>(driver, "k") == k) continue;
			reached.Add(k);
			Assert.True(Vector3.Distance(last, path[k].position) < 5, "waypoint " + k + " reached at " + last);
		}
		// Every inner waypoint is reached in order, and the final one is not recorded because the
		// car is removed there. For example, five waypoints give 1, 2, 3.
		Assert.Equal(Enumerable.Range(1, path.Count - 2), reached);
		Assert.True(car == null);
		Assert.True(Vector3.Distance(last, path[path.Count - 1].position) < 5);
	}

	[Fact]
	public void AClickOnABuildingZoomsOntoItAndClosingItsPanelZoomsOut()
	{
		Session game = Play.NewGame();
		Camera camera = Camera.main;
		string title = game.Do("show administration building title");
		// Moving the mouse to the corner sways the camera, so the title's screen position changes.
		game.Do("mouse 1920 1080");
		game.Do("wait 2");
		string swayed = game.Do("show administration building title");
		Assert.NotEqual(title, swayed);
		Vector3 forward = camera.transform.forward;

		game.Do("click administration building");
		game.Do("wait 3");
		Bounds building = Session.Find("administration building").collider.bounds;
		// The expected view looks at the building's center, turned 10 degrees about the vertical
		// axis.
		Vector3 aim = Quaternion.LookRotation(building.center - camera.transform.position) * Quaternion.Euler(0, 10, 0) * Vector3.forward;
		Assert.True(Vector3.Distance(aim, camera.transform.forward) < 0.01f);
		// The zoomed field of view is 20, compared to one decimal place. 45 is the normal view.
		Assert.Equal(20, camera.fieldOfView, 1);
		Assert.NotEqual(swayed, game.Do("show administration building title"));

		Assert.Contains("hidden: UI Root/administrationBuildingPanel", game.Do("click Close administration"));
		game.Do("wait 3");
		Assert.True(Vector3.Distance(forward, camera.transform.forward) < 0.01f);
		Assert.Equal(45, camera.fieldOfView, 1);

		// From one building to another, the zoom out still heads back to the view it started from.
		game.Do("click administration building");
		game.Do("wait 3");
		game.Do("click research & development");
		game.Do("wait 3");
		game.Do("click Close research");
		// The shorter wait still lets the view return to the forward direction saved before the
		// first zoom.
		game.Do("wait 1.2");
		Assert.True(Vector3.Distance(forward, camera.transform.forward) < 0.01f);
	}

	[Fact]
	public void TheAmbientSoundSwitchesClipsWhenOneEnds()
	{
		Session game = Play.NewGame();
		AudioSource sound = Session.Find("ambient").audio;
		AudioClip[] clips = sound.GetComponent<ambientPlayer>().ambient;
		Assert.Same(clips[0], sound.clip);
		// After 25 seconds the first clip has ended and the second plays, and 20 seconds later it
		// is back to the first.
		game.Do("wait 25");
		Assert.Same(clips[1], sound.clip);
		game.Do("wait 20");
		Assert.Same(clips[0], sound.clip);
	}
}
