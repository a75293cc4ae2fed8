/*
 * Fills the main game's 3D world. It sets the view camera and an orthographic UI camera, makes
 * each building title and the monument title follow its object, and builds paths, walkers and
 * props for cars, people, birds, a boat, ambient sound and small animations. A path is a list of
 * trigger boxes under one holder, and a walker is a prefab with its own trigger box, so walkers
 * and waypoints can meet through triggers. It uses view, ui and buildingObjects, and expects ui to
 * hold titles, loadAnimationMenu, tutorial/tutorialArrow and endTurnObject already.
 */
using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>A waypoint: a trigger that the one moving along the path touches.</summary>
		static Transform Waypoint(string name, GameObject parent, Vector3 position, float size)
		{
			GameObject point = Obj(name, parent, position);
			BoxCollider trigger = point.AddComponent<BoxCollider>();
			// As a trigger, the box reports overlaps instead of blocking movement.
			trigger.isTrigger = true;
			// A size of 4 gives a 4 by 4 by 4 box around the point.
			trigger.size = Vector3.one * size;
			return point.transform;
		}

		/// <summary>The paths of a walker: path i through the points given, their names unique by path.</summary>
		static List<Transform>[] Paths(string name, float size, params Vector3[][] points)
		{
			GameObject holder = Obj(name + "s");
			var paths = new List<Transform>[points.Length];
			for (int p = 0; p < points.Length; p++)
			{
				paths[p] = new List<Transform>();
				// Paths are numbered from 1 and points from 0, so road2 point3 is the fourth point
				// of the second path; all paths share one holder named with an added s, roads or
				// walks.
				for (int i = 0; i < points[p].Length; i++) paths[p].Add(Waypoint(name + (p + 1) + " point" + i, holder, points[p][i], size));
			}
			return paths;
		}

		static GameObject Walker(string name, Vector3 size)
		{
			GameObject walker = Prefab(name);
			walker.AddComponent<MeshRenderer>();
			BoxCollider trigger = walker.AddComponent<BoxCollider>();
			trigger.isTrigger = true;
			trigger.size = size;
			return walker;
		}

		/// <summary>The 3D world around the buildings: the view, the titles, traffic, people, birds, the boat and the sound.</summary>
		static partial void World()
		{
			view.camera.fieldOfView = 45;
			view.transform.position = new Vector3(0, 100, -260);
			view.transform.rotation = Quaternion.Euler(15, 0, 0);
			Camera uiCamera = Obj("Camera", ui).AddComponent<Camera>();
			uiCamera.orthographic = true;
			// orthographicSize is half the visible height in world units, so on this camera one
			// unit equals one pixel.
			uiCamera.orthographicSize = Screen.height / 2f;
			foreach (GameObject building in buildingObjects.Values)
			{
				// Each object in buildingObjects is expected to carry a build component with a
				// buildTitle.
				UILabel title = building.GetComponent<build>().buildTitle;
				// Building titles use an offset of 40 and the monument title below uses 20.
				Add<followTarget>(title.gameObject, "UICamera", uiCamera, "label", title, "target", building.transform, "offset", 40f);
			}

			GameObject monument = Obj("KIRCHNER_MONUMENT", null, new Vector3(-40, 0, 90));
			monument.AddComponent<BoxCollider>().size = new Vector3(4, 8, 4);
			monument.AddComponent<UIButton>();
			monument.AddComponent<OnEnableDisableButton>();
			Label("label", Obj("plaque", monument)).gameObject.AddComponent<GetNameFromParent>();
			UILabel monumentTitle = Label("title", Obj("KIRCHNER_MONUMENT", ui.transform.Find("titles").gameObject));
			monumentTitle.gameObject.AddComponent<UITranslateFromParent>();
			Add<followTarget>(monumentTitle.gameObject, "UICamera", uiCamera, "label", monumentTitle, "target", monument.transform, "offset", 20f);

			// Road 1 runs from x -80 to 80 at z 70, and road 2 runs back from 80 to -80 at z 76.
			// Road 3 starts at z 64, turns at x -10 and ends at z 125. They become carSystem's
			// path1 to path3 in that order.
			List<Transform>[] roads = Paths("road", 4,
				new[] { new Vector3(-80, 0, 70), new Vector3(-40, 0, 70), new Vector3(0, 0, 70), new Vector3(40, 0, 70), new Vector3(80, 0, 70) },
				new[] { new Vector3(80, 0, 76), new Vector3(40, 0, 76), new Vector3(0, 0, 76), new Vector3(-40, 0, 76), new Vector3(-80, 0, 76) },
				new[] { new Vector3(-80, 0, 64), new Vector3(-30, 0, 64), new Vector3(-10, 0, 70), new Vector3(-10, 0, 90), new Vector3(-10, 0, 125) });
			GameObject car = Walker("car", new Vector3(2, 1.5f, 4));
			Add<carSystem>(car, "path1", roads[0], "path2", roads[1], "path3", roads[2]);
			Add<createCars>(Obj("cars"), "car", car);

			// Walk 2 is walk 1 in reverse; walk 3 is a separate three-point route.
			List<Transform>[] walks = Paths("walk", 1.5f,
				new[] { new Vector3(-70, 0, 84), new Vector3(-60, 0, 84), new Vector3(-50, 0, 84), new Vector3(-50, 0, 94) },
				new[] { new Vector3(-50, 0, 94), new Vector3(-50, 0, 84), new Vector3(-60, 0, 84), new Vector3(-70, 0, 84) },
				new[] { new Vector3(-30, 0, 84), new Vector3(-40, 0, 84), new Vector3(-40, 0, 96) });
			GameObject person = Walker("person", new Vector3(1, 2, 1));
			Obj("back", person).AddComponent<MeshRenderer>();
			var gif1 = new Texture2D[8];
			var gif2 = new Texture2D[8];
			// Each gif array gets eight 1 by 1 textures.
			for (int i = 0; i < 8; i++) { gif1[i] = new Texture2D(1, 1); gif2[i] = new Texture2D(1, 1); }
			Add<personAi>(person, "engineOn", true, "path1", walks[0], "path2", walks[1], "path3", walks[2], "gif1", gif1, "gif2", gif2);
			Add<personAdd>(Obj("people"), "person", person);

			GameObject birds = Obj("birds", null, new Vector3(0, 80, 200));
			birds.AddComponent<ParticleSystem>();
			GameObject sky = Obj("bird start points");
			var starts = new Transform[16];
			for (int i = 0; i < 16; i++)
			{
				// The 16 points lie on a circle of radius 300 around x 0, z 200 at height 80, each
				// shifted half a 22.5 degree step. Point 0 is at 11.25 degrees and point 15 at
				// 348.75.
				float angle = (i + 0.5f) * Mathf.PI / 8;
				starts[i] = Obj("start" + i, sky, new Vector3(300 * Mathf.Cos(angle), 80, 200 + 300 * Mathf.Sin(angle))).transform;
			}
			Add<birdSystem>(birds, "birds", birds, "startPosition", starts);

			GameObject sea = Obj("boat route");
			var route = new GameObject[4];
			Vector3[] corners = { new Vector3(-100, 20, 400), new Vector3(100, 20, 400), new Vector3(100, 20, 520), new Vector3(-100, 20, 520) };
			// The route's corners form a 200 by 120 rectangle at height 20, each with a trigger of
			// size 30. The boat starts 60 less on z than the first corner.
			for (int i = 0; i < 4; i++) route[i] = Waypoint("boat point" + i, sea, corners[i], 30).gameObject;
			GameObject boat = Obj("boat", null, new Vector3(-100, 20, 340));
			boat.AddComponent<Rigidbody>().drag = 1;
			boat.AddComponent<BoxCollider>().size = new Vector3(4, 4, 10);
			var floats = new List<Transform>();
			// The floats sit at x ±2 and z ±4, one unit below the boat's centre.
			foreach (Vector3 p in new[] { new Vector3(-2, -1, -4), new Vector3(2, -1, -4), new Vector3(-2, -1, 4), new Vector3(2, -1, 4) })
				floats.Add(Obj("float", boat, p).transform);
			// The curve goes from 0 at time 0 up to 1 at time 1 and back to 0 at time 2.
			var curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1), new Keyframe(2, 0));
			Add<FloatingBoat>(boat, "curve", curve, "floatingStrenght", 0.4f, "bPoints", floats, "waypoints", route,
				"turn", Obj("turn", boat, false), "engineOn", true);

			GameObject ambient = Obj("ambient");
			AudioSource sound = ambient.AddComponent<AudioSource>();
			var clips = new[] { new AudioClip { name = "ambient1", length = 25 }, new AudioClip { name = "ambient2", length = 20 } };
			// The first clip starts here, before ambientPlayer is given both clips.
			sound.clip = clips[0];
			sound.Play();
			Add<ambientPlayer>(ambient, "ambient", clips);

			Obj("parked car", null, new Vector3(60, 0, 88)).AddComponent<MeshRenderer>().gameObject.AddComponent<colorRandom>();
			Animation flag = Obj("flag", null, new Vector3(-20, 10, 95)).AddComponent<Animation>();
			// What Clip returns has its wrap mode set to Loop on the spot; the tutorial arrow
			// below does the same.
			Clip(flag, "wave", 2).wrapMode = WrapMode.Loop;
			flag.gameObject.AddComponent<startAnimRand>();
			Obj("tree", null, new Vector3(30, 0, 92)).AddComponent<shake>();
			Add<fade>(Picture("fade", null, 1f).gameObject);
			Obj("showMouse").AddComponent<showMouse>();

			// Transform.Find returns null when the child is missing, so these lines expect
			// loadAnimationMenu, tutorial/tutorialArrow and endTurnObject to exist under ui.
			GameObject loading = ui.transform.Find("loadAnimationMenu").gameObject;
			for (int i = 1; i <= 3; i++)
			{
				UISprite sprite = Sprite("dot" + i, loading);
				// Each dot gets its index, 1 to 3, as a float in i.
				Add<dot>(sprite.gameObject, "dotSprite", sprite, "i", (float)i);
			}
			GameObject arrow = ui.transform.Find("tutorial/tutorialArrow").gameObject;
			Clip(arrow.AddComponent<Animation>(), "point", 1).wrapMode = WrapMode.Loop;
			Add<runAnimationOnEnable>(arrow, "m_normalState", true);
			GameObject endTurn = ui.transform.Find("endTurnObject").gameObject;
			UISprite glow = Sprite("glow", endTurn);
			// The TweenAlpha on glow starts from 0 and lasts 1 second; the same component is
			// handed to OnEnablePlayReverse on endTurn.
			Add<OnEnablePlayReverse>(endTurn, "tween", Add<TweenAlpha>(glow.gameObject, "from", 0f, "duration", 1f));
		}
	}
}
