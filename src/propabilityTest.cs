/*
 * Keeps a table of named events, each with a percent chance, loaded from Resources/events.txt in
 * Awake. Pressing End turn a first time draws each event against its chance and lists the drawn
 * names in a centred window. Pressing it again hides the window, clears every drawn flag and
 * empties the list. On quit the table is written back to the same file, with the current values or
 * with every value set to 20 when resetPropability is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class propabilityTest : MonoBehaviour {

	[System.Serializable]
	public class Events{
		public string nazwa;
		public float wartosc;
		public bool wylosowane;
	}

	private bool window;
	private Rect windowRect;
	private Vector2 scrollPosition;
	public bool resetPropability;

	public List<Events> eventTable = new List<Events>();
	string eventsSum = string.Empty;
	
	void Awake () {
		string filename = "events";
		FileInfo theSourceFile = null;
		// The lines are read through this file under the project data folder.
		theSourceFile = new FileInfo(Application.dataPath + "/Resources/events.txt");
		
		TextAsset asset = (TextAsset)Resources.Load(filename, typeof(TextAsset));				//wczytaj prefab zawieraj¹cy eventy
		StreamReader reader = theSourceFile.OpenText();											//przypisz 
		string text = null;		
		
		// If Resources holds no events asset, Awake returns before Clear, so eventTable keeps its
		// inspector contents.
		if(asset == null) { Debug.Log("File not found"); return; }
		
		eventTable.Clear(); 																			//wyczyœæ listê
		while(true){																			//czytaj plik .txt tak d³ugo, a¿ tam pustka
			text = reader.ReadLine();															// czytaj plik
			if(text != null){																	// wczytaj
				// Each line needs a name, one space and a number: a line ending in 35 gives
				// wartosc 35.
				string[] words = text.Split(' ');												// zrozum 
				Events ev = new Events();
				ev.nazwa = words[0];
				ev.wartosc = float.Parse(words[1]);
				
				eventTable.Add(ev);	
			}
			else break;
		}
			
			
		
		reader.Close();
	}

	void OnApplicationQuit() {

		if(!resetPropability){
		Debug.Log("saved to file events.txt");
		save();
	}
	if(resetPropability)
	    reset();
	}
	
	void OnGUI () {
		if(GUI.Button(new Rect(Screen.width-300 , 0 , 100 , 40), "End turn")){
			if(window){
				window = false;
				for (int i = 0; i < eventTable.Count; i++)										//petla po spisie wylosowanych zdarzen
					eventTable[i].wylosowane = false;
				eventsSum = string.Empty;
			}
			
			else{
				window = true;
				drawEvents();
				// eventsSum is built once per opening, with one drawn name per line.
				for (int i = 0; i < eventTable.Count; i++)										//petla po spisie wylosowanych zdarzen
					if(eventTable[i].wylosowane == true)	
						eventsSum += eventTable[i].nazwa+"\n";	
			}
		}
		if(window)
			windowRect = GUI.Window(0,new Rect(Screen.width/2 - windowRect.width/2, Screen.height/2 - windowRect.height/2, 400 , 400),turn,"turn summary");
	}
	
	void turn(int windowID){
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(350), GUILayout.Height(600));
		GUILayout.Label(eventsSum);
		GUILayout.EndScrollView();	
	}
	
	void drawEvents(){
		for (int i = 0; i < eventTable.Count; i++)					//petla po spisie zdarzen
			if(eventTable[i].wartosc > Random.Range(0,100f))		//jeœli szansa jest wiêksza od liczby z przedzia³u 0 do 100 (100 to 100% szansy)	
				eventTable[i].wylosowane = true;
	}
	
	void save(){
		string[] save = new string[eventTable.Count];
		for(int i =0; i < eventTable.Count; i++){
			// The f2 format keeps two decimals, so 12.345 is written as 12.35.
			save[i] = eventTable[i].nazwa + " " + eventTable[i].wartosc.ToString("f2");
		}
		File.WriteAllLines(Application.dataPath + "/Resources/events.txt",save);
	}
	void reset(){
		string[] save = new string[eventTable.Count];
		for(int i =0; i < eventTable.Count; i++){
			// Resetting writes 20 for every event and drops the stored values.
			save[i] = eventTable[i].nazwa + " " + 20;
		}
		File.WriteAllLines(Application.dataPath + "/Resources/events.txt",save);
	}
}
