/*
 * Loads per-country first-name and surname pools from Data/workers.xml in a coroutine started on
 * Awake. It then generates random candidate project managers and engineers from those pools, each
 * with a country (the default about 80% of the time), an age, skills and a salary derived from
 * them. The candidate lists and the hired lists are public state shared with other scripts. payday
 * walks the hired lists, re-rolls an engineer's salary when their experience tier changes, and
 * totals the wage bill that getWorkersSalary returns. Every draw must wait for the XML to load,
 * because it looks names up in the table the coroutine fills.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Linq;

public class WorkersGeneration : MonoBehaviour {

	WWW workersXML;
	public ProjectManager[] projectManagersTemp;

	public bool on;

	public static WorkersGeneration instance;

	/// <summary>
	/// Maps each country's name attribute from the XML to its CountryDatabase of names and
	/// surnames; it is filled once by getWorkersNames.
	/// </summary>
	Hashtable workersDatabase = new Hashtable();

	public List<ProjectManager> projectManagers = new List<ProjectManager>();
	public List<Engineer> engineers = new List<Engineer>();

	public List<ProjectManager> hiredProjectManagers = new List<ProjectManager>();
	public List<Engineer> hiredEngineers = new List<Engineer>();
	
	public List<string> countries = new List<string>();
	List<string> countriesWithoutDefault = new List<string>();

	/// <summary>
	/// Must match a country name attribute in the XML exactly, or the table lookup gives null and
	/// name drawing throws.
	/// </summary>
	public string defaultCountry = "USA";

	int salary_engineers = 0;
	int salary_PM = 0;
	int salary = 0;

	void Awake() {
		instance = this;
		StartCoroutine(getWorkersNames());
	}

	public int getWorkersSalary() {
		return salary;
	}

	void Update () {
	}

	[ContextMenu("Get workers")]
	IEnumerator getWorkersNames() {

		string path = "/Data/workers.xml";
		
		workersXML = new WWW("file://" + Application.dataPath + path);
		yield return workersXML;
		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(workersXML.text);
		
		// Takes the second top-level node as root, so the file should start with a declaration
		// before the root element; the as-cast gives null if that node is not an element.
		XmlElement Root = doc.FirstChild.NextSibling as XmlElement;

		XmlNodeList nodes = Root.ChildNodes;

		// Each root child is one country: its name attribute is the key, and its name and surname
		// children fill the pools; other child elements are ignored.
		for (int i = 0; i < nodes.Count; i++) {			
			CountryDatabase tempWorkers = new CountryDatabase();
			tempWorkers.names = new List<string>();
			tempWorkers.surnames = new List<string>();

			XmlNodeList names = nodes[i].ChildNodes;

			for (int j = 0; j < names.Count; j++) {
				if (names[j].Name == "name") {
					tempWorkers.names.Add(names[j].InnerText);
				} else if (names[j].Name == "surname") {
					tempWorkers.surnames.Add(names[j].InnerText);
				}
			}

			// Hashtable.Add throws on a repeated key, so each country name may appear only once in
			// the file.
			workersDatabase.Add(nodes[i].Attributes["name"].Value, tempWorkers);
			countries.Add(nodes[i].Attributes["name"].Value);
		}

		projectManagers.Clear();
		engineers.Clear();

		// Drawing 26 managers lets the 20 taken from index 3 onward (3 to 22) exist.
		drawProjectManagers(26, false);
		drawEngineers(100);

	}

	/// <summary>
	/// Generates numberOfWorkers managers into projectManagersTemp and sorts them by skill sum. It
	/// then either appends 20 of them (yearCut false) or refills slots of an existing 20-entry list
	/// (yearCut true).
	/// </summary>
	void drawProjectManagers(int numberOfWorkers, bool yearCut) {

		projectManagersTemp = new ProjectManager[numberOfWorkers];

		int temp = 0;

		for (int i = 0; i < countries.Count; i++) {
			if (defaultCountry != countries[i]) {
				countriesWithoutDefault.Add(countries[i]);
			}
		}

		for (int i = 0; i < numberOfWorkers; i++) {
			ProjectManager tempEmployee = new ProjectManager();
			
			// Integer Range excludes its maximum, so temp runs from 0 to 100; 81 of those 101
			// values pick the default country.
			temp = UnityEngine.Random.Range(0, 101);

			if (temp <= 80) {
				// The key as written in the XML, as engineers use it; it is uppercased after the
				// lookup below.
				tempEmployee.country = defaultCountry;
			} else {
				temp = UnityEngine.Random.Range(0, countriesWithoutDefault.Count);
				tempEmployee.country = countriesWithoutDefault[temp];
			}

			// A country with an empty pool makes the index-0 lookups below throw, since Range(0,
			// 0) returns 0.
			CountryDatabase database = (CountryDatabase)workersDatabase[tempEmployee.country];

			tempEmployee.country = tempEmployee.country.ToUpper();

			temp = UnityEngine.Random.Range(0, database.names.Count);
			tempEmployee.name = database.names[temp];

			temp = UnityEngine.Random.Range(0, database.surnames.Count);
			tempEmployee.surname = database.surnames[temp];
			
			temp = UnityEngine.Random.Range(28, 61);
			tempEmployee.age = temp;
			
			temp = UnityEngine.Random.Range(1, 5);
			tempEmployee.engineering = temp;
			
			temp = UnityEngine.Random.Range(1, 5);
			tempEmployee.administration = temp;
			
			temp = UnityEngine.Random.Range(1, 5);
			tempEmployee.finance = temp;

			float percentageBonus = 0;

			if (tempEmployee.age < 40) {
				percentageBonus = 0.02f;
			} else if (tempEmployee.age >= 40 && tempEmployee.age < 50) {
				percentageBonus = 0.08f;
			} else {
				percentageBonus = 0.15f;
			}

			// Pays 780 per skill point plus a small age bonus. For example, skills 2, 3 and 1 at
			// age 45 with a roll of 250 give 780 * 6 + 250 * 0.08 = 4700; the bonus adds at most
			// 60.
			tempEmployee.salary = (int)(780 * (tempEmployee.engineering + tempEmployee.administration + tempEmployee.finance) + UnityEngine.Random.Range(100f, 400f) * percentageBonus);
			
			projectManagersTemp[i] = tempEmployee;
		}
		
		ProjectManager swap = new ProjectManager();
		
		// Bubble sort, ascending by engineering + administration + finance, so index 0 holds the
		// weakest manager; ties keep their order.
		for (int i = 1; i < numberOfWorkers; i++)
		{
			for (int j = 0; j < numberOfWorkers - 1; j++)
			{
				if (projectManagersTemp[j].administration + projectManagersTemp[j].engineering + projectManagersTemp[j].finance > projectManagersTemp[j+1].administration + projectManagersTemp[j+1].engineering + projectManagersTemp[j+1].finance)
				{
					swap = projectManagersTemp[j];
					projectManagersTemp[j] = projectManagersTemp[j+1];
					projectManagersTemp[j+1] = swap;
				}
			}
		}

		// Needs projectManagers to already hold at least 20 entries. Slots whose salary is 0 take
		// the lowest-skill candidates in order, at most 9 of them.
		if (yearCut) {
			int refilled = 0;
			
			for (int i = 0; i < 20; i++) {
				if (projectManagers[i].salary == 0) {
					if (refilled < 9) {
						projectManagers[i] = projectManagersTemp[refilled];
						refilled++;
					}
				}
			}
			
			// With fewer than 9 refills, candidates refilled + 3 through 12 overwrite random slots
			// among the first 20; the same slot can be hit twice.
			if (refilled < 9) {
				for (int i = refilled; i < 10; i++) {
					temp = UnityEngine.Random.Range(0, 20);
					projectManagers[temp] = projectManagersTemp[i+3];
				}
			}
		} else {
			// Skips the three lowest candidates and, with 26 drawn, the three highest; this needs
			// numberOfWorkers to be at least 23.
			for (int i = 0; i < 20; i++) {
				projectManagers.Add(projectManagersTemp[i + 3]);
			}
		}
		
	}

	/// <summary>
	/// Changes one random skill of the manager at workerID in place and returns that same object. A
	/// roll of 0–40 raises engineering, finance or administration (equal odds) up to a cap of 5. A
	/// roll of 81–100 lowers one, not below 0, and 41–80 changes nothing. A skill already at its
	/// limit stays as it is. An index at or past the length returns null.
	/// </summary>
	public ProjectManager addPoints(ProjectManager[] workerDatabase, int workerID) {
		
		int rand = UnityEngine.Random.Range(0, 101);

		Debug.Log(rand);

		if (workerID >= workerDatabase.Length) {
			return null;
		}

		if (rand < 41) {
			rand = UnityEngine.Random.Range(0, 3);

			Debug.Log(rand);

			if (rand == 0 && workerDatabase[workerID].engineering < 5) {
				workerDatabase[workerID].engineering += 1;
			} else if (rand == 1 && workerDatabase[workerID].finance < 5) {
				workerDatabase[workerID].finance += 1;
			} else if (rand > 1 && workerDatabase[workerID].administration < 5) {
				workerDatabase[workerID].administration += 1;
			}

			return workerDatabase[workerID];
		} else if (rand > 80) {
			rand = UnityEngine.Random.Range(0, 3);

			Debug.Log(rand);

			if (rand == 0 && workerDatabase[workerID].engineering > 0) {
				workerDatabase[workerID].engineering -= 1;
			} else if (rand == 1 && workerDatabase[workerID].finance > 0) {
				workerDatabase[workerID].finance -= 1;
			} else if (rand > 1 && workerDatabase[workerID].administration > 0) {
				workerDatabase[workerID].administration -= 1;
			}

			return workerDatabase[workerID];
		}

		return workerDatabase[workerID];
	}

	/// <summary>
	/// Appends to engineers without clearing the list; countries and names are drawn as for
	/// managers.
	/// </summary>
	public void drawEngineers(int numberOfWorkers) {

		int temp = 0;

		for (int i = 0; i < countries.Count; i++) {
			if (defaultCountry != countries[i]) {
				countriesWithoutDefault.Add(countries[i]);
			}
		}

		for (int i = 0; i < numberOfWorkers; i++) {
			Engineer tempEmployee = new Engineer();
			
			temp = UnityEngine.Random.Range(0, 101);

			if (temp <= 80) {
				tempEmployee.country = defaultCountry;
			} else {
				temp = UnityEngine.Random.Range(0, countriesWithoutDefault.Count);
				tempEmployee.country = countriesWithoutDefault[temp];
			}

			CountryDatabase database = (CountryDatabase)workersDatabase[tempEmployee.country];

			tempEmployee.country = tempEmployee.country.ToUpper();

			temp = UnityEngine.Random.Range(0, database.names.Count);
			tempEmployee.name = database.names[temp];

			temp = UnityEngine.Random.Range(0, database.surnames.Count);
			tempEmployee.surname = database.surnames[temp];
			
			temp = UnityEngine.Random.Range(28, 61);
			tempEmployee.age = temp;
			
			temp = UnityEngine.Random.Range(1, 4);
			tempEmployee.skill = temp;
			
			// experience stores the turn of generation, and tiers come from turns elapsed since
			// then; GameState.instance must exist here.
			tempEmployee.experience = GameState.instance.TurnCount();

			tempEmployee.AssignedProject = 999;

			int defaultSalary = 0;

			// Tiers by elapsed turns: under 4 gives 50/0.5, 4–9 gives 75/0.75, 10–59 gives 100/1,
			// 60–119 gives 125/1.25, and 120 or more gives 150/1.5.
			if (getTurnCount() - tempEmployee.experience < 4) {
				defaultSalary = 50;
				tempEmployee.modifier = 0.5f;
			} else if (getTurnCount() - tempEmployee.experience > 3 && GameState.instance.TurnCount() - tempEmployee.experience < 10) {
				defaultSalary = 75;
				tempEmployee.modifier = 0.75f;
			} else if (getTurnCount() - tempEmployee.experience > 9 && GameState.instance.TurnCount() - tempEmployee.experience < 60) {
				defaultSalary = 100;
				tempEmployee.modifier = 1;
			} else if (getTurnCount() - tempEmployee.experience > 59 && GameState.instance.TurnCount() - tempEmployee.experience < 120) {
				defaultSalary = 125;
				tempEmployee.modifier = 1.25f;
			} else if (getTurnCount() - tempEmployee.experience > 119) {
				defaultSalary = 150;
				tempEmployee.modifier = 1.5f;
			}

			// Base pay depends on skill (1 to 3) and tier, scaled by a random factor whose spread
			// narrows as the tier rises. Skill 2 in tier 100 gives 4000 * 0.9–1.1, about 3600 to
			// 4400.
			if (tempEmployee.skill == 1) {
				switch (defaultSalary) {
				case 50:
					tempEmployee.salary = (int)(1000 * UnityEngine.Random.Range(0.8f, 1.2f));
					break;
				case 75:
					tempEmployee.salary = (int)(1500 * UnityEngine.Random.Range(0.85f, 1.15f));
					break;
				case 100:
					tempEmployee.salary = (int)(2000 * UnityEngine.Random.Range(0.9f, 1.1f));
					break;
				case 125:
					tempEmployee.salary = (int)(2500 * UnityEngine.Random.Range(0.9f, 1.1f));
					break;
				case 150:
					tempEmployee.salary = (int)(3000 * UnityEngine.Random.Range(0.95f, 1.05f));
					break;
				}
			} else if (tempEmployee.skill == 2) {
				switch (defaultSalary) {
				case 50:
					tempEmployee.salary = (int)(2000 * UnityEngine.Random.Range(0.8f, 1.2f));
					break;
				case 75:
					tempEmployee.salary = (int)(3500 * UnityEngine.Random.Range(0.85f, 1.15f));
					break;
				case 100:
					tempEmployee.salary = (int)(4000 * UnityEngine.Random.Range(0.9f, 1.1f));
					break;
				case 125:
					tempEmployee.salary = (int)(6500 * UnityEngine.Random.Range(0.9f, 1.1f));
					break;
				case 150:
					tempEmployee.salary = (int)(8000 * UnityEngine.Random.Range(0.95f, 1.05f));
					break;
				}
			} else if (tempEmployee.skill == 3) {
				switch (defaultSalary) {
				case 50:
					tempEmployee.salary = (int)(3000 * UnityEngine.Random.Range(0.8f, 1.2f));
					break;
				case 75:
					tempEmployee.salary = (int)(5000 * UnityEngine.Random.Range(0.85f, 1.15f));
					break;
				case 100:
					tempEmployee.salary = (int)(6000 * UnityEngine.Random.Range(0.9f, 1.1f));
					break;
				case 125:
					tempEmployee.salary = (int)(8000 * UnityEngine.Random.Range(0.9f, 1.1f));
					break;
				case 150:
					tempEmployee.salary = (int)(10000 * UnityEngine.Random.Range(0.95f, 1.05f));
					break;
				}
			}

			engineers.Add(tempEmployee);
		}
	}
	
	/// <summary>
	/// Recomputes the tier with drawEngineers' boundaries. If the stored modifier already equals
	/// that tier's value, the worker is returned untouched, so salary is re-rolled only when the
	/// tier changes. For example, an engineer generated on turn 5 has 4 elapsed turns on turn 9,
	/// giving tier 75: the modifier becomes 0.75 and a skill-1 salary is rolled from 1500 *
	/// 0.85–1.15.
	/// </summary>
	Engineer addExperienceToEngineer(Engineer worker) {
		int defaultSalary = 0;
		
		if (GameState.instance.TurnCount() - worker.experience < 4) {
			defaultSalary = 50;
			if (worker.modifier == 0.5f) {
				return worker;
			} else {
				worker.modifier = 0.5f;
			}
		} else if (GameState.instance.TurnCount() - worker.experience > 3 && GameState.instance.TurnCount() - worker.experience < 10) {
			defaultSalary = 75;
			if (worker.modifier == 0.75f) {
				return worker;
			} else {
				worker.modifier = 0.75f;
			}
		} else if (GameState.instance.TurnCount() - worker.experience > 9 && GameState.instance.TurnCount() - worker.experience < 60) {
			defaultSalary = 100;
			if (worker.modifier == 1) {
				return worker;
			} else {
				worker.modifier = 1;
			}
		} else if (GameState.instance.TurnCount() - worker.experience > 59 && GameState.instance.TurnCount() - worker.experience < 120) {
			defaultSalary = 125;
			if (worker.modifier == 1.25f) {
				return worker;
			} else {
				worker.modifier = 1.25f;
			}
		} else if (GameState.instance.TurnCount() - worker.experience > 119) {
			defaultSalary = 150;
			if (worker.modifier == 1.5f) {
				return worker;
			} else {
				worker.modifier = 1.5f;
			}
		}

		if (worker.skill == 1) {
			switch (defaultSalary) {
			case 50:
				worker.salary = (int)(1000 * UnityEngine.Random.Range(0.8f, 1.2f));
				break;
			case 75:
				worker.salary = (int)(1500 * UnityEngine.Random.Range(0.85f, 1.15f));
				break;
			case 100:
				worker.salary = (int)(2000 * UnityEngine.Random.Range(0.9f, 1.1f));
				break;
			case 125:
				worker.salary = (int)(2500 * UnityEngine.Random.Range(0.9f, 1.1f));
				break;
			case 150:
				worker.salary = (int)(3000 * UnityEngine.Random.Range(0.95f, 1.05f));
				break;
			}
		} else if (worker.skill == 2) {
			switch (defaultSalary) {
			case 50:
				worker.salary = (int)(2000 * UnityEngine.Random.Range(0.8f, 1.2f));
				break;
			case 75:
				worker.salary = (int)(3500 * UnityEngine.Random.Range(0.85f, 1.15f));
				break;
			case 100:
				worker.salary = (int)(4000 * UnityEngine.Random.Range(0.9f, 1.1f));
				break;
			case 125:
				worker.salary = (int)(6500 * UnityEngine.Random.Range(0.9f, 1.1f));
				break;
			case 150:
				worker.salary = (int)(8000 * UnityEngine.Random.Range(0.95f, 1.05f));
				break;
			}
		} else if (worker.skill == 3) {
			switch (defaultSalary) {
			case 50:
				worker.salary = (int)(3000 * UnityEngine.Random.Range(0.8f, 1.2f));
				break;
			case 75:
				worker.salary = (int)(5000 * UnityEngine.Random.Range(0.85f, 1.15f));
				break;
			case 100:
				worker.salary = (int)(6000 * UnityEngine.Random.Range(0.9f, 1.1f));
				break;
			case 125:
				worker.salary = (int)(8000 * UnityEngine.Random.Range(0.9f, 1.1f));
				break;
			case 150:
				worker.salary = (int)(10000 * UnityEngine.Random.Range(0.95f, 1.05f));
				break;
			}
		}
		
		return worker;
	}

	/// <summary>
	/// Updates every hired engineer's tier first, so the total uses any new salaries. It then adds
	/// engineer salaries, manager salaries and educationCosts, and keeps the sum in salary; an
	/// empty roster gives 0.
	/// </summary>
	public int payday() {
		salary_PM = 0;
		salary_engineers = 0;

		for (int i = 0; i < hiredEngineers.Count; i++) {
			addExperienceToEngineer(hiredEngineers[i]);
		}
	
		for (int i = 0; i < hiredEngineers.Count; i++) {
			salary_engineers += hiredEngineers[i].salary;
		}

		for (int i = 0; i < hiredProjectManagers.Count; i++) {
			salary_PM += hiredProjectManagers[i].salary;
			salary_PM += hiredProjectManagers[i].educationCosts;
		}

		salary = salary_PM + salary_engineers;

		return salary;
	}

	/// <summary>
	/// Unity's bool conversion is false when the instance is missing or destroyed, so this returns
	/// 0 instead of throwing.
	/// </summary>
	int getTurnCount() {
		if (GameState.instance) {
			return GameState.instance.TurnCount();
		} else {
			return 0;
		}
	}

	public int GetAllWorkersHired() {
		return hiredEngineers.Count + hiredProjectManagers.Count;
	}

	public class Person {
		public string name;
		public string surname;
		public string country;
		public int age;
		public int salary;
		public bool busy;
		public int banned;
	}
	
	[System.Serializable]
	public class Engineer : Person {
		public int skill;
		public int experience;
		public float modifier;
		public int AssignedProject;
		public int PreviousProject = -1;
	}

	[System.Serializable]
	public class ProjectManager : Person {
		public int engineering;
		public int administration;
		public int finance;
		public bool lerningEngineering;
		public bool lerningAdministration;
		public bool lerningFinance;
		public int educationCosts;
		public int toNextEngineering = -1;
		public int toNextAdministration = -1;
		public int toNextFinance = -1;

		public bool isLerning() {
			return lerningFinance || lerningEngineering || lerningAdministration;
		}
	}

	class CountryDatabase {
		public List<string> names;
		public List<string> surnames;
	}
	
}
