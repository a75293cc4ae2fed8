using System.Xml.Linq;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The assembly room (a button for each assembly object), the assembly of its parts, the market and the rocket of the sea launch.</summary>
		static partial void AssemblyScreen()
		{
			GameObject parts = panels["assemblyPartsPanel"];
			var assembly = parts.AddComponent<NGUIAssemblyManager>();
			int number = 0;
			foreach (XElement o in XDocument.Load(Application.dataPath + "/Data/assembly.xml").Root.Elements())
			{
				GameObject button = Obj((string)o.Attribute("name"), Obj("assemblyBuilding_" + number++, panels["vehicleBuildingPanel"]));
				button.AddComponent<BoxCollider>();
				Add<OnClickSendID>(button, "manager", assembly);
				button.AddComponent<UIButton>().onClick.Add(Call(manager, "OnBuildAssemblyParts"));
				Add<LocalizationRTM>(Label("label", button).gameObject, "key", button.name);
			}

			GameObject side = Prefab("sidePanelObject");
			UILabel partLabel = Label("label", Obj("part", Label("title", side).gameObject));
			UIButton clear = Button("Clear", partLabel.gameObject);
			clear.onClick.Add(Call(assembly, "changeChoosenPart", clear.gameObject));

			GameObject part = Prefab("part");
			var description = Add<GetResearchDescription>(part, "nameLabel", Label("label_name", part));
			Button("button_use", part, Call(description, "OnUse"));
			Button("button_upgrade", part);
			Label("label_quality", part, "80%");

			GameObject sidePanel = Obj("sidePanel", parts);
			Set(assembly, "m_gridMain", Obj("main", parts), "m_gridSidePanel", Add<UIGrid>(Obj("grid", sidePanel), "cellHeight", 60f),
				"m_department", Prefab("department"), "m_sidePanelObject", side, "m_part", part, "m_bottomTable", Prefab("bottomTable"),
				"m_titleSidePanel", Label("title", sidePanel), "m_reliabilityLabel", Label("reliability", sidePanel),
				"m_engineersCounter", Label("engineers", sidePanel, "0"), "m_mountButton", Button("Mount", sidePanel, Call(assembly, "mountObject")).gameObject);
			Button("Add engineer", sidePanel, Call(assembly, "addEngineer"));
			Button("Take engineer", sidePanel, Call(assembly, "takeEngineer"));

			GameObject market = panels["marketPanel"];
			var shop = market.AddComponent<NGUIManagerMarket>();
			Set(shop, "rocketLaunch", view.rocket, "buy", Button("Buy", market, Call(shop, "OnBuy")), "label", Label("label_market", market));

			GameObject rocket = view.rocket;
			GameObject Effect(string name, GameObject parent, bool active = false)
			{
				GameObject go = Obj(name, parent, Vector3.zero, active);
				go.AddComponent<ParticleSystem>();
				return go;
			}
			rocket.AddComponent<AudioSource>();
			Clip(rocket.AddComponent<Animation>(), "RocketLaunch", 65f);
			GameObject engine1 = Obj("engine1", rocket, Vector3.zero), engine2 = Obj("engine2", rocket, Vector3.zero);
			foreach (GameObject engine in new[] { engine1, engine2 })
			{
				engine.AddComponent<MeshRenderer>();
				engine.AddComponent<Rigidbody>().useGravity = false;
			}
			Set(view.rocketScript, "cam", view, "preStartSteam", new[] { Effect("preStartSteam1", rocket), Effect("preStartSteam2", rocket) },
				"explosionSounds", new[] { new AudioClip { name = "explosion1", length = 3f }, new AudioClip { name = "explosion2", length = 3f } },
				"engine1", engine1, "engine2", engine2, "engineBooster1", Effect("engineBooster1", engine1), "engineBooster2", Effect("engineBooster2", engine2),
				"engineFirstPhase", Effect("engineFirstPhase", rocket), "engineSecondPhase", Effect("engineSecondPhase", rocket),
				"steam1", Effect("steam1", rocket), "steam2", Effect("steam2", rocket), "cloudEngine", Effect("cloudEngine", rocket, true),
				"explosionObject", Effect("explosionObject", rocket), "explosionObject1", Effect("explosionObject1", rocket),
				"explosionObject2", Effect("explosionObject2", rocket), "explosionObject3", Effect("explosionObject3", rocket));
		}
	}
}
