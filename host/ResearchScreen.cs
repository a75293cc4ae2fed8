/*
 * Builds the research panel and the news panel of the main game, using the panels dictionary and
 * the mainGUI and manager objects of the Scenes class. Four tab groups and four matching scroll
 * groups are made in the same order and handed to NGUIRDManager with the tab, category and
 * research prefabs, so m_groups[i] and m_researchGroups[i] belong to the same category. The
 * description labels and the research buttons are built once under description and given to the
 * GetResearchDescription on the research prefab.
 */
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The research tree with its tabs and the description of the research clicked; the news of finished research.</summary>
		static partial void ResearchScreen()
		{
			GameObject panel = panels["ResearchDevelopmentPanel"];
			var groups = new GameObject[4];
			var researchGroups = new GameObject[4];
			GameObject scroll = Obj("scroll", panel);
			scroll.AddComponent<UIScrollView>();
			string[] names = { "PROPULSION", "VEHICLES", "SUPPORTING", "COMMON" };
			// The index i ties names[i], groups[i] and researchGroups[i] together, so reordering
			// names changes which scroll group each tab title goes with.
			for (int i = 0; i < 4; i++)
			{
				groups[i] = Obj(names[i], panel);
				Label("title", groups[i]).gameObject.AddComponent<UITranslateFromParent>();
				researchGroups[i] = Obj("group" + i, scroll);
			}

			GameObject description = Obj("description", panel);
			UIButton start = Button("Start research", description), pause = Button("Pause research", description), resume = Button("Resume research", description);
			// All three research buttons start disabled, and GetResearchDescription receives them
			// below as startButton, pauseButton and resumeButton.
			start.isEnabled = pause.isEnabled = resume.isEnabled = false;
			GameObject research = Prefab("research");
			// The collider makes Session.Find prefer this object as a click target, and
			// Session.Click hands it to UICamera.lastHit; the tab prefab gets one for the same
			// reason.
			research.AddComponent<BoxCollider>();
			Label("label", research);
			Add<GetResearchDescription>(research, "nameLabel", Label("research_name", description),
				"descriptionLabel", Label("research_description", description), "costLabel", Label("research_cost", description),
				"manHoursLabel", Label("research_man_hours", description), "stateLabel", Label("research_state", description),
				"engineersLabel", Label("research_engineers", description), "engineersUpButton", Button("Engineers up", description),
				"engineersDownButton", Button("Engineers down", description), "startButton", start, "pauseButton", pause, "resumeButton", resume);

			GameObject tab = Prefab("tab");
			tab.AddComponent<BoxCollider>();
			tab.AddComponent<UIShowResearch>();
			GameObject category = Prefab("category");
			category.AddComponent<UIPanel>();
			Add<NGUIRDManager>(panel, "m_categoryPrefab", tab, "m_groups", groups, "m_researchGroups", researchGroups,
				"m_researchCategory", category, "m_researchObject", research);

			// The news: the mail icon beside the news label, and the news panel.
			UIButton mail = Button("topMailIconRead", mainGUI, Call(manager, "OnOpenNews"));
			mail.gameObject.AddComponent<UISprite>();
			mail.gameObject.AddComponent<UINewsAvailable>();
			GameObject news = panels["newsPanel"];
			var newsManager = news.AddComponent<NGUINews_manager>();
			Set(newsManager, "labelTitle", Label("label_title", news), "label", Label("label_news", news),
				"buttonNext", Button("Next news", news, Call(newsManager, "next")), "buttonBack", Button("Previous news", news, Call(newsManager, "back")));
		}
	}
}
