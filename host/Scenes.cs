/*
 * Registers the four scenes by name with Engine and builds each of them from code. Register maps
 * each name to its builder, so it must run before Engine.LoadNow is given a name. The splash scene
 * chains its logos and ends in Loading. The menu scene builds the pause window, the options and
 * credits panels and the changelog, and hands them all to NGUIPauseManager. LanguageObject,
 * MainCamera and OptionsWindow are helpers shared by the builders.
 */
using UnityEngine;
using static Host.Kit;

namespace Host
{
	/// <summary>The scenes, built in code as the engine would load them from their scene files.</summary>
	public static partial class Scenes
	{
		/// <summary>
		/// Program passes this name when no scene is given on the command line, so it must match a
		/// name registered in Register.
		/// </summary>
		public const string First = "splash";

		public static void Register()
		{
			Engine.RegisterScene("splash", Splash);
			// The scene named loading builds the main menu.
			Engine.RegisterScene("loading", Menu);
			Engine.RegisterScene("main_game", MainGame);
			Engine.RegisterScene("samples", Samples);
		}

		/// <summary>The one Language of the run; a second copy goes away by itself.</summary>
		static void LanguageObject()
		{
			Obj("Language").AddComponent<Language>();
		}

		static GameObject MainCamera(Vector3 position)
		{
			GameObject camera = Obj("Main Camera", null, position);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			return camera;
		}

		/// <summary>The logos one after another, then the main menu.</summary>
		static void Splash()
		{
			LanguageObject();
			// Each logoAnimation's logo1 field names the next logo: logo1 points to logo2 and
			// logo2 to logo3. logo3 is last, has no logo1, and its count1 is 1000.
			GameObject logo3 = Picture("logo3", null, 0f, false).gameObject;
			Add<logoAnimation>(logo3, "count", 0.2f, "count1", 1000f);
			Add<rtm_logo>(Picture("rtm_logo", logo3, 1f).gameObject);
			GameObject logo2 = Picture("logo2", null, 0f, false).gameObject;
			Add<logoAnimation>(logo2, "count", 0.2f, "count1", 2.5f, "logo1", logo3);
			GameObject logo1 = Picture("logo1", null, 0f).gameObject;
			Add<logoAnimation>(logo1, "count", 0.5f, "count1", 2.8f, "logo1", logo2);
			Add<fade>(Picture("fade", null, 1f).gameObject);
			foreach (string name in new[] { "Fb", "Tw" })
			{
				GUITexture button = Picture(name, null, 1f);
				// Fb is placed at x 0.9 and Tw at x 0.95, both at y 0.05.
				button.transform.position = new Vector3(name == "Fb" ? 0.9f : 0.95f, 0.05f, 0f);
				button.gameObject.AddComponent<social>();
			}
			GameObject loadingText = Obj("loadingLanguage", null, new Vector3(0.5f, 0.1f, 0f));
			loadingText.AddComponent<GUIText>();
			loadingText.AddComponent<loadingLanguage>();
			// Loading gets all three logos, and logo3's GUITexture as lastLogo.
			Add<Loading>(Obj("Loading"), "buildVersion", "0.9.1", "lastLogo", logo3.GetComponent<GUITexture>(),
				"logo1", logo1, "logo2", logo2, "logo3", logo3);
		}

		/// <summary>The main menu.</summary>
		static void Menu()
		{
			LanguageObject();
			MainCamera(Vector3.zero);
			Light light = Obj("Light").AddComponent<Light>();
			Obj("SaveGameManager").AddComponent<SaveGameManager>();
			Obj("SaveLoadManager").AddComponent<SaveLoadManager>();
			Obj("showMouse").AddComponent<showMouse>();
			GameObject root = Obj("UI Root");
			GameObject loadAnimation = Panel("loadAnimationMenu", root);
			Add<LocalizationRTM>(Label("label_loading", loadAnimation).gameObject, "key", "LOADING");
			GameObject menu = Panel("Menu", root, true);
			var pause = menu.AddComponent<NGUIPauseManager>();
			GameObject window = Panel("pauseWindow", menu, true);
			Button("New game", window, Call(pause, "OnNewGame"));
			Button("Load game", window, Call(pause, "OnLoadGame"));
			Button("Settings", window, Call(pause, "OnSettingsMenu"));
			Button("Credits", window, Call(pause, "OnCreditsMenu"));
			Button("Exit", window, Call(pause, "OnExitGame"));
			Button("Facebook", window, Call(pause, "OnMenuFB"));
			Button("Twitter", window, Call(pause, "OnMenuT"));
			// The options window is built before Set below, because its result is passed to the
			// pause manager as optionsWindow.
			GameObject options = OptionsWindow(menu, pause);
			GameObject credits = Panel("creditsPanel", menu);
			var creditsText = Add<getCredits>(Label("credits", credits).gameObject, "CreditsFile", Resources.Load("credits"));
			ContextMenu(creditsText, "NewCredits");
			// Both UIButtonActivate components sit on the same Back button, so the one OnClick
			// message from Session.Click reaches both: one targets credits with state false, the
			// other the pause window with state true.
			GameObject back = Button("Back", credits).gameObject;
			Add<UIButtonActivate>(back, "target", credits, "state", false);
			Add<UIButtonActivate>(back, "target", window, "state", true);
			// This runs last, once every window it hands to the pause manager exists.
			Set(pause, "loadAnimationMenu", loadAnimation, "creditsPanel", credits, "optionsWindow", options,
				"pauseWindow", window, "light", light);

			GameObject changelog = Panel("changelog", root);
			UILabel changelogText = Label("changelogText", changelog);
			var version = Add<newVersion>(Obj("newVersion", root), "changelog", changelog,
				"changelogFile", Resources.Load("changelog"), "changelogT", changelogText);
			Button("Close", changelog, Call(version, "OnExitChangelog"));
			UILabel versionLabel = Label("Version", root);
			Add<versionText>(versionLabel.gameObject, "label", versionLabel);
		}

		/// <summary>The options window: a label and a button for each of the 9 settings, Apply and Back.</summary>
		static GameObject OptionsWindow(GameObject parent, NGUIPauseManager pause)
		{
			GameObject options = Panel("optionsPausePanel", parent);
			// Each name is used three ways. For Vsync these are the row vsync, the label
			// label_vsync and the pause method VsyncButton, so renaming an entry changes all
			// three.
			string[] names = { "Resolution", "Fullscreen", "Antialiasing", "TexturesQuality", "ShadowsQuality", "Vsync", "Autosave", "Sound", "Language" };
			var labels = new UILabel[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				GameObject row = Obj(names[i].ToLowerInvariant(), options);
				// Only index 6, Autosave, starts with the text OFF. The others start empty, and
				// Session.Screen does not report an empty label until it gets text.
				labels[i] = Label("label_" + names[i].ToLowerInvariant(), row, i == 6 ? "OFF" : "");
				Button(names[i], row, Call(pause, names[i] + "Button"));
			}
			Button("Apply", options, Call(pause, "ApplyButton"));
			Button("Back", options, Call(pause, "BackButton"));
			// labels follows the order of names, so settingsLabel[i] belongs to the i-th setting.
			Set(pause, "settingsLabel", labels);
			return options;
		}
	}
}
