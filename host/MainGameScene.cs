using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>A building of GameState.buildingStatus: its text key and the handler its 3D object calls.</summary>
		class Building
		{
			public string name, key, handler;
			public int buildCost, timeToBuild, monthlyCost;
			public int[] dependencies;
			public bool built;
		}

		static readonly Building[] buildings =
		{
			new Building { name = "administration building", key = "ADMINISTRATION_BUILDING", handler = "OnOpenAdministrationB", monthlyCost = 10000, timeToBuild = 1, built = true },
			new Building { name = "research & development", key = "RESEARCH_DEVELOPMENT", handler = "OnResearch", monthlyCost = 20000, timeToBuild = 1, built = true },
			new Building { name = "assembly room", key = "ASSEMBLY_ROOM", handler = "OnAssemblyR", monthlyCost = 15000, timeToBuild = 1, built = true },
			new Building { name = "university", key = "UNIVERSITY", handler = "OnOpenUniversity", buildCost = 300000, timeToBuild = 3, monthlyCost = 10000, dependencies = new[] { 0 } },
			new Building { name = "airport", key = "AIRPORT", handler = "OnOpenAirport", buildCost = 400000, timeToBuild = 4, monthlyCost = 8000, dependencies = new[] { 0 } },
			new Building { name = "cemetery", key = "CEMETERY", handler = "OnOpenCemetery", buildCost = 100000, timeToBuild = 2, monthlyCost = 2000 },
			new Building { name = "astronaut complex", key = "ASTRONAUT_COMPLEX", handler = "OnOpenAstronautC", buildCost = 600000, timeToBuild = 4, monthlyCost = 15000, dependencies = new[] { 3, 4 } },
			new Building { name = "launch facility small", key = "LAUNCH_FACILITY_S", handler = "OnOpenLaunchSmall", buildCost = 500000, timeToBuild = 3, monthlyCost = 10000, dependencies = new[] { 2 } },
			new Building { name = "launch facility medium", key = "LAUNCH_FACILITY_M", handler = "OnOpenLaunchMedium", buildCost = 1500000, timeToBuild = 5, monthlyCost = 20000, dependencies = new[] { 7 } },
			new Building { name = "launch facility big", key = "LAUNCH_FACILITY_B", handler = "OnOpenLaunchBig", buildCost = 3000000, timeToBuild = 6, monthlyCost = 40000, dependencies = new[] { 8 } },
			new Building { name = "mission control", key = "MISSION_CONTROL", handler = "OnOpenMissionControl", buildCost = 800000, timeToBuild = 4, monthlyCost = 20000, dependencies = new[] { 1 } },
			new Building { name = "tracking station", key = "TRACKING_STATION", handler = "OnOpenTrackingStation", buildCost = 400000, timeToBuild = 3, monthlyCost = 8000, dependencies = new[] { 10 } },
			new Building { name = "museum", key = "MUSEUM", handler = "OnOpenMuseum", buildCost = 200000, timeToBuild = 3, monthlyCost = 4000, dependencies = new[] { 0 } },
			new Building { name = "national space agency", key = "NATIONAL_SPACE_AGENCY", handler = "OnOpenNSA", buildCost = 2000000, timeToBuild = 6, monthlyCost = 30000, dependencies = new[] { 0, 1 } },
			new Building { name = "port", key = "PORT", handler = "OnOpenPort", buildCost = 300000, timeToBuild = 3, monthlyCost = 6000 },
			new Building { name = "sea launch facility", key = "SEA_LAUNCH_FACILITY", handler = "OnOpenSeaLaunchProgram", buildCost = 900000, timeToBuild = 4, monthlyCost = 25000, dependencies = new[] { 14, 2 } },
			new Building { name = "satellite program", key = "SATELLITE_PROGRAM", handler = "OnOpenSatelliteProgram", buildCost = 500000, timeToBuild = 3, monthlyCost = 20000, dependencies = new[] { 2 } },
			new Building { name = "rocket program", key = "ROCKET_PROGRAM", handler = "OnOpenRocketProgram", buildCost = 1000000, timeToBuild = 4, monthlyCost = 30000, dependencies = new[] { 16, 7 } },
			new Building { name = "moon program", key = "MOON_PROGRAM", handler = "OnOpenMoonProgram", buildCost = 5000000, timeToBuild = 8, monthlyCost = 60000, dependencies = new[] { 17 } },
			new Building { name = "mars program", key = "MARS_PROGRAM", handler = "OnOpenMarsProgram", buildCost = 10000000, timeToBuild = 10, monthlyCost = 100000, dependencies = new[] { 18 } },
			new Building { name = "space station program", key = "SPACE_STATION_PROGRAM", handler = "OnOpenSpaceStationProgram", buildCost = 4000000, timeToBuild = 8, monthlyCost = 50000, dependencies = new[] { 17 } },
			new Building { name = "tourist program", key = "TOURIST_AGENCY", handler = "OnOpenTouristAgency", buildCost = 2000000, timeToBuild = 6, monthlyCost = 30000, dependencies = new[] { 20 } },
			new Building { name = "near earth orbit program", key = "NEAR_EARTH_ORBIT_PROGRAM", handler = "OnOpenNEOP", buildCost = 1500000, timeToBuild = 5, monthlyCost = 25000, dependencies = new[] { 16 } },
		};

		// What the screens of the game share while the scene is built.
		static NGUIManager manager;
		static GameState state;
		static GameObject ui, mainGUI, gameManager;
		static cameraMovement view;
		static readonly Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, GameObject> buildingObjects = new Dictionary<string, GameObject>();

		/// <summary>A panel of NGUIManager: its window is its child 0; building screens come back through ActivationHandler.</summary>
		static GameObject GamePanel(string name, string close = null, string closeMethod = null, bool handler = true, string tag = "ZoomIn")
		{
			GameObject panel = Panel(name, ui);
			panel.tag = tag;
			Sprite("window", panel);
			if (handler) panel.AddComponent<ActivationHandler>();
			if (close != null) Button(close, panel, Call(manager, closeMethod));
			panels[name] = panel;
			return panel;
		}

		/// <summary>The game.</summary>
		static void MainGame()
		{
			panels.Clear();
			buildingObjects.Clear();
			LanguageObject();
			Light light = Obj("Light").AddComponent<Light>();
			Obj("SaveGameManager").AddComponent<SaveGameManager>();
			GameObject camera = MainCamera(new Vector3(0, 60, -120));
			var blur = camera.AddComponent<BlurEffect>();
			blur.enabled = false;
			GameObject rocket = Obj("rocket", null, new Vector3(0, 0, 200), false);
			rocket.AddComponent<MeshRenderer>();
			var rocketLaunch = rocket.AddComponent<RocketLaunch>();
			view = Add<cameraMovement>(camera, "rocketScript", rocketLaunch, "rocket", rocket, "target", rocket.transform, "angle", 10);

			gameManager = Obj("GameManager");
			gameManager.AddComponent<UniqueIdentifier>().Id = "GameManager";
			state = gameManager.AddComponent<GameState>();
			gameManager.AddComponent<WorkersGeneration>();
			gameManager.AddComponent<ProfileData>();
			gameManager.AddComponent<SaveLoadManager>();
			var events = gameManager.AddComponent<RandomEventsManager>();

			ui = Obj("UI Root");
			manager = Obj("NGUIManager", ui).AddComponent<NGUIManager>();
			GameObject eventCollider = Obj("eventCollider", null, false);
			eventCollider.AddComponent<BoxCollider>();

			// The main interface: money, prestige, news, the timeline and the buttons of a turn.
			mainGUI = GamePanel("mainGUI", handler: false, tag: "Untagged");
			UILabel money = Label("money", mainGUI);
			UILabel prestige = Label("prestige", mainGUI);
			UILabel news = Label("news", mainGUI, "0");
			UILabel from = Label("news_from", mainGUI);
			UILabel topic = Label("news_topic", mainGUI);
			GameObject timeline = Obj("timeline", mainGUI);
			var months = new List<GameObject>();
			for (int i = 1; i <= 12; i++) months.Add(Obj(i.ToString(), timeline, new Vector3(-1222 + 200 * (i - 1), 0, 0)));
			var moveTimeline = Add<moveTimeline>(timeline, "yearBefore", Label("year_before", timeline, "2013"),
				"dateLabel", Label("date", timeline), "yearAfter", Label("year_after", timeline, "2014"),
				"to", -1400f, "from", 1000f, "months", months);
			Button("End turn", mainGUI, Call(manager, "EndTurnButton"), Call(moveTimeline, "endTurnDateHelper"));
			Button("Options", mainGUI, Call(manager, "OnOptionsButton"));
			Button("Conference", mainGUI, Call(manager, "OnStartConference"));
			Button("In memoriam", mainGUI, Call(manager, "OnOpenMemoriam"));
			GameObject bottom = GamePanel("bottomPanel", handler: false, tag: "Untagged");
			Set(state, "moneyLabel", money, "prestigeLabel", prestige, "newsLabel", news, "fromLabel", from,
				"topicLabel", topic, "eventCollider", eventCollider);

			GameObject start = GamePanel("startPanel", handler: false, tag: "Untagged");
			Label("label_start", start, "Space agency");
			Button("Start", start, Call(manager, "OnStartGame"), Call(manager, "hidePanel", start));
			GameObject tutorialParent = Obj("tutorial", ui);
			tutorialParent.AddComponent<NGUITutorialManager>();
			GameObject tutorial = Panel("tutorialPanel", tutorialParent);
			Label("label_tutorial", tutorial, "Financial advisor: end a turn with the button at the bottom.");
			Button("Close tutorial", tutorial, Call(manager, "OnExitTutorial"));
			GameObject tutorialArrow = Obj("tutorialArrow", tutorialParent);

			UILabel warning = Label("warning", ui, "", false);
			var fadeOut = Add<TweenAlpha>(warning.gameObject, "from", 1f, "to", 0f, "duration", 3f);
			fadeOut.onFinished.Add(Call(manager, "OnWarningHide"));
			fadeOut.enabled = false;

			GameObject ending = GamePanel("endingTurnPanel", handler: false, tag: "Untagged");
			Add<animateLabelDots>(ending, "label", Label("label_ending", ending));
			GameObject endTurnObject = Obj("endTurnObject", ui, false);
			GameObject summary = GamePanel("summaryPanel", "Close summary", "OnExitSummary", false, "Untagged");
			Label("label_summary", summary, "Summary of the month");
			events.summaryPanel = summary;
			GameObject memoriam = GamePanel("inMemoriamPanel", "Close memoriam", "OnExitMemoriam", false, "Untagged");
			Label("label_memoriam", memoriam, "In memoriam");
			GameObject bankrupt = GamePanel("bankruptPanel", handler: false, tag: "Untagged");
			Label("label_bankrupt", bankrupt, "Bankrupt");
			GameObject defaultPanel = GamePanel("defaultPanel", "Close default", "OnExitDefaultPanel");
			Label("label_default", defaultPanel, "Not ready yet.");

			GameObject admin = GamePanel("administrationBuildingPanel", "Close administration", "OnExitAdministration");
			Button("Reports", admin, Call(manager, "OnReportsButton"));
			Button("Staff management", admin, Call(manager, "OnStaffMButton"));
			Button("Bank", admin, Call(manager, "OnBankButton"));
			Button("Buildings", admin, Call(manager, "OnBuildingsButton"));
			Button("Marketing", admin, Call(manager, "OnMarketingButton"));
			GameObject advisor = Obj("financialAdvisor", admin);
			var advisorManager = advisor.AddComponent<financialAdvisorManager>();
			Set(advisorManager, "hireButton", Button("Hire advisor", advisor, Call(advisorManager, "hireFA")),
				"fireButton", Button("Fire advisor", advisor, Call(advisorManager, "fireFA")));
			GameObject staff = GamePanel("staffManagementPanel", "Close staff", "OnExitStaff");
			Button("Workers list", staff, Call(manager, "OnOpenWorkersL"));
			GameObject workersList = GamePanel("workersListPanel", "Close workers list", "OnExitWorkersL");
			GameObject bank = GamePanel("bankPanel", "Close bank", "OnExitBank");
			GameObject buildingsPanel = GamePanel("buildingsPanel", "Close buildings", "OnExitBuildings");
			GameObject research = GamePanel("ResearchDevelopmentPanel", "Close research", "OnExtiResearchDevelopment");
			GameObject vehicle = GamePanel("vehicleBuildingPanel", "Close assembly room", "OnExtiAssemblyR");
			Button("Assembly parts", vehicle, Call(manager, "OnBuildAssemblyParts"));
			GameObject parts = GamePanel("assemblyPartsPanel", "Close assembly parts", "OnExtiAssemblyParts");
			Button("Market", parts, Call(manager, "OnMarketButton"));
			GameObject market = GamePanel("marketPanel", "Close market", "OnExitMarketButton");
			GameObject newsPanel = GamePanel("newsPanel", "Close news", "OnExitNews", false, "Untagged");
			GameObject university = GamePanel("universityPanel", "Close university", "OnExitUniversity");
			GameObject conference = GamePanel("conferencePanel", handler: false, tag: "Untagged");
			GameObject randomEvents = GamePanel("randomEventsPanel", handler: false, tag: "Untagged");

			// The pause menu: its window, the options, the credits and the save panel.
			GameObject pausePanel = Panel("pauseWindow", ui);
			var pause = Obj("pauseManager", ui).AddComponent<NGUIPauseManager>();
			GameObject pauseMenu = Panel("pauseMenu", pausePanel, true);
			Button("Resume", pauseMenu, Call(manager, "OnOptionsButton"));
			Button("Save game", pauseMenu, Call(pause, "OnSaveGame"));
			Button("Load game", pauseMenu, Call(pause, "OnLoadGame"));
			Button("Settings", pauseMenu, Call(pause, "OnSettings"));
			Button("Credits", pauseMenu, Call(pause, "OnCredits"));
			Button("Back to menu", pauseMenu, Call(pause, "OnBackToMenu"));
			Button("Exit", pauseMenu, Call(pause, "OnExitGame"));
			GameObject options = OptionsWindow(pausePanel, pause);
			GameObject credits = Panel("creditsPanel", pausePanel);
			ContextMenu(Add<getCredits>(Label("credits", credits).gameObject, "CreditsFile", Resources.Load("credits")), "NewCredits");
			GameObject save = Panel("savePanel", pausePanel);
			Label("label_save", save, "Game saved.");
			Button("OK", save, Call(pause, "HideSavePanel"));
			Set(pause, "creditsPanel", credits, "optionsWindow", options, "pauseWindow", pauseMenu, "savePanel", save,
				"light", light, "blurScript", blur, "loadAnimationMenu", Obj("loadAnimationMenu", ui, false));

			Set(manager, "marketPanel", market, "assemblyPartsPanel", parts, "newsPanel", newsPanel, "randomEventsPanel", randomEvents,
				"bankPanel", bank, "bankruptPanel", bankrupt, "startPanel", start, "warning", warning.gameObject,
				"administrationBuildingPanel", admin, "staffManagementPanel", staff, "workersListPanel", workersList,
				"vehicleBuildingPanel", vehicle, "summaryPanel", summary, "endingTurnPanel", ending, "inMemoriamPanel", memoriam,
				"mainGUI", mainGUI, "bottomPanel", bottom, "defaultPanel", defaultPanel, "endTurnObject", endTurnObject,
				"pausePanel", pausePanel, "buildingsPanel", buildingsPanel, "tutorialPanel", tutorial,
				"conferencePanel", conference, "ResearchDevelopmentPanel", research, "universityPanel", university,
				"tutorialArrow", tutorialArrow, "blurScript", blur, "validPanels", new[] { mainGUI, bottom });

			// The 3D buildings, named as in buildingStatus: their stages (the last tagged "last"),
			// their title and their collider; a click runs their handler and zooms onto them.
			GameObject titles = Obj("titles", ui);
			GameObject town = Obj("buildings");
			for (int i = 0; i < buildings.Length; i++)
			{
				Building b = buildings[i];
				state.buildingStatus.Add(new GameState.buildingsStatus
				{
					name = b.name, buildCost = b.buildCost, timeToBuild = b.timeToBuild, timeLeft = b.timeToBuild,
					monthlyCost = b.monthlyCost, pauseCost = b.monthlyCost / 5, resumeCost = b.buildCost / 10,
					buildingDependency = b.dependencies ?? new int[0],
				});
				GameObject building = Obj(b.name, town, new Vector3(-220 + 20 * i, 0, 100 + 15 * (i % 4)));
				building.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
				var stages = new List<GameObject>();
				for (int s = 0; s <= b.timeToBuild; s++)
				{
					GameObject stage = Obj("stage" + s, building, false);
					if (s == b.timeToBuild) { stage.tag = "last"; stage.SetActive(b.built); }
					stages.Add(stage);
				}
				Add<build>(building, "buildTitle", Label(b.name + " title", titles), "buildingStage", stages);
				building.AddComponent<UIButton>().onClick.AddRange(new[] { Call(manager, b.handler), Call(view, "setSelectiontarget", building) });
				buildingObjects[b.name] = building;
			}

			BuildingsScreen();
			BankScreen();
			StaffScreen();
			ResearchScreen();
			ConferenceScreen();
			EventsScreen();
			AssemblyScreen();
			World();
		}

		// The screens of the other parts of the game, each in its own file.
		static partial void BuildingsScreen();
		static partial void BankScreen();
		static partial void StaffScreen();
		static partial void ResearchScreen();
		static partial void ConferenceScreen();
		static partial void EventsScreen();
		static partial void AssemblyScreen();
		static partial void World();
	}
}
