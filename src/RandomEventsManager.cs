/*
 * Runs the random event rounds: after the summary panel closes, it draws zero to two events from
 * Language.instance.eventTable, keeps those whose conditions hold, and queues them in eventsToShow
 * for the events panel. The effect methods always work on eventsToShow[0], so GetRandomEvent must
 * have queued an event before any of them runs. Applying an answer changes game state and fills
 * generatedData with values such as costs, numbers and names. Labels then read those values in
 * order through getGeneratedData, which advances dataCounter. OnClosedEventPanel drops the front
 * event and shows the next one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomEventsManager : MonoBehaviour 
{

	/// <summary>
	/// The coroutine polls this object and starts the round only once it is inactive.
	/// </summary>
	public GameObject summaryPanel;

	/// <summary>
	/// Scratch slot for the effect ID being handled by CheckEffects or costsEffect; nothing reads
	/// it between calls.
	/// </summary>
	private EffectID tempEffectTab;

	/// <summary>
	/// Set in Awake; other scripts reach the manager through it.
	/// </summary>
	public static RandomEventsManager instance;

	[System.Serializable]
	public class EffectID
	{
		/// <summary>
		/// In the shown effect code, id 1 marks an entry whose effect holds a value (a "min-max"
		/// range, a plain number or a bracketed token), and id 0 marks an entry that triggers
		/// picking a building or an engineer.
		/// </summary>
		public int id;
		public string effect;
	}

	[System.Serializable]
	public class EventEffect
	{
		/// <summary>
		/// Compared against the EffectType values in CheckEffects; a type with no matching case
		/// does nothing.
		/// </summary>
		public int type;
		public string text;
		public EffectID[] effectID;
	}
	
	[System.Serializable]
	public class EventAnswer
	{
		public int id;
		public string text;
		public EventEffect[] effects;
	}
	
	[System.Serializable]
	public class EventCondidtion
	{
		/// <summary>
		/// Compared against ConditionType; for the checked types, value must parse as an int or
		/// int.Parse throws.
		/// </summary>
		public int id;
		public string value;
	}
	
	[System.Serializable]
	public class RandomEvent
	{
		public int id;
		public string title;
		public string text;
		public EventAnswer[] answers;
		public EventCondidtion[] conditions;
		/// <summary>
		/// A relative weight in ChooseRandomEvents, not a percentage.
		/// </summary>
		public int probability;
		/// <summary>
		/// 0 removes the event from eventTable once it is drawn, so it can't come up in a later
		/// round.
		/// </summary>
		public int repeat;
	}
	public enum EffectType
	{
		PRESITGE = 0,
		COSTS = 1,
		NUMBER_OF_OFFERS = 2,
		WORKER_RESIGN = 3,
		CHANGE_TIME_OF_RESEARCH = 4,
		CHANGE_TIME_OF_BUILD = 5,
		DELAY_IN_PAYMENT_CONTRACT = 6,
		MONEY_BLOCKED = 7,
		MISSION_BLOCKED = 8,
		NO_OFFER_FROM_NSAAO = 9,
		OFFERS = 10,
		BUILDING_BLOCED = 11,
		WORKER_BLOCKED = 12,
		COMPANY_COMPETITION_RESEARCH = 13,
		COMPANY_COMPETITION_PRESTIGE = 14,
		MONTHLY_COST_BUILDINGS = 15,
		CEMENTARY = 16
	}
	public enum ConditionType
	{
		MIN_COMANY_YEARS = 0,
		CONTRACTS = 1,
		MIN_PRESTIGE = 2,
		OPEN_PROGRAMS = 3,
		PLANNED_MISSION = 4,
		ACTIVE_MISSION = 5,
		BUILDING_UNDERCONSTRACTION = 6,
		WORK_ASSEMBLY = 7,
		PLANNED_START = 8,
		ASTRONAUT_EXP = 9,
		RESEARCH = 10,
		PROJECT_MANAGER_LEVEL = 11,
		QUALIFIED_ASTRONAUT = 12,
		HAVING_BUILDING = 13,
		RANDOM_EVENTS = 14,
		COMPANY_IN_USA = 15,
		NUMBER_OF_WORKERS = 16
	}

	/// <summary>
	/// Queue of drawn events; index 0 is the one on screen and the one the effect methods touch.
	/// </summary>
	public List<RandomEvent> eventsToShow = new List<RandomEvent>();

	/// <summary>
	/// Events that passed their conditions this round; drawn events are taken out, so one round
	/// can't draw the same event twice.
	/// </summary>
	public List<RandomEvent> activeEvents = new List<RandomEvent>();

	/// <summary>
	/// -1 means no answer has been set; nothing in this class resets it, so a value set by
	/// SetAnswer stays for later events.
	/// </summary>
	private int selectedAnswer = -1;

	void Awake()
	{
		instance = this;
	}
	public void SetAnswer(int i)
	{
		selectedAnswer = i;
	}

	
	[ContextMenu("Pick Events Debug")]
	public void GetRandomEvent()
	{
		
		// No new round starts while an event is already showing.
		if (!NGUIManager.GetInstance().isEventActive())
		{
			
			StartCoroutine(WaitForSummaryToClose());
		}
	}
	
	IEnumerator WaitForSummaryToClose()
	{
		// Checks once per frame until the summary panel is hidden.
		while (summaryPanel.activeSelf)
			yield return new WaitForEndOfFrame();
		
		// Values from the previous round are dropped, so label indexes start again at 0.
		generatedData.Clear();
		indexData.Clear();
		resetDataCounter();
		
		eventsToShow.Clear();
		activeEvents.Clear();
		
		
		float tempRand = UnityEngine.Random.value;
		
		// Worked split: a roll below 0.083 gives 2 events (about 8.3%), 0.083 up to 0.583 gives 1
		// (50%), and anything higher gives none (about 41.7%).
		int eventsNumber;
		if (tempRand < 0.083f)
			eventsNumber = 2;
		else if (tempRand < 0.583f)
			eventsNumber = 1;
		else
			eventsNumber = 0;
		
		if (eventsNumber > 0)
		{
			CheckCondidtions();
			
			// If no event passes, nothing is shown even when the roll asked for events.
			if (activeEvents.Count > 0)
			{
				ChooseRandomEvents(eventsNumber);
				ShowEventPanel();
			}
		}
	}
	
	/// <summary>
	/// An event passes only when every one of its conditions is counted. Only the year, prestige
	/// and worker cases can count, so an event with any other condition type never passes, while an
	/// event with no conditions always does. Example: 30 turns give 30 / 12 = 2 years, which fails
	/// a value of "3".
	/// </summary>
	void CheckCondidtions()
	{
		int count = 0;
		for(int i = 0; i < Language.instance.eventTable.Count;i++)
		{
			count = 0;
			for(int j = 0; j < Language.instance.eventTable[i].conditions.Length; j++)
			{
				switch (Language.instance.eventTable[i].conditions[j].id)
				{
				case (int)ConditionType.MIN_COMANY_YEARS:
					int years = GameState.instance.TurnCount() / 12;
					if (years >= int.Parse(Language.instance.eventTable[i].conditions[j].value))
						count++;
					break;
				case (int)ConditionType.CONTRACTS:
					break;
				case (int)ConditionType.MIN_PRESTIGE:
					int totalPrestige = GameState.instance.GetTotalPrestige();
					if (totalPrestige >= int.Parse(Language.instance.eventTable[i].conditions[j].value))
						count++;
					break;
				case (int)ConditionType.OPEN_PROGRAMS:
					break;
				case (int)ConditionType.PLANNED_MISSION:
					break;
				case (int)ConditionType.ACTIVE_MISSION:
					break;
				case (int)ConditionType.BUILDING_UNDERCONSTRACTION:
					break;
				case (int)ConditionType.WORK_ASSEMBLY:
					break;
				case (int)ConditionType.PLANNED_START:
					break;
				case (int)ConditionType.ASTRONAUT_EXP:
					break;
				case (int)ConditionType.RESEARCH:
					break;
				case (int)ConditionType.PROJECT_MANAGER_LEVEL:
					break;
				case (int)ConditionType.QUALIFIED_ASTRONAUT:
					break;
				case (int)ConditionType.HAVING_BUILDING:
					break;
				case (int)ConditionType.RANDOM_EVENTS:
					break;
				case (int)ConditionType.COMPANY_IN_USA:
					break;
				case (int)ConditionType.NUMBER_OF_WORKERS:
					int tempWorkerNumber = WorkersGeneration.instance.GetAllWorkersHired();
					if (tempWorkerNumber >= int.Parse(Language.instance.eventTable[i].conditions[j].value))
						count++;
					break;
					
				default:
					
					break;
				}
			}
			
			if (count == Language.instance.eventTable[i].conditions.Length)
				activeEvents.Add(Language.instance.eventTable[i]);
		}
	}
	/// <summary>
	/// When the event text holds [X], this looks through every answer's effects whose text also
	/// holds [X]. For each id 1 entry with the employee token, it queues 0.7 × workers × 50 for the
	/// description label; for example, 10 workers give 350.
	/// </summary>
	public void CheckQuestionText()
	{
		//UI QUESTION
		if (Language.getText(RandomEventsManager.instance.eventsToShow[0].text).Contains("[X]"))
		{
			for (int i = 0; i < eventsToShow[0].answers.Length; i++)
			{
				for(int j = 0; j < eventsToShow[0].answers[i].effects.Length; j++)
				{
					if (Language.getText(instance.eventsToShow[0].answers[i].effects[j].text).Contains("[X]"))
					{
						for(int id = 0; id < eventsToShow[0].answers[i].effects[j].effectID.Length; id++)
						{
							//SET TO UILABEL
							if (eventsToShow[0].answers[i].effects[j].effectID[id].id == 1)
							{
								if (eventsToShow[0].answers[i].effects[j].effectID[id].effect == "[NUMBER_OF_EMPLOYEES_70_x_5]")
								{
									int tempValue = (int)(0.7 * WorkersGeneration.instance.GetAllWorkersHired() * 50d);
									addData(tempValue.ToString(), NGUIEventsPanel.instance.label_description);	
								}	
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// indexData runs in step with generatedData, while dataCounter is the read position in
	/// generatedData.
	/// </summary>
	[SerializeField]
	List<int> indexData = new List<int>();
	[SerializeField]
	List<string> generatedData = new List<string>();
	[SerializeField]
	int dataCounter;
	
	/// <summary>
	/// Appends the value and points the label at its position. For example, the third call gives
	/// the label index 2, so labels must read values in the order they were added.
	/// </summary>
	void addData(string data, UILabel label)
	{
		generatedData.Add (data);
		label.GetComponent<LocalizationDynamicLabel>().index = indexData.Count;
		indexData.Add (indexData.Count);
	}
	
	public int generatedDataLength()
	{
		return generatedData.Count;
	}
	
	/// <summary>
	/// key is not used; values come back in insertion order, and once they run out each call
	/// returns the "Ups!" text.
	/// </summary>
	public string getGeneratedData(string key)
	{
		if (generatedData.Count == 0 || dataCounter >= generatedData.Count)
			return "Ups!";
		string temp = generatedData[dataCounter];
		dataCounter++;
		return temp; 
	}
	
	/// <summary>
	/// No bounds check: an index past the end throws.
	/// </summary>
	public string getGeneratedDataIndex(int index)
	{
		return generatedData[index];
	}
	
	
	public void resetDataCounter()
	{
		dataCounter = 0;
	}
	
	/// <summary>
	/// Removes the entries already read (the first dataCounter of them) and rewinds the counter.
	/// For example, with 3 values of which 2 were read, one value is left, now at position 0.
	/// </summary>
	public void removeGeneratedData()
	{
		
		for (int i = 0; i < dataCounter; i++)
		{
			generatedData.RemoveAt(0);
			indexData.RemoveAt(0);
		}
		resetDataCounter();
	}

	/// <summary>
	/// The weights are summed again on every draw because a drawn event leaves activeEvents. If the
	/// first draw empties the list, the second draw's loop has nothing to pick.
	/// </summary>
	void ChooseRandomEvents(int eventsNumber)
	{
		for ( int i = 0; i < eventsNumber; i++)
		{
			int totalProbabilities = 0;
			int[] tempProbabilities = new int[activeEvents.Count];
			for (int j = 0; j < activeEvents.Count; j++)
			{
				totalProbabilities += activeEvents[j].probability;
				tempProbabilities[j] = activeEvents[j].probability;
			}
			
			// The roll lies in 1..total, so the first event's range is 1..p0. Example: probabilities
			// 3 and 5 give total 8; a roll of 1 to 3 picks the first event and 4 to 8 the second.
			int randomRoll = UnityEngine.Random.Range(1, totalProbabilities + 1);
			if (randomRoll == 0)
					randomRoll = 1;
			//elegir el rango de acuerdo ar num random que salio entre q la cantidad de probabilities y el temporal
			int cumulative = 0;
			for (int j = 0; j < tempProbabilities.Length; j++)
			{
				cumulative += tempProbabilities[j];
				if (randomRoll <= cumulative)
				{
					// Removing it from eventTable only affects later rounds; the event is still
					// shown in this one.
					if (activeEvents[j].repeat == 0)//NO REPITE -> BORRARLO
					{
						Language.instance.eventTable.Remove(activeEvents[j]);
					}
					eventsToShow.Add(activeEvents[j]);
					activeEvents.Remove(activeEvents[j]);
					break;
				}
			}
		}
	}
	public void CheckEffectAnswer()
	{
		CheckEffectAfterAnswer();
	}
	/// <summary>
	/// Applies every effect of the selected answer, or of answer 0 if none was set; the local
	/// variable shadows the field.
	/// </summary>
	void CheckEffectAfterAnswer()
	{
		int selectedAnswer = 0;
		if (this.selectedAnswer != -1)
			selectedAnswer = this.selectedAnswer;
		
		for (int i = 0; i < eventsToShow[0].answers[selectedAnswer].effects.Length; i++)
		{
			CheckEffects(0, i, selectedAnswer); 
		}
	}

	
	public void CheckEffectsAutomatic()
	{
		// An answer that an earlier event left set, and that this event does not have, falls back
		// to 0; an event with no answer has no effects.
		int selectedAnswer = 0;
		if (this.selectedAnswer != -1 && this.selectedAnswer < eventsToShow[0].answers.Length)
			selectedAnswer = this.selectedAnswer;
		
		for (int j = 0; eventsToShow[0].answers.Length > 0 && j < eventsToShow[0].answers[selectedAnswer].effects.Length; j++)
		{
			// Effects are applied only when the event has exactly one answer; with more answers
			// the loop runs but changes nothing.
			if (instance.eventsToShow[0].answers.Length == 1)
				CheckEffects(0, j, selectedAnswer); 	
		}
	}
	
	/// <summary>
	/// i is the event index (callers pass 0), j the effect index and answerID the answer. Cases
	/// that draw a value put it in generatedData for the effect's label and swap it into the stored
	/// text in place of the placeholder. Many types have no action.
	/// </summary>
	void CheckEffects(int i , int j, int answerID)
	{
		int randNum = 0;
		switch (this.eventsToShow[i].answers[answerID].effects[j].type)
		{
		
		case (int)EffectType.PRESITGE:
			// Example: an effect value of "5" with a multiplier of 2 adds 10 prestige.
			int tempPrestige = int.Parse(eventsToShow[i].answers[answerID].effects[j].effectID[0].effect) * GameState.instance.getPrestigeMultiplier();
			GameState.instance.AddEventsPrestige(tempPrestige);
			GameState.instance.UpdatePrestige();
			
			break;
		case (int)EffectType.COSTS:
			costsEffect(i,j,answerID);
			break;
		case (int)EffectType.NUMBER_OF_OFFERS:
			for (int id = 0; id < eventsToShow[i].answers[answerID].effects[j].effectID.Length; id++)
			{
				tempEffectTab = eventsToShow[i].answers[answerID].effects[j].effectID[id];
				
				if (tempEffectTab.id == 1)
				{// add effect value to dinamic label
					
					// Random.Range with ints excludes the upper bound, so "2-5" gives 2, 3 or 4;
					// because the split is on '-', neither bound can be negative.
					string temp = UnityEngine.Random.Range(int.Parse(tempEffectTab.effect.Split('-')[0]),int.Parse(tempEffectTab.effect.Split('-')[1])).ToString();
					addData(temp, NGUIEventsPanel.instance.lable_effect[j]);
					eventsToShow[i].answers[answerID].effects[j].text = eventsToShow[i].answers[answerID].effects[j].text.Replace("[X]",temp);
				}	
			}
			break;
		case (int)EffectType.WORKER_RESIGN:
			break;
		case (int)EffectType.CHANGE_TIME_OF_RESEARCH: 
			for (int id = 0; id < eventsToShow[i].answers[answerID].effects[j].effectID.Length; id++)
			{ 
				tempEffectTab = eventsToShow[i].answers[answerID].effects[j].effectID[id];
				
				if (tempEffectTab.id == 1)
				{// add effect value to dinamic label
					
					int minval = int.Parse(tempEffectTab.effect.Split('-')[0]);
					int maxval = int.Parse(tempEffectTab.effect.Split('-')[1]);
					string temp = UnityEngine.Random.Range(minval, maxval).ToString();
					addData(temp, NGUIEventsPanel.instance.lable_effect[j]);
					eventsToShow[i].answers[answerID].effects[j].text = eventsToShow[i].answers[answerID].effects[j].text.Replace("[X]",temp);
				}	
			}
			break;
		case (int)EffectType.CHANGE_TIME_OF_BUILD:
			for (int id = 0; id < eventsToShow[i].answers[answerID].effects[j].effectID.Length; id++)
			{
				tempEffectTab = eventsToShow[i].answers[answerID].effects[j].effectID[id];
				
				// The picked building's key is its name in upper case with underscores and any
				// "_&" removed. For example, "research & development" becomes
				// "RESEARCH_DEVELOPMENT". The key goes to the answer label, and the readable name
				// goes into the answer text.
				if (tempEffectTab.id == 0)
				{
					//UI building
					string buildingName = GameState.instance.buildingStatus[UnityEngine.Random.Range(0, GameState.instance.buildingStatus.Count)].name;
					string buildingKey = buildingName.ToUpper().Replace(' ', '_');
					if (buildingKey.Contains("&"))
						buildingKey = buildingKey.Replace("_&", string.Empty);
					
					addData(buildingKey, NGUIEventsPanel.instance.lable_answer[answerID]);
					eventsToShow[i].answers[answerID].text = eventsToShow[i].answers[answerID].text.Replace("[BUILDING]",buildingName);
				}
				if (tempEffectTab.id == 1)
				{
					//Effect Value 2
					int minval = int.Parse(tempEffectTab.effect.Split('-')[0]);
					int maxval = int.Parse(tempEffectTab.effect.Split('-')[1]);
					string temp = UnityEngine.Random.Range(minval, maxval).ToString();
					addData(temp, NGUIEventsPanel.instance.lable_effect[j]);
					eventsToShow[i].answers[answerID].effects[j].text = eventsToShow[i].answers[answerID].effects[j].text.Replace("[X]",temp);
				}	
			}
			break;
		case (int)EffectType.DELAY_IN_PAYMENT_CONTRACT:
			break;
		case (int)EffectType.MONEY_BLOCKED:
			for (int id = 0; id < eventsToShow[i].answers[answerID].effects[j].effectID.Length; id++)
			{
				tempEffectTab = eventsToShow[i].answers[answerID].effects[j].effectID[id];
				
				if (tempEffectTab.id == 1)
				{// add effect value to dinamic label
					
					int minval = int.Parse(tempEffectTab.effect.Split('-')[0]);
					int maxval = int.Parse(tempEffectTab.effect.Split('-')[1]);
					string temp = UnityEngine.Random.Range(minval, maxval).ToString();
					addData(temp, NGUIEventsPanel.instance.lable_effect[j]);
					// The same value is queued twice, first for the effect label and then for the
					// description, and it is read in that order.
					addData(temp, NGUIEventsPanel.instance.label_description);
					eventsToShow[i].answers[answerID].effects[j].text = eventsToShow[i].answers[answerID].effects[j].text.Replace("[X]",temp);
					eventsToShow[i].answers[answerID].text = eventsToShow[i].answers[answerID].text.Replace("[X]",temp);
				}	
			}
			break;
		case (int)EffectType.MISSION_BLOCKED:
			break;
		case (int)EffectType.NO_OFFER_FROM_NSAAO:
			break;
		case (int)EffectType.OFFERS:
			break;
		case (int)EffectType.WORKER_BLOCKED:
			for (int id = 0; id < eventsToShow[i].answers[answerID].effects[j].effectID.Length; id++)
			{
				tempEffectTab = eventsToShow[i].answers[answerID].effects[j].effectID[id];
				
				// The id 0 entry picks the engineer and leaves the index in randNum for the id 1
				// entry. If id 1 comes first, or there is no id 0 entry, the ban falls on engineer
				// 0.
				if (tempEffectTab.id == 0)
				{
					randNum = UnityEngine.Random.Range(0, WorkersGeneration.instance.hiredEngineers.Count);
					string engineer = WorkersGeneration.instance.hiredEngineers[randNum].name + " " + WorkersGeneration.instance.hiredEngineers[randNum].surname;
					addData(engineer, NGUIEventsPanel.instance.lable_effect[j]);
					eventsToShow[i].answers[answerID].effects[j].text = eventsToShow[i].answers[answerID].effects[j].text.Replace("[ENGINEER]", engineer);
				}
				if (tempEffectTab.id == 1)
				{
					int bannedTurns = int.Parse(tempEffectTab.effect);
					WorkersGeneration.instance.hiredEngineers[randNum].banned = bannedTurns;
					WorkersGeneration.instance.hiredEngineers[randNum].busy = true;
					// PreviousProject is written only when AssignedProject isn't 999; otherwise it
					// keeps its earlier value.
					if (WorkersGeneration.instance.hiredEngineers[randNum].AssignedProject != 999)
					{//save the current project and assign the  wait for completion
						WorkersGeneration.instance.hiredEngineers[randNum].PreviousProject = WorkersGeneration.instance.hiredEngineers[randNum].AssignedProject;
						WorkersGeneration.instance.hiredEngineers[randNum].AssignedProject = 900;
					}
				}	
				
			}
			break;
		case (int) EffectType.COMPANY_COMPETITION_RESEARCH:
			break;
		case (int) EffectType.COMPANY_COMPETITION_PRESTIGE:
			break;
		case (int) EffectType.MONTHLY_COST_BUILDINGS:
			break;
		case (int) EffectType.CEMENTARY:
			break;
		default:
			break;
		}
	}

	List<GameState.buildingsStatus> buildingBuilt = new List<GameState.buildingsStatus>();
	
	List<GameState.buildingsStatus> buildingUnderconstaction = new List<GameState.buildingsStatus>();
	
	/// <summary>
	/// Collects status 1 buildings, leaving out three named ones.
	/// </summary>
	void CheckBuildingsUnderconstraction()
	{
		buildingUnderconstaction.Clear();
		for (int i = 0; i < GameState.instance.buildingStatus.Count; i++)
		{
			if (GameState.instance.buildingStatus[i].status == 1 
				&& GameState.instance.buildingStatus[i].name != "cemetery" 
				&& GameState.instance.buildingStatus[i].name != "national space agency"
				&& GameState.instance.buildingStatus[i].name != "Kirchner Monument")
				buildingUnderconstaction.Add(GameState.instance.buildingStatus[i]); 
		}
	}
	
	/// <summary>
	/// Same filter as above, but for status 2 buildings; the cost tokens use this list.
	/// </summary>
	void CheckBuiltBuildings()
	{
		buildingBuilt.Clear();
		for (int i = 0; i < GameState.instance.buildingStatus.Count; i++)
		{
			if (GameState.instance.buildingStatus[i].status == 2 
				&& GameState.instance.buildingStatus[i].name != "cemetery"
				&& GameState.instance.buildingStatus[i].name != "national space agency"
				&& GameState.instance.buildingStatus[i].name != "Kirchner Monument")
				buildingBuilt.Add(GameState.instance.buildingStatus[i]); 
		}
	}
	/// <summary>
	/// Walks the effect IDs from last to first. Each id 1 entry charges GameState.Cost, always with
	/// 8 as the second argument, and queues the amount for a label. Example for
	/// [BUILDING_MONTH_COST_50]: a building with a monthly cost of 1000 is charged 500.
	/// </summary>
	void costsEffect(int i , int j, int answerID)
	{
		int plainCost;
		for (int id = eventsToShow[i].answers[answerID].effects[j].effectID.Length-1; id >= 0; id--)
		{
			tempEffectTab = eventsToShow[i].answers[answerID].effects[j].effectID[id];
			
			if (tempEffectTab.id == 1)
			{// add effect value to dinamic label
				
				if (eventsToShow[i].answers[answerID].effects[j].effectID[id].effect == "[BUILDING_MONTH_COST_50]")
				{
					CheckBuiltBuildings();
					// Needs at least one built building; with none, Range returns 0 and indexing
					// the empty list throws.
					int random = UnityEngine.Random.Range(0, buildingBuilt.Count);
					string buildingName = buildingBuilt[random].name;
					
					int intTempCost = (int)(buildingBuilt[random].monthlyCost * 0.5f);
					GameState.instance.Cost(intTempCost, 8);
					
					// The capitalized name goes into the event text, while the derived key goes to
					// the description label.
					buildingName = char.ToUpperInvariant(buildingName[0]) + buildingName.Substring(1);
					string buildingKey = buildingName.ToUpper().Replace(' ', '_');
					
					if (buildingKey.Contains("&"))
						buildingKey = buildingKey.Replace("_&", string.Empty);
					
					addData(buildingKey, NGUIEventsPanel.instance.label_description);
					addData(intTempCost.ToString(), NGUIEventsPanel.instance.lable_effect[0]);
					eventsToShow[i].text = eventsToShow[i].text.Replace("[BUILDING]",buildingName);
					eventsToShow[i].answers[answerID].effects[0].text = 
						eventsToShow[i].answers[answerID].effects[0].text.Replace("[X]",intTempCost.ToString());
					
				}
				else if (eventsToShow[i].answers[answerID].effects[j].effectID[id].effect == "[ALL_BUILDINGS_10]")
				{
					CheckBuiltBuildings();
					int tempCost = 0;
					for (int check = 0; check < buildingBuilt.Count; check++)
					{
						tempCost += buildingBuilt[check].monthlyCost;
					}
					// Example: monthly costs of 300 and 700 sum to 1000, so 100 is charged.
					tempCost = (int)(tempCost * 0.1f);
					GameState.instance.Cost(tempCost, 8);
					
					addData(tempCost.ToString(), NGUIEventsPanel.instance.lable_effect[0]);
					eventsToShow[i].answers[answerID].effects[0].text = eventsToShow[i].answers[answerID].effects[0].text.Replace("[X]",tempCost.ToString());
					
				}
				else if (eventsToShow[i].answers[answerID].effects[j].effectID[id].effect == "[BUILDINGS_MONTH_COST]")
				{
					CheckBuiltBuildings();
					int tempCost = 0;
					for (int check = 0; check < buildingBuilt.Count; check++)
					{
						tempCost += buildingBuilt[check].monthlyCost;
					}
					GameState.instance.Cost(tempCost, 8);
					
					addData(tempCost.ToString(), NGUIEventsPanel.instance.lable_effect[0]);
					eventsToShow[i].answers[answerID].effects[0].text = eventsToShow[i].answers[answerID].effects[0].text.Replace("[X]",tempCost.ToString());
				}	
				
				else if (eventsToShow[i].answers[answerID].effects[j].effectID[id].effect == "[NUMBER_OF_EMPLOYEES_70_x_5]")
				{
					// Example: 10 workers give 0.7 × 10 × 50 = 350.
					int tempCost = (int)(0.7 * WorkersGeneration.instance.GetAllWorkersHired() * 50d);
					GameState.instance.Cost(tempCost, 8);
					
					addData(tempCost.ToString(), NGUIEventsPanel.instance.lable_effect[j]);
					eventsToShow[i].answers[answerID].effects[j].text = eventsToShow[i].answers[answerID].effects[j].text.Replace("[X]",tempCost.ToString());
					
				}
				
				// A plain number is the cost itself; an empty value takes it from the first effect ID.
				else if (int.TryParse(eventsToShow[i].answers[answerID].effects[j].effectID[id].effect, out plainCost))
				{
					GameState.instance.Cost(plainCost, 8);
				}
				else if (eventsToShow[i].answers[answerID].effects[j].effectID[id].effect.Length == 0)
				{
					// Throws unless the first effect ID holds a plain number.
					GameState.instance.Cost(int.Parse(eventsToShow[i].answers[answerID].effects[j].effectID[0].effect), 8);
				}
				else
				{
					// Any other text charges a fixed 999999 and shows it on the first effect
					// label.
					int defaultCost = 999999;
					GameState.instance.Cost(defaultCost, 8);
					addData(defaultCost.ToString(), NGUIEventsPanel.instance.lable_effect[0]);
					eventsToShow[i].answers[answerID].effects[0].text = 
						eventsToShow[i].answers[answerID].effects[j].text.Replace("[X]",defaultCost.ToString());
				}
			}	
		}
	}

	/// <summary>
	/// Events drawn in the same round appear one after another, each when the previous panel
	/// closes.
	/// </summary>
	public void OnClosedEventPanel()
	{
		//remove from list and check next
		if (eventsToShow.Count > 0)
			eventsToShow.RemoveAt(0);
		if (eventsToShow.Count > 0)
			ShowEventPanel();
	}
	
	[ContextMenu("show Panel")]
	void ShowEventPanel()
	{
		NGUIManager.GetInstance().ShowRandomEvent();
	}
}
