using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The random events panel: title, text, two answers with their arrows and highlights, the chosen answer and the effects.</summary>
		static partial void EventsScreen()
		{
			GameObject panel = panels["randomEventsPanel"];
			var events = panel.AddComponent<NGUIEventsPanel>();
			GameObject answers = Obj("answers", panel, false);
			var answerLabels = new UILabel[2];
			var arrows = new UIButton[2];
			var highlights = new UISprite[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject answer = Button("answer " + (i + 1), answers, Call(events, "OnAnswer" + (i + 1) + "Click")).gameObject;
				answerLabels[i] = EventLabel(answer);
				arrows[i] = Obj("arrow " + (i + 1), answers).AddComponent<UIButton>();
				highlights[i] = Sprite("highlight " + (i + 1), answers);
			}
			UISprite chosen = Sprite("answer_chosen", panel, false);
			Label("label_answer_chosen", chosen.gameObject);
			GameObject effects = Obj("effects", panel, false);
			var effectLabels = new UILabel[2];
			var icons = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				effectLabels[i] = EventLabel(Obj("effect " + (i + 1), effects));
				icons[i] = Sprite("prestige icon " + (i + 1), effects, false).gameObject;
				Label("figure", icons[i]);
			}
			Set(events, "label_description", EventLabel(Obj("label_description", panel)), "lable_title", Label("label_title", panel),
				"eventWindow", panel.transform.GetChild(0).GetComponent<UISprite>(), "divider", Sprite("divider", panel),
				"button_close", Button("Next", panel, Call(events, "OnNextClick")), "eventAnswers", answers, "lable_answer", answerLabels,
				"arrow_selected", arrows, "highlight", highlights, "answer_chosen", chosen, "eventEffects", effects,
				"lable_effect", effectLabels, "icon_effect", icons);
		}

		/// <summary>A label that shows a value the events manager generated.</summary>
		static UILabel EventLabel(GameObject go)
		{
			go.AddComponent<LocalizationDynamicLabel>();
			return go.AddComponent<UILabel>();
		}
	}
}
