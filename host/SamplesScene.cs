/*
 * Builds the samples scene: one object for each sample script, given the components or references
 * that script is set up with here, and no UI. A few objects are linked. KeepAReference gets the
 * door and the CreateTexture component, CentreAndPointMe gets the two balls, and GameController
 * gets the USSequencer whose child carries the USPlayAnimationController that drives the rocket's
 * AnimatorController.
 */
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The scripts that belong to no game screen.</summary>
		static void Samples()
		{
			Add<AdditionalDataStorage>(Obj("AdditionalDataStorage"));
			GameObject deleting = Obj("DeleteComponent");
			deleting.AddComponent<DeletedComponent>();
			deleting.AddComponent<DeleteComponent>();
			Add<CreateChildSphere>(Obj("CreateChildSphere"), "prefab", Prefab("Sphere").transform);
			GameObject textured = Obj("CreateTexture");
			textured.AddComponent<MeshRenderer>();
			// The CreateTexture component is kept so that KeepAReference can point at it below;
			// its reference texture is 2 by 2.
			var createTexture = Add<CreateTexture>(textured, "referenceTexture", new Texture2D(2, 2));
			GameObject changing = Obj("ChangeColor");
			changing.AddComponent<MeshRenderer>();
			changing.AddComponent<ChangeColor>();
			GameObject colored = Obj("ColorMe");
			colored.AddComponent<MeshRenderer>();
			colored.AddComponent<UniqueIdentifier>();
			colored.AddComponent<ColorMe>();
			GameObject spinning = Obj("AddSomeForce");
			Obj("Child", spinning, Vector3.up);
			// useGravity is false here and on the door, so gravity alone does not pull either body
			// down.
			Add<Rigidbody>(spinning, "useGravity", false);
			spinning.AddComponent<AddSomeForce>();
			Add<ArrayOfPrefabs>(Obj("ArrayOfPrefabs"), "style", new GUIStyle());
			// Both balls have no parent: Ball1 is at x -2, z 4 and Ball2 at x 2, z 0.
			Transform ball1 = Obj("Ball1", null, new Vector3(-2, 0, 4)).transform, ball2 = Obj("Ball2", null, new Vector3(2, 0, 0)).transform;
			Add<CentreAndPointMe>(Obj("CentreAndPointMe"), "ball1", ball1, "ball2", ball2);
			GameObject door = Obj("Door");
			Add<Rigidbody>(door, "useGravity", false);
			door.AddComponent<OpenDoor>();
			Add<KeepAReference>(Obj("KeepAReference"), "reference", door, "createTextureTest", createTexture);
			Obj("IsDeserializing").AddComponent<IsDeserializing>();

			Obj("propabilityTest").AddComponent<propabilityTest>();

			GameObject rocket = Obj("Rocket");
			Clip(rocket.AddComponent<Animation>(), "launch", 3f);
			GameObject sequence = Obj("Sequence");
			// The controller fires at 1 second inside a sequence whose Duration is set to 5 below;
			// its child object sits under the sequencer object.
			Add<USPlayAnimationController>(Obj("PlayAnimationController", sequence), "FireTime", 1f, "animator", rocket.AddComponent<AnimatorController>());
			Add<GameController>(Obj("GameController"), "sequenceToPlay", Add<USSequencer>(sequence, "Duration", 5f));

			GameObject functions = Obj("gameFunctions");
			functions.AddComponent<gameFunctions>();
			functions.AddComponent<checkIfNegativeMoney>();
		}
	}
}
