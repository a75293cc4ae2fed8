using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The press conference: the topics, the questions with the timer, the results.</summary>
		static partial void ConferenceScreen()
		{
			GameObject conference = panels["conferencePanel"];
			var conferenceManager = conference.AddComponent<NGUIConferenceManager>();
			GameObject window = conference.transform.GetChild(0).gameObject;
			UISprite frame = Sprite("frame", window);
			UILabel description = Label("description", window);
			GameObject closeButton = Obj("closeButton", window);
			Button("Conference next", closeButton, Call(conferenceManager, "nextPanel"));
			var labels = new UILabel[18];

			GameObject topics = Panel("topics", window, true);
			UILabel txt = Label("choose", topics);
			for (int i = 0; i < 2; i++) labels[i] = Label("topic", Sprite("fixed topic " + (i + 1), topics).gameObject);
			for (int i = 0; i < 6; i++)
			{
				UIButton topic = Button("Topic " + (i + 1), topics, Call(conferenceManager, "conference2_click" + i));
				topic.gameObject.AddComponent<UISprite>();
				labels[i + 2] = Label("topic", topic.gameObject);
			}

			GameObject questions = Panel("questions", window);
			var questionsManager = questions.AddComponent<Conference4Manager>();
			UILabel title = Label("title", questions);
			UILabel interest = Label("interest", questions, "Interest of the press");
			interest.alpha = 0.1f;
			GameObject timer = Obj("timer", questions);
			UISprite limit = Sprite("timer limit", timer), bar = Sprite("timer bar", timer);
			var prestige = new UILabel[8];
			for (int i = 0; i < 5; i++)
			{
				GameObject row = Obj("row " + (i + 1), questions);
				labels[i + 8] = Label("topic", row);
				prestige[i] = Label("prestige", row);
			}
			labels[13] = Label("question", questions);
			GameObject clickToAnswer = Button("Click to answer", questions, Call(conferenceManager, "nextPanel")).gameObject;
			var highlights = new GameObject[4];
			var arrows = new GameObject[4];
			var icons = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject answer = Obj("answer row " + (i + 1), questions);
				labels[i + 14] = Label("text", answer);
				UIButton highlight = Button("Answer " + (i + 1), answer, Call(conferenceManager, "conference3_click" + i + "_next"));
				highlight.gameObject.AddComponent<UISprite>();
				Add<TweenAlpha>(highlight.gameObject, "from", 0.2f, "to", 1f, "duration", 0.5f).enabled = false;
				highlights[i] = highlight.gameObject;
				highlights[i].SetActive(false);
				arrows[i] = Button("Arrow " + (i + 1), answer, Call(conferenceManager, "conference3_click" + i)).gameObject;
				icons[i] = Obj("effects " + (i + 1), answer, false);
				foreach (string effect in new[] { "effect 4", "effect 1", "effect 3", "effect 2", "prestige" })
					Label("figure", Sprite(effect, icons[i]).gameObject);
			}
			Set(questionsManager, "arrows", arrows, "icons", icons);

			GameObject results = Panel("results", window);
			UISprite timeLeft = Sprite("time left", results);
			prestige[5] = Label("questions total", results);
			prestige[6] = Label("time bonus", results);
			prestige[7] = Label("total", results);

			Set(conferenceManager, "description", description, "txt", txt, "window", frame, "interestLabelConference4", interest,
				"closeButton", closeButton, "conferenceLabels", labels, "prestigeLabels", prestige, "clickToAnswer", clickToAnswer,
				"panels", new[] { topics, questions, results }, "highlight", highlights, "timerBars", new[] { limit, bar, timeLeft },
				"howMuchTimeForAnswers", 6f, "questionsCount", 5, "questionsTitle", title);
		}
	}
}
