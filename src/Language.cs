using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The text table and the game's data: the texts and conference topics of the chosen language
/// (Data/NAME.xml, NAME from Languages), and the researches, random events and assembly objects
/// (Data/researches.xml, events.xml, assembly.xml). One instance lives for the whole run.
/// </summary>
public class Language : MonoBehaviour {

	[System.Serializable]
	public class researchC
	{
		public string name;
		/// <summary>
		/// Tree ID "G.N": G is the group (0 to 3), and the ID without the dot is a tree enum value
		/// of NGUIRDManager, e.g. "1.5" is SATELLITES.
		/// </summary>
		public string tree;
		public List<int> input = new List<int>();
		public List<int> output = new List<int>();
		public int cost;
		public int manHours;
		public bool researchDone;
	}

	[System.Serializable]
	public class answer
	{
		public string text;
		/// <summary>
		/// Five figures; effect[0] is the prestige.
		/// </summary>
		public int[] effect;
	}

	[System.Serializable]
	public class conferenceT
	{
		public string topic;
		public string text;
		public answer[] answer;
	}

	[System.Serializable]
	public class assemblyObjectC
	{
		public string name;
		public List<int> dependencies = new List<int>();
	}

	public static Language instance;

	public string[] Languages = new string[] { "English", "Polski" };
	public string choosenLanguage;
	public bool loadingIsDone;

	public List<researchC> researches = new List<researchC>();
	public List<conferenceT> conferenceTopics = new List<conferenceT>();
	public List<RandomEventsManager.RandomEvent> eventTable = new List<RandomEventsManager.RandomEvent>();
	public List<assemblyObjectC> assemblyObjects = new List<assemblyObjectC>();

	Dictionary<string, string> texts = new Dictionary<string, string>();

	void Awake() {
		if (instance != null) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		StartCoroutine(loadData());
	}

	/// <summary>
	/// The current language's text for the key, or the key itself when it has none.
	/// </summary>
	public static string getText(string key) {
		string text;
		if (instance.texts.TryGetValue(key, out text))
			return text;
		return key;
	}

	IEnumerator loadData() {
		string name = PlayerPrefs.GetString("language");
		if (System.Array.IndexOf(Languages, name) < 0)
			name = Languages[0];
		yield return StartCoroutine(getLanguage(name));

		WWW file = open("researches.xml");
		yield return file;
		foreach (XmlElement node in root(file).ChildNodes) {
			researchC research = new researchC();
			research.name = node.GetAttribute("name");
			research.tree = node.GetAttribute("tree");
			research.input = numbers(node.GetAttribute("input"));
			research.output = numbers(node.GetAttribute("output"));
			research.cost = int.Parse(node.GetAttribute("cost"));
			research.manHours = int.Parse(node.GetAttribute("manHours"));
			researches.Add(research);
		}

		file = open("events.xml");
		yield return file;
		foreach (XmlElement node in root(file).ChildNodes) {
			RandomEventsManager.RandomEvent ev = new RandomEventsManager.RandomEvent();
			ev.id = int.Parse(node.GetAttribute("id"));
			ev.title = node.GetAttribute("title");
			ev.text = node.GetAttribute("text");
			ev.probability = int.Parse(node.GetAttribute("probability"));
			ev.repeat = int.Parse(node.GetAttribute("repeat"));
			XmlNodeList conditions = node.GetElementsByTagName("condition");
			ev.conditions = new RandomEventsManager.EventCondidtion[conditions.Count];
			for (int i = 0; i < conditions.Count; i++) {
				ev.conditions[i] = new RandomEventsManager.EventCondidtion();
				ev.conditions[i].id = int.Parse(((XmlElement)conditions[i]).GetAttribute("id"));
				ev.conditions[i].value = ((XmlElement)conditions[i]).GetAttribute("value");
			}
			XmlNodeList answers = node.GetElementsByTagName("answer");
			ev.answers = new RandomEventsManager.EventAnswer[answers.Count];
			for (int i = 0; i < answers.Count; i++) {
				XmlElement a = (XmlElement)answers[i];
				ev.answers[i] = new RandomEventsManager.EventAnswer();
				ev.answers[i].id = int.Parse(a.GetAttribute("id"));
				ev.answers[i].text = a.GetAttribute("text");
				XmlNodeList effects = a.GetElementsByTagName("effect");
				ev.answers[i].effects = new RandomEventsManager.EventEffect[effects.Count];
				for (int j = 0; j < effects.Count; j++) {
					XmlElement e = (XmlElement)effects[j];
					RandomEventsManager.EventEffect effect = new RandomEventsManager.EventEffect();
					effect.type = int.Parse(e.GetAttribute("type"));
					effect.text = e.GetAttribute("text");
					XmlNodeList ids = e.GetElementsByTagName("effectID");
					effect.effectID = new RandomEventsManager.EffectID[ids.Count];
					for (int k = 0; k < ids.Count; k++) {
						effect.effectID[k] = new RandomEventsManager.EffectID();
						effect.effectID[k].id = int.Parse(((XmlElement)ids[k]).GetAttribute("id"));
						effect.effectID[k].effect = ((XmlElement)ids[k]).GetAttribute("effect");
					}
					ev.answers[i].effects[j] = effect;
				}
			}
			eventTable.Add(ev);
		}

		file = open("assembly.xml");
		yield return file;
		foreach (XmlElement node in root(file).ChildNodes) {
			assemblyObjectC obj = new assemblyObjectC();
			obj.name = node.GetAttribute("name");
			obj.dependencies = numbers(node.GetAttribute("dependencies"));
			assemblyObjects.Add(obj);
		}

		loadingIsDone = true;
	}

	/// <summary>
	/// Loads the texts and conference topics of the named language. The topics must come in the
	/// same order in every language, since the conference keeps their indexes.
	/// </summary>
	public IEnumerator getLanguage(string name) {
		WWW file = open(name + ".xml");
		yield return file;
		Dictionary<string, string> newTexts = new Dictionary<string, string>();
		List<conferenceT> topics = new List<conferenceT>();
		foreach (XmlElement node in root(file).ChildNodes) {
			if (node.Name == "text") {
				newTexts[node.GetAttribute("key")] = node.InnerText;
			} else {
				conferenceT topic = new conferenceT();
				topic.topic = node.GetAttribute("topic");
				topic.text = node.GetAttribute("text");
				XmlNodeList answers = node.GetElementsByTagName("answer");
				topic.answer = new answer[answers.Count];
				for (int i = 0; i < answers.Count; i++) {
					topic.answer[i] = new answer();
					topic.answer[i].text = answers[i].InnerText;
					topic.answer[i].effect = numbers(((XmlElement)answers[i]).GetAttribute("effect")).ToArray();
				}
				topics.Add(topic);
			}
		}
		texts = newTexts;
		conferenceTopics = topics;
		choosenLanguage = name;
	}

	WWW open(string file) {
		return new WWW("file://" + Application.dataPath + "/Data/" + file);
	}

	XmlElement root(WWW file) {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(file.text);
		return doc.DocumentElement;
	}

	/// <summary>
	/// Space-separated integers, e.g. "2 4" for research indexes; an empty string gives an empty
	/// list.
	/// </summary>
	List<int> numbers(string s) {
		List<int> list = new List<int>();
		foreach (string n in s.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
			list.Add(int.Parse(n));
		return list;
	}
}
