/*
 * Holds a space-agency game's running state in one MonoBehaviour whose static instance is set in
 * Awake: turn count, money, score counters, buildings, a project manager per program, research in
 * progress, a bank loan and deposit, and timed events. Every money change goes through Cost or
 * Income, which update the money field, the money label, a per-category bankAccount total and this
 * turn's income or outcome; getMoney and GetTotalPrestige read numbers back by parsing label text.
 * Engineers are held in WorkersGeneration.instance.hiredEngineers; assignment methods call
 * BusyEngineersFirst and then take free engineers from the busy count onward, marking them busy
 * with an AssignedProject number, and 999 is written when one is freed. End-of-turn methods
 * compare stored absolute end turns with TurnCount, which only addTurn advances.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class GameState : MonoBehaviour
{

	#region Variables

	#region Private Variables

	/// <summary>
	/// Cached in Start from WorkersGeneration.instance; every engineer and manager method here goes
	/// through it, so none of them work before Start.
	/// </summary>
	WorkersGeneration workersM;
	[SerializeThis]
	int turn;

	[SerializeThis]
	private int MissionPoints = 0;
	[SerializeThis]
	private int ResearchCount = 0;
	[SerializeThis]
	private float ResearchPoints = 0;
	[SerializeThis]
	private int ProgramCount = 0;
	[SerializeThis]
	private float ProgramPoints = 0;
	[SerializeThis]
	private int CasualtiesCount = 0;
	[SerializeThis]
	private int fans;
	[SerializeThis]
	private int reputation;
	[SerializeThis]
	private float revenue;
	
	//PM variables

	WorkersGeneration.ProjectManager satellitePM;
	WorkersGeneration.ProjectManager rocketPM;
	WorkersGeneration.ProjectManager moonPM;
	WorkersGeneration.ProjectManager marsPM;
	WorkersGeneration.ProjectManager SpaceStationPM;
	WorkersGeneration.ProjectManager touristPM;
	WorkersGeneration.ProjectManager NEOP_PM;
	/// <summary>
	/// List positions in workersM.hiredProjectManagers saved by hirePM; FirePM uses them to clear
	/// the busy flag, so they must still point at the same manager when the program's manager is
	/// fired.
	/// </summary>
	int satellitePMIndex;
	int rocketPMIndex;
	int moonPMIndex;
	int marsPMIndex;
	int SpaceStationPMIndex;
	int touristPMIndex;
	int NEOP_PMIndex;

    /// <summary>
    /// Totals of Income and Cost amounts since the last ResetOnNewTurn.
    /// </summary>
    int income;
    int outcome;
	
	[UnityEngine.SerializeField]
	private GameObject eventCollider;

	/// <summary>
	/// Starting funds; Start puts them on the label only for a new game, and getMoney reads the
	/// label rather than this field.
	/// </summary>
	[SerializeThis]
	private int money = 1000000;

	[UnityEngine.SerializeField]
	private UILabel moneyLabel;
	[UnityEngine.SerializeField]
	private UILabel prestigeLabel;
	[UnityEngine.SerializeField]
	private UILabel newsLabel;
	[UnityEngine.SerializeField]
	private UILabel fromLabel;
	[UnityEngine.SerializeField]
	private UILabel topicLabel;

	[SerializeThis]
	private int conferenceCount = 0;
	[SerializeThis]
	private int conferencePrestige = 0;
	[SerializeThis]
	private int eventPresitge = 0;

	//bank account
	[UnityEngine.SerializeField][SerializeThis]
    private int[] bankAccount= new int[23];

	//news research
	[SerializeThis]
	public List<newsResearchC> newsResearches = new List<newsResearchC>();

	//busyworkers
	[UnityEngine.SerializeField][SerializeThis]
	private List<busyWorkersC> busyWorkers = new List<busyWorkersC>();
	[UnityEngine.SerializeField][SerializeThis]
	private List<specialEventC> specialEvent = new List<specialEventC>();
	//research saving
	[SerializeThis]
	public List<researchInProgressC> researching = new List<researchInProgressC>();
	[SerializeThis]
	public List<Language.researchC> researches = new List<Language.researchC>();


	/// <summary>
	/// Summary of a finished research, built by addNews for the news display.
	/// </summary>
	[System.Serializable]
	public class newsResearchC
	{
		public string name;
		public int engineersCount;
		public int researchTime;
		public int cost;
		public List<string> dependencies = new List<string>();
	}	
	
	/// <summary>
	/// Looked up by name with a linear scan; a status of 2 or 3 counts the building as built in
	/// ProgramExpenses.
	/// </summary>
	public List<buildingsStatus> buildingStatus = new List<buildingsStatus>();

	[System.Serializable]
	public class buildingsStatus
	{
		public string name;
		public int status;
		public int monthlyCost;
		public int pauseCost;
		public int resumeCost;
		public int buildCost;
		public int timeToBuild;
		public int timeLeft;
		public int[] buildingDependency = new int[0];
	}

	[System.Serializable]
	public class researchInProgressC
	{
		/// <summary>
		/// Work still needed; CalculateResearchOnEndTurn subtracts manHourAssigned from it each
		/// turn.
		/// </summary>
		public int manHourLeft;
		/// <summary>
		/// Hours done per turn, the summed skill times modifier of the assigned engineers; 0 while
		/// paused.
		/// </summary>
		public int manHourAssigned;
		/// <summary>
		/// Index into researches, also written to engineers as their AssignedProject.
		/// </summary>
		public int researchNumber;
		public int researchStatus;
		/// <summary>
		/// Turn the research started, used by addNews to report how many turns it took.
		/// </summary>
		public int researchStartedTurn;
	}
	
	[System.Serializable]
	public class busyWorkersC
	{
		public int workersAmount;
		public int projectNumber;
		/// <summary>
		/// Absolute turn on which checkIfProjectEnded frees these engineers.
		/// </summary>
		public int endTime;
	}
		
	[System.Serializable]
	public class specialEventC
	{
		public GameObject eventObject;
		/// <summary>
		/// Absolute turn on which checkIfSpecialEventStarts activates eventObject.
		/// </summary>
		public int endTime;
	}

	/// <summary>
	/// Read and written only through getFirstConference and setFirstConference.
	/// </summary>
	[SerializeThis]
	private bool conferenceFirst = true;


	//bank
	[System.Serializable]
	public class loan
	{
		public int amount;
		public int amountAtEnd;
		public int interestRate;
		public bool rates;
		public bool revolvingLoan;
		/// <summary>
		/// Length of the loan in turns; endLoan holds the absolute turn it ends.
		/// </summary>
		public int dueDate;
		/// <summary>
		/// Guards use of the other fields; endLoan resets it along with most of them.
		/// </summary>
		public bool isLoaned = false;
		/// <summary>
		/// Absolute end turn, TurnCount at takeLoan plus dueDate.
		/// </summary>
		public int endLoan;
		public int monthlyPayment;
	}
	
	[System.Serializable]
	public class deposit
	{
		public int amount;
		public int interestRate;
		public int dueDate;
		public bool isDeposit = false;
		public int endLoan;
		/// <summary>
		/// Principal plus simple interest for the full term, set by putDeposit.
		/// </summary>
		public int amountAfterDeposit;
	}

	[SerializeThis]
	public loan bankLoan;
	[SerializeThis]
	public deposit bankDeposit;
	#endregion

	#region Public Variables
	/// <summary>
	/// Set in Awake; endLoan charges through it and other scripts can reach this state through it.
	/// </summary>
	public static GameState instance;
	
	#endregion

	#endregion

	#region Funtions

	#region Start & Awake
	void Start()
	{
		// Copies the reference, so marking a research done here also changes the list held by
		// Language.
		researches = Language.instance.researches;
		workersM = WorkersGeneration.instance;
		// A loaded game instead refreshes the labels through setLoadValues after its values are
		// restored.
		if (!SaveLoadManager.instance.isGameLoaded())
		{
			moneyLabel.text = moneyToString(money);
			UpdatePrestige();
		}
	}

	public void resetToDefault()
	{
        // Replaces only the field and the label; counters, buildings and bankAccount keep their
        // values.
        money = 100000000;
        moneyLabel.text = moneyToString(money);
	}

	public void setLoadValues()
	{
		moneyLabel.text = moneyToString(money);
		UpdatePrestige();
	}

    /// <summary>
    /// Sets only the first building with this name; an unknown name changes nothing.
    /// </summary>
    public void setBuildingStatus(string name, int status)
    {
        for(int i =0; i < buildingStatus.Count; i++)
        {
            if (buildingStatus[i].name.Equals(name))
            {
                buildingStatus[i].status = status;
                break;
            }
        }
    }
	
	public void setBuildingMonthsLeft(string name, int months)
	{
		for(int i = 0; i < buildingStatus.Count; i++)
		{
			if (buildingStatus[i].name.Equals(name))
			{
				// Once timeLeft goes negative it stops counting down; with 1 left and 2 months
				// passed it becomes -1 and stays there.
				if (buildingStatus[i].timeLeft >= 0)
				{
					buildingStatus[i].timeLeft -= months;
				}
				break;
			}
		}
	}

    public int GetBuildingStatus(string name)
    {
        for (int i = 0; i < buildingStatus.Count; i++)
        {
            if (buildingStatus[i].name == name)
            {
                return buildingStatus[i].status;
            }
        }
        // 100 is returned when no building has this name, as in GetBuildingTimeLeft.
        return 100;
    }
	
	public int GetBuildingTimeLeft(string name)
	{
		for (int i = 0; i < buildingStatus.Count; i++)
		{
			if (buildingStatus[i].name == name)
			{
				return buildingStatus[i].timeLeft;
			}
		}
		return 100;
	}

	public bool getFirstConference()
	{
		return conferenceFirst;
	}
	
	public void setFirstConference(bool conference)
	{
		conferenceFirst = conference;
	}

	public void resetConferenceYearCount()
	{
		conferenceCount = 0;
	}

	public void addFinishedConferenceToYearCount()
	{
		conferenceCount++;
	}

	public int GetConferenceYearCount()
	{
		return conferenceCount;
	}

	/// <summary>
	/// bankAccount has 23 slots indexed by the costType passed to Cost and Income; a costType
	/// outside 0 to 22 throws IndexOutOfRangeException.
	/// </summary>
	public int bankAccountBalance(int costType)
	{
		return bankAccount [costType];
	}

    /// <summary>
    /// Zeroes each category total; income, outcome and money are untouched.
    /// </summary>
    public void resetBankAccount()
    {
        for (int i = 0; i < bankAccount.Length; i++)
        {
            bankAccount[i] = 0;
        }
    }
	
	void Awake()
	{
		// The three calls overlap: CalculateFans recomputes reputation and CalculateGadgetsRevenue
		// recomputes fans, so fans gets a second random roll.
		instance = this;
		CalculateReputation();
		CalculateFans();
		CalculateGadgetsRevenue();
	}
	
	#endregion

	#region FANS & REPUTATION & REVENUE

	public int CalculateFans()
	{
		// The inner 90 / (ProgramCount + 1) is integer division. With reputation 1, multiplier 1
		// and no programs, 100 * (1 / 90) is about 1.11, plus Random.Range(0, 10), which gives 0
		// to 9, so fans lands between 1 and 10 after the cast.
		return fans = (int)((CalculateReputation() * 100) * (Mathf.Pow(ProgramMultiplier(), 2) / (90 / (ProgramCount + 1))) + UnityEngine.Random.Range(0, 10));
	}

	public int GetFans()
	{
		return fans;
	}
	
	public int CalculateReputation()
	{
		// At turn 0 with no programs, missions, casualties or research: (0 + 1) * 1 + 0 - 0 + 0
		// gives 1.
		return reputation = (int)(((TurnCount() + 1) * ProgramMultiplier()) + GetMissionPoints() - Casualties() + GetResearchPoints());
	}

	public int GetReputation()
	{
		return reputation;
	}

	public float CalculateGadgetsRevenue()
	{
		// Calls CalculateFans, so each revenue calculation also rerolls fans and recomputes
		// reputation.
		return revenue = CalculateFans() * ((Mathf.Pow(ProgramMultiplier(), 2) / (90 / (ProgramCount + 1))) * 0.1f);
	}

	public float GetRevenue()
	{
		return revenue;
	}


	#endregion

	#region TURN COUNTS

	public int TurnCount()
	{
		return turn;
	}

	public void addTurn()
	{
		turn++;
	}

	#endregion

	#region MISSIONPOINTS COUNT

	public int GetMissionPoints()
	{
		return MissionPoints;
	}

	public void MissionCompleted()
	{
		MissionPoints += 10;
	}
	#endregion

	#region RESEARCH POINTS COUNT

	public void ResearchCompleted()
	{
		ResearchCount++;
		ResearchPoints = ResearchCount * 0.1f;
		
	}
	
	public float GetResearchPoints()
	{
		return ResearchPoints;
	}

	#endregion

	#region PROGRAM MULTIPLIER COUNT

	public float ProgramMultiplier()
	{
		// ProgramPoints is 0 only while no program is counted, because ProgramBuilded adds points
		// and count together, so the division below never sees ProgramCount 0.
		if (ProgramPoints == 0)
		{
			return 1;
		}
		else
		{
			// Average points per program: satellite and rocket give (3 + 5) / 2 = 4.
			return ProgramPoints / ProgramCount;
		}
	}
	
	public void ProgramBuilded(string name)
	{
		if (name == "satellite program")
		{
			ProgramPoints += 3.0f;
		}
		else if (name == "rocket program")
		{
			ProgramPoints += 5.0f;
		}
		else if (name == "moon program")
		{
			ProgramPoints += 7.0f;
		}
		else if (name == "mars program")
		{
			ProgramPoints += 10.0f;
		}
		else if (name == "space station program")
		{
			ProgramPoints += 9.0f;
		}
		else if (name == "tourist program")
		{
			ProgramPoints += 8.0f;
		}
		else if (name == "near earth orbit program")
		{
			ProgramPoints += 7.0f;
		}
		else
		{
			// An unknown name adds no points, and returning here also leaves ProgramCount
			// unchanged, keeping the average in ProgramMultiplier consistent.
			return;
		}
		ProgramCount++;
	}

	public int getProgramCount()
	{
		return ProgramCount;
	}

	#endregion

	#region CASULTIES COUNTS

	public void addCasualty()
	{
		CasualtiesCount++;
	}

	public int Casualties()
	{
		return CasualtiesCount;
	}

	#endregion

    #region BUILDED BUILDING COUNT

    /// <summary>
    /// Recounted on every ProgramExpenses call, so getBuildedBuildingsCount and the turn statistics
    /// only hold the value from its last run.
    /// </summary>
    [SerializeThis]
    int buildedBuildingsCount;
	public int ProgramExpenses()
	{
        buildedBuildingsCount = 0;
        int programExpenses = 0;
        for (int i = 0; i < buildingStatus.Count; i++)
        {
            // Status 2 is charged monthlyCost and status 3 pauseCost; any other status adds
            // nothing and is not counted as built.
            if (buildingStatus[i].status == 2)
            {
                buildedBuildingsCount++;
                programExpenses+=buildingStatus[i].monthlyCost;
            }
            else if (buildingStatus[i].status == 3)
            {
                buildedBuildingsCount++;
                programExpenses+=buildingStatus[i].pauseCost;
            }
        }
        return programExpenses;
	}

    public int getBuildedBuildingsCount()
    {
        return buildedBuildingsCount;
    }
	#endregion PROGRAM EXPENSES

	#region PM
	/// <summary>
	/// Both "research &amp; development" and unknown names return null, as does a program with no
	/// manager hired.
	/// </summary>
	public WorkersGeneration.ProjectManager GetProgramPM(string name)
	{
		if (name == "satellite program")
		{
			return satellitePM;
		}
		else if (name == "rocket program")
		{
			return rocketPM;
		}
		else if (name == "moon program")
		{
			return moonPM;
		}
		else if (name == "mars program")
		{
			return marsPM;
		}
		else if (name == "space station program")
		{
			return SpaceStationPM;
		}
		else if (name == "tourist program")
		{
			return touristPM;
		}
		else if (name == "near earth orbit program")
		{
			return NEOP_PM;
		}
		else if (name == "research & development")
		{
			return null;
		}
		return null;
	}
	
	/// <summary>
	/// PM is stored and index marks the matching hiredProjectManagers entry busy; an unknown name
	/// does nothing, and a previous manager of the same program is replaced without being marked
	/// free.
	/// </summary>
	public void hirePM(string name, WorkersGeneration.ProjectManager PM, int index)
	{
		if (name == "satellite program")
		{
			satellitePM = PM;
			satellitePMIndex = index;
			workersM.hiredProjectManagers[index].busy = true;
		}
		else if (name == "rocket program")
		{
			workersM.hiredProjectManagers[index].busy = true;
			rocketPM = PM;
			rocketPMIndex = index;
		}
		else if (name == "moon program")
		{
			workersM.hiredProjectManagers[index].busy = true;
			moonPM = PM;
			moonPMIndex = index;
		}
		else if (name == "mars program")
		{
			workersM.hiredProjectManagers[index].busy = true;
			marsPM = PM;
			marsPMIndex = index;
		}
		else if (name == "space station program")
		{
			workersM.hiredProjectManagers[index].busy = true;
			SpaceStationPM = PM;
			SpaceStationPMIndex = index;
		}
		else if (name == "tourist program")
		{
			workersM.hiredProjectManagers[index].busy = true;
			touristPM = PM;
			touristPMIndex = index;
		}
		else if (name == "near earth orbit program")
		{
			workersM.hiredProjectManagers[index].busy = true;
			NEOP_PM = PM;
			NEOP_PMIndex = index;
		}
	}

	public void FirePM(string name)
	{
		if (name == "satellite program")
		{
			satellitePM = null;
			// Uses the index saved at hire time; if no manager was hired for the program, this
			// uses the field's default of 0.
			workersM.hiredProjectManagers[satellitePMIndex].busy = false;
		}
		else if (name == "rocket program")
		{
			rocketPM = null;
			workersM.hiredProjectManagers[rocketPMIndex].busy = false;
		}
		else if (name == "moon program")
		{
			moonPM = null;
			workersM.hiredProjectManagers[moonPMIndex].busy = false;
		}
		else if (name == "mars program")
		{
			marsPM = null;
			workersM.hiredProjectManagers[marsPMIndex].busy = false;
		}
		else if (name == "space station program")
		{
			SpaceStationPM = null;
			workersM.hiredProjectManagers[SpaceStationPMIndex].busy = false;
		}
		else if (name == "tourist program")
		{
			touristPM = null;
			workersM.hiredProjectManagers[touristPMIndex].busy = false;
		}
		else if (name == "near earth orbit program")
		{
			NEOP_PM = null;
			workersM.hiredProjectManagers[NEOP_PMIndex].busy = false;
		}
	}
	#endregion

	#region MONEY REGION

	/// <summary>
	/// Groups digits in threes from the right by building the string reversed, adding a space after
	/// every third digit, then reversing it back. 1234567 becomes "765 432 1", then "1 234 567 $".
	/// When the digit count is a multiple of three the result starts with a space, as in " 123 456
	/// $".
	/// </summary>
	public string moneyToString(int m)
	{
		string decimalMoney = m.ToString();
		string reverseMoney = string.Empty;
		int counter = 0;
		for (int i = decimalMoney.Length - 1; i >= 0; i--)
		{
			counter++;
			reverseMoney += decimalMoney[i];
			if (counter == 3)
			{
				reverseMoney += " ";
				counter = 0;
			}
		}
		decimalMoney = string.Empty;
		for (int i = reverseMoney.Length - 1; i >= 0; i--)
		{
			decimalMoney += reverseMoney[i];
		}
		// moneyToInt depends on the " $" suffix being the last space-separated part.
		return decimalMoney + " $";
	}
	
	public int moneyToInt(string s)
	{
		// Splitting on the space leaves "$" as the last part, which the loop skips; an empty first
		// part from a leading space joins as nothing, so " 123 456 $" parses as 123456.
		string[] toJoin = s.Split(" "[0]);
		string noSpaceMoney = string.Empty;
		for (int i = 0; i < toJoin.Length - 1; i++)
		{
			noSpaceMoney += toJoin[i];
		}
		// int.Parse throws FormatException if the joined text is not a number, and
		// OverflowException outside the int range.
		return int.Parse(noSpaceMoney);
	}
	
	/// <summary>
	/// cost is subtracted from money, yet added to the category total and to outcome, so
	/// bankAccount entries grow with both spending and income.
	/// </summary>
	public void Cost(int cost, int costType)
	{
		money -= cost;
		moneyLabel.text = moneyToString(money);
		bankAccount [costType] += cost;
        outcome += cost;
	}

	/// <summary>
	/// A negative mIncome lowers money and the totals.
	/// </summary>
	public void Income(int mIncome, int costType)
	{
		money += mIncome;
		moneyLabel.text = moneyToString(money);
		bankAccount [costType] += mIncome;
        income += mIncome;
	}

    //dont forget to reset income and outcome each turn
    public void ResetOnNewTurn()
    {
        income = 0;
        outcome = 0;
    }

	public void OnNegativeMoney()
	{
		// Parses the label, so it reflects the last Cost, Income or reset that wrote it.
		if (moneyToInt(moneyLabel.text) < 0)
		{
			moneyLabel.color = new Color32(0xB4, 0x30, 0x30, 255);
		}
		else
		{
			moneyLabel.color = new Color32(0x20, 0x2B, 0x2D, 255);
		}
		// Below -50 000 000 an event starts and the bankruptcy handler runs, each time this is
		// called while money stays that low.
		if (moneyToInt(moneyLabel.text) < -50000000)
		{
			NGUIManager.GetInstance().StartEvent();
			NGUIManager.GetInstance().OnBankrupt();
		}
	}

    public int getIncome()
    {
        return income;
    }

    public int getOutcome()
    {
        return outcome;
    }

	#endregion

	#region REPUTATION

	public int getPrestigeMultiplier()
	{
		// (TurnCount() + 1) / 12 is integer division, so RoundToInt has nothing to round: turn 71
		// gives 6 and returns 2, turn 131 gives 11 and returns 4, and turns 0 to 59 give 0 to 4
		// and return 1.
		int turnMultiply = Mathf.RoundToInt((TurnCount() + 1) / 12);
		if (turnMultiply < 5)
		{
			return 1;
		}
		if (turnMultiply > 5 && turnMultiply < 11)
		{
			return 2;	
		}
		if (turnMultiply > 10 && turnMultiply < 16)
		{
			return 4;
		}
		if (turnMultiply > 15 && turnMultiply < 21)
		{
			return 7;
		}
		if (turnMultiply > 20 && turnMultiply < 26)
		{
			return 10;
		}
		if (turnMultiply > 25)
		{
			return 15;
		}
		return 1;
	}

	/// <summary>
	/// Prestige is kept only as the label text; GetTotalPrestige parses it back, so this must run
	/// after its inputs change.
	/// </summary>
	public void UpdatePrestige()
	{
		int turnCountForPrestige = (TurnCount()) + 1;
		int programMultiplier = Mathf.RoundToInt(ProgramMultiplier());
        int missionPoints = GetMissionPoints();
		int conferencePrestige = GetConferencePrestigePoints();
		int eventPrestige = GetEventsPrestigePoints();
		// Count / 100 is integer division: a point for each 100 engineers.
		int engeniersAmount = Mathf.RoundToInt(workersM.hiredEngineers.Count / 100);
		// turnCountForPrestige * programMultiplier / 5 is integer division, and the constant 1.5
		// is added after it. At turn 0 with nothing else earned this gives 0 + 0 + 1.5, which
		// rounds to 2. MissionPoints already grows by 10 per mission, so each mission adds 100
		// here.
		prestigeLabel.text = (Mathf.RoundToInt(turnCountForPrestige * programMultiplier/5 + missionPoints * 10+ 0.5f +1+ conferencePrestige + eventPrestige + engeniersAmount )).ToString();
	}

	public void AddConferencePrestige(int prestige)
	{
		conferencePrestige += prestige;
	}

	int GetConferencePrestigePoints()
	{
		return conferencePrestige;
	}

	public void AddEventsPrestige(int points)
	{
		eventPresitge += points;
	}

	int GetEventsPrestigePoints()
	{
		return eventPresitge;
	}
    #endregion


    #region MONEY, GETTERS & SETTERS

    public int getMoney()
    {
        // Returns the label's value, not the money field.
        return moneyToInt(moneyLabel.text);
    }
	
	#endregion

	#region RESEARCH
      
	//when research started
	public void startResearch(int researchNumber, int workersCount)
	{
		// research is the same object later read as researching[Count - 1], so setting
		// researchStartedTurn after Add still reaches the stored entry.
		researchInProgressC research = new researchInProgressC();
		research.manHourLeft = researches[researchNumber].manHours;
		research.researchNumber = researchNumber;
		research.manHourAssigned = 0;
		researching.Add(research);
		// The entry is added first because totalManHourPerTurn reads researching at this index to
		// stamp its research number on the engineers. Two engineers at skill 3 with modifier 1.5
		// and skill 2 with modifier 1.2 give 4.5 + 2.4 = 6.9, stored as 7.
		researching[researching.Count - 1].manHourAssigned = Mathf.RoundToInt(totalManHourPerTurn(workersCount, (researching.Count - 1)));
		// Charged under bankAccount category 12.
		Cost(researches[researchNumber].cost, 12);
		research.researchStartedTurn = TurnCount();
	}

	public void resumeResearch(int researchingNumber, int workersCount)
	{
		// Takes the next free engineers from BusyEngineersFirst; the count need not match the one
		// used before pausing.
		researching[researchingNumber].manHourAssigned = Mathf.RoundToInt(totalManHourPerTurn(workersCount, researchingNumber));
		researching[researchingNumber].researchStatus = 0; //on resume set working
	}

	public void pauseResearch(int researchingNumber)
	{
		researching[researchingNumber].researchStatus = 1; // na pauze
		researching[researchingNumber].manHourAssigned = 0; //zeruj równiez aby expenses sie resetowa³o
		// Frees every engineer whose AssignedProject is this research number.
		for (int i = 0; i < workersM.hiredEngineers.Count; i++)
		{
			if (workersM.hiredEngineers[i].busy && workersM.hiredEngineers[i].AssignedProject == researching[researchingNumber].researchNumber)
			{
				workersM.hiredEngineers[i].busy = false;
				workersM.hiredEngineers[i].AssignedProject = 999;
			}
		}
		// Reorders so the freed engineers move behind the busy ones for the next assignment.
		BusyEngineersFirst();
	}

	public bool checkResearchAvailability(int researchNumber)
	{
		return (researches[researchNumber].researchDone);
	}

	public int checkResearchCost(int researchNumber)
	{
		return researches[researchNumber].cost;
	}

	/// <summary>
	/// input holds indices into researches; each one must be done first. The cost check reads money
	/// from the label.
	/// </summary>
	public bool getCanResearch(int researchNumber)
	{
		if (researches[researchNumber].researchDone)
		{
			return false;
		}
		for (int i = 0; i < researches[researchNumber].input.Count; i++)
		{
			if (!researches[researches[researchNumber].input[i]].researchDone)
			{
				return false;
			}
		}
		if (researches[researchNumber].cost > getMoney())
		{
			return false;
		}
		return true;
	}	
	
	public int getFromResearchToResearching(int researchNumber)
	{
		for (int i = 0; i < researching.Count; i++)
		{
			if (researching[i].researchNumber == researchNumber)
			{
				return i;
			}
		}
		return 999; //just if something goes wrong
	}
	
	public int turnsLeftToEnd(int researchNumber)
	{
		// Rounded up, as a last turn with fewer hours left is still a turn: 250 hours left at 100
		// per turn gives 3. A paused research has no hours assigned and so no end; callers show
		// it as paused instead.
		return Mathf.CeilToInt((float)researching[getFromResearchToResearching(researchNumber)].manHourLeft/researching[getFromResearchToResearching(researchNumber)].manHourAssigned);
	}

	/// <summary>
	/// True for working and paused entries alike.
	/// </summary>
	public bool isResearching(int researchNumber)
	{
		for (int i = 0 ; i < researching.Count; i++)
		{
			if (researching[i].researchNumber == researchNumber)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool isPaused(int researchNumber)
	{
		for (int i = 0 ; i < researching.Count; i++)
		{
			if (researching[i].researchNumber == researchNumber && researching[i].researchStatus == 1)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Counts busy engineers whose AssignedProject matches; it does not read manHourAssigned.
	/// </summary>
	public int GetEngineersAssignedToResearch(int researchingNumber)
	{
		int workersCount = 0;
		for (int i = 0; i < workersM.hiredEngineers.Count; i++)
		{
			if (workersM.hiredEngineers[i].busy && workersM.hiredEngineers[i].AssignedProject == researching[researchingNumber].researchNumber)
			{
				workersCount++;
			}
		}
		return workersCount;
	}
	
	/// <summary>
	/// Sums skill times modifier of the engineers now on this research, as totalManHourPerTurn does
	/// when assigning them.
	/// </summary>
	public int CalculateLeftManHours(int researchingNumber)
	{
		float modifier = 0;
		for (int i = 0; i < workersM.hiredEngineers.Count; i++)
		{
			if (workersM.hiredEngineers[i].busy && workersM.hiredEngineers[i].AssignedProject == researching[researchingNumber].researchNumber)
			{
				float newModifier = workersM.hiredEngineers[i].modifier;
				int modifierSkill = workersM.hiredEngineers[i].skill;
				modifier += modifierSkill*newModifier;
			}
		}
		// manHourLeft is divided as a float, then 0.5 is added before rounding: 100 hours over 6.9
		// gives 14.49 + 0.5 = 14.99, so 15.
		return Mathf.RoundToInt((researching[researchingNumber].manHourLeft / modifier) + .5f);

	}

	/// <summary>
	/// This reorders hiredEngineers so busy engineers come first, and it returns the number of busy
	/// engineers. Callers that pick workers from index "busy count" onward depend on this ordering.
	/// </summary>
	public int BusyEngineersFirst()
	{
		for (int i = 0; i < workersM.hiredEngineers.Count; i++)
		{
			if (workersM.hiredEngineers[i].busy)
			{
				// Moving entry i to the front shifts entries 0 to i - 1 up by one, so entry i + 1
				// stays where it was and none are skipped; busy engineers end up in the reverse of
				// their earlier order.
				WorkersGeneration.Engineer worker = workersM.hiredEngineers[i];
				workersM.hiredEngineers.RemoveAt(i);
				workersM.hiredEngineers.Insert(0, worker);
			}
		}
		
		// Counts the leading run of busy engineers, which after the pass above equals all busy
		// engineers.
		int j = 0;
		for (int i = 0; i < workersM.hiredEngineers.Count; i++)
		{
			if (workersM.hiredEngineers[i].busy)
			{
				j++;
			}
			else
			{
				return j;
			}
		}
		return j;
	}

	public int getAvailableWorkers()
	{
		// BusyEngineersFirst returns the busy count, so the difference here is the number of free
		// engineers. The list is also reordered as a side effect.
		return(workersM.hiredEngineers.Count - BusyEngineersFirst());
	}

	/// <summary>
	/// Same sum as totalManHourPerTurn but marks no one busy, so it can estimate the hours per turn
	/// before a research starts; the list is still reordered.
	/// </summary>
	public float calculateTimeForResearch(int workersCount)
	{
		float modifier = 0;
		int engineersBusy = BusyEngineersFirst();
		// Requires workersCount to be no more than the free engineers, or indexing past the list
		// throws ArgumentOutOfRangeException.
		for (int i = engineersBusy; i < engineersBusy + workersCount; i++)
		{
			float newModifier = workersM.hiredEngineers[i].modifier;
			int modifierSkill = workersM.hiredEngineers[i].skill;
			modifier += modifierSkill * newModifier;
		}
		return (modifier);
	}

	/// <summary>
	/// Sums skill times modifier over the next workersCount free engineers and assigns them to the
	/// research at researching[researchNumber].
	/// </summary>
	public float totalManHourPerTurn(int workersCount, int researchNumber)
	{
		float manHourPerTurn = 0;
		int engineersBusy = BusyEngineersFirst();
		for (int i = engineersBusy; i < engineersBusy + workersCount; i++)
		{
			float newModifier = workersM.hiredEngineers[i].modifier;
			int modifierSkill = workersM.hiredEngineers[i].skill;
			manHourPerTurn += modifierSkill * newModifier;
			workersM.hiredEngineers[i].busy = true;
			// 999 selects the most recently added researching entry.
			if (researchNumber == 999)
			{
					workersM.hiredEngineers[i].AssignedProject = researching[researching.Count - 1].researchNumber;
			}
			else
			{
					workersM.hiredEngineers[i].AssignedProject = researching[researchNumber].researchNumber;
			}
		}
		return manHourPerTurn;
	}

	/// <summary>
	/// Assigns the next engineersAmount free engineers to projectNumber and records when
	/// checkIfProjectEnded should free them.
	/// </summary>
	public void assignEngineersToWork(int engineersAmount, int projectNumber, int projectTime)
	{
		int engineersBusy = BusyEngineersFirst();
		for (int i = engineersBusy; i < engineersBusy + engineersAmount; i++)
		{
			workersM.hiredEngineers[i].busy = true;
			workersM.hiredEngineers[i].AssignedProject = projectNumber;
		}
        busyWorkersC waiting = new busyWorkersC();
        waiting.projectNumber = projectNumber;
        waiting.workersAmount = engineersAmount;
        // Stored as an absolute turn: at turn 4 with projectTime 3 they are freed when TurnCount
        // reaches 7.
        waiting.endTime = TurnCount() + projectTime;
        busyWorkers.Add(waiting);
	}

	/// <summary>
	/// Records no end turn, so these engineers stay busy until other code frees them.
	/// </summary>
	public void assignEngineersToWork(int engineersAmount, int projectNumber)
	{
		int engineersBusy = BusyEngineersFirst();
		for (int i = engineersBusy; i < engineersBusy + engineersAmount; i++)
		{
			workersM.hiredEngineers[i].busy = true;
			workersM.hiredEngineers[i].AssignedProject = projectNumber;
		}
	}

	public void checkIfProjectEnded()
	{
		// Frees matching engineers first; entries are removed in a separate loop because removing
		// from a list while a foreach walks it throws InvalidOperationException.
		foreach (busyWorkersC work in busyWorkers)
		{
			if (work.endTime == TurnCount())
			{
				for (int i = 0; i < workersM.hiredEngineers.Count; i++)
				{
					if (workersM.hiredEngineers[i].busy && workersM.hiredEngineers[i].AssignedProject == work.projectNumber)
					{
						workersM.hiredEngineers[i].busy = false;
						workersM.hiredEngineers[i].AssignedProject = 999;
					}
				}
			}
		}
		for (int i = 0; i < busyWorkers.Count; i++)
		{
			if (busyWorkers[i].endTime == TurnCount())
			{
				busyWorkers.RemoveAt(i);
				// Steps back so the entry shifted into slot i is checked too.
				i--;
			}
		}
	}

	public void CalculateResearchOnEndTurn()
	{
		int engineersJoined = 0;
		for (int i = 0; i < researching.Count; i++)
		{
			// Only status 0 progresses; paused entries keep their remaining hours.
			if (researching[i].researchStatus == 0)
			{
					researching[i].manHourLeft -= researching[i].manHourAssigned;
					if (researching[i].manHourLeft <= 0)
					{
						// Reset per finished research so each news item counts only its own
						// engineers.
						engineersJoined = 0;
						for (int j = 0; j < workersM.hiredEngineers.Count; j++)
						{
							if (workersM.hiredEngineers[j].busy &&
							    workersM.hiredEngineers[j].AssignedProject == researching[i].researchNumber)
							{
								workersM.hiredEngineers[j].busy = false;
								workersM.hiredEngineers[j].AssignedProject = 999;
								engineersJoined++;
							}
						}
						// Runs before RemoveAt because it reads researching[i] for the start turn.
						addNews(researches[researching[i].researchNumber], engineersJoined,
						        researching[i].researchStartedTurn);
						researches[researching[i].researchNumber].researchDone = true;
						ResearchCompleted();
						researching.RemoveAt(i);
						// Steps back so the entry shifted into slot i is not skipped.
						i--;
					}
			}
		}
		// Reorders once after all releases so free engineers sit after the busy ones.
		BusyEngineersFirst();
	}

	public void addNews(Language.researchC research, int engineersCount, int researchStartedTurn)
	{
		newsResearchC newsResearch = new newsResearchC();
		newsResearch.cost = research.cost;
		newsResearch.engineersCount = engineersCount;
		newsResearch.name = research.name;
		// Turns from start to completion: started at turn 3 and finished during turn 8 gives 5.
		newsResearch.researchTime = TurnCount() - researchStartedTurn;
		for (int i = 0; i < research.input.Count; i++)
		{
		}
		newsResearches.Add(newsResearch);
		// Shows the number of unread news items; resetNews sets it back to "0".
		newsLabel.text = newsResearches.Count.ToString();
		topicLabel.text = Language.getText(newsResearches[newsResearches.Count - 1].name);
		fromLabel.text = Language.getText("RESEARCH_DEVELOPMENT");
		// Calls OnEnable directly to make the icon refresh without toggling its object.
		newsLabel.transform.parent.FindChild("topMailIconRead").GetComponent<UINewsAvailable>().OnEnable();
	}

	public void resetNews()
	{
		newsLabel.text = "0";
		topicLabel.text = " ";
		fromLabel.text = " ";
	}

	#endregion

	#region BANK

	/// <summary>
	/// Snapshot arrays of 8 statistics for calculateDifferenceBetweenTurns: this turn's values,
	/// last turn's and the change.
	/// </summary>
	[System.Serializable]
	public class differenceOtherC
	{
		public int[] oldTurnStats = new int[8];
		public int[] actualTurnStats = new int[8];
		public int[] difference = new int[8];
	}

	public differenceOtherC otherStats;

	/// <summary>
	/// Pays out the amount at once under category 19 and fixes the repayment for the term.
	/// </summary>
	public void takeLoan(int amount, bool rates, int dueDate, bool revolvingLoan, int interestRate) //credit
	{
		bankLoan.isLoaned = true;
		bankLoan.dueDate = dueDate;
		bankLoan.amount = amount;
		bankLoan.rates = rates;
		bankLoan.revolvingLoan = revolvingLoan;
		bankLoan.interestRate = interestRate;
		// Absolute end turn: taken at turn 5 for 12 turns gives 17.
		bankLoan.endLoan = TurnCount() + dueDate;
		if (bankLoan.revolvingLoan && bankLoan.rates)
		{
			// Annuity payment (r + r / ((1 + r)^n - 1)) * amount with r = interestRate / 100: 1000
			// at 10 for 2 turns gives (0.1 + 0.1 / 0.21) * 1000, about 576.
			bankLoan.monthlyPayment = Mathf.RoundToInt((((float)interestRate / 100) + ((float)interestRate / 100 / (Mathf.Pow((1 + ((float)interestRate / 100)), dueDate) - 1))) * amount);
		}
		else if (!bankLoan.revolvingLoan && bankLoan.rates) //rata wierzytelna, raty annuitetowe
		{
			bankLoan.monthlyPayment = Mathf.RoundToInt((((float)interestRate / 100) + ((float)interestRate / 100 / (Mathf.Pow((1 + ((float)interestRate / 100)), dueDate) - 1))) * amount);
		}
		else if (!bankLoan.rates)															 //rata jednorazowa, nie mozna sie starac o trwale obciazenie dochodow
		{
			bankLoan.monthlyPayment = 0;
			// No instalments; the whole repayment is the same annuity payment times the term, 576
			// * 2 = 1152 for the example above, charged by endLoan.
			bankLoan.amountAtEnd = Mathf.RoundToInt((((float)interestRate / 100) + ((float)interestRate / 100 / (Mathf.Pow((1 + ((float)interestRate / 100)), dueDate) - 1))) * amount) * dueDate;
		}
		Income(bankLoan.amount, 19);
	}
	
	public bool isLoaned()
	{
		return bankLoan.isLoaned;
	}
	
	public void endLoan()
	{
		// Only single-payment loans are charged here; loans with instalments charge nothing in
		// this method.
		if (!bankLoan.rates)
		{
			instance.Cost(Mathf.RoundToInt(instance.bankLoan.amountAtEnd), 13);
		}
		// amount and amountAtEnd are left as they are; only the fields below are cleared.
		bankLoan.isLoaned = false;
		bankLoan.endLoan = 0;
		bankLoan.interestRate = 0;
		bankLoan.monthlyPayment = 0;
		bankLoan.dueDate = 0;
		bankLoan.revolvingLoan = false;
		bankLoan.rates = false;											
	}
	
	public void putDeposit(int amount, int dueDate, int interestRate) //deposit
	{
		bankDeposit.amount = amount;
		// Simple interest for the whole term: 1000 at 5 gives 1050.
		bankDeposit.amountAfterDeposit = Mathf.RoundToInt(amount + (((float)interestRate / 100) * amount));
		bankDeposit.dueDate = dueDate;
		bankDeposit.endLoan = TurnCount() + dueDate;
		bankDeposit.interestRate = interestRate;
		bankDeposit.isDeposit = true;
		// The deposited amount leaves money under category 13 until endDeposit pays it back under
		// 19.
		Cost(bankDeposit.amount, 13);
		
	}
	
	public void endDeposit()
	{
        // The accrued interest is paid in proportion to the turns elapsed, multiplied before the
        // integer division, so the full term pays it all. For example, 1000 to 1050 over 4 turns
        // with 2 elapsed gives 1000 + 50*2/4 = 1025. If dueDate is 0 this throws
        // DivideByZeroException.
        Income(Mathf.RoundToInt(bankDeposit.amount + (((bankDeposit.amountAfterDeposit - bankDeposit.amount) * (bankDeposit.dueDate - (bankDeposit.endLoan - TurnCount()))) / bankDeposit.dueDate)), 19);
        // Logs the same payout as above, recomputed with the same turn count.
        Debug.Log(Mathf.RoundToInt(bankDeposit.amount + (((bankDeposit.amountAfterDeposit - bankDeposit.amount) * (bankDeposit.dueDate - (bankDeposit.endLoan - TurnCount()))) / bankDeposit.dueDate)));
		bankDeposit.amount = 0;
		bankDeposit.amountAfterDeposit = 0;
		bankDeposit.dueDate = 0;
		bankDeposit.endLoan = 0;
		bankDeposit.interestRate = 0;
		bankDeposit.isDeposit = false;
	}
	
	public bool isDeposit()
	{
		return bankDeposit.isDeposit;
	}


	#endregion

	#region OTHER

	/// <summary>
	/// Parses the label written by UpdatePrestige; int.Parse throws FormatException if it holds no
	/// number.
	/// </summary>
	public int GetTotalPrestige()
	{
		return int.Parse(prestigeLabel.text);
	}

	public void UpdateBannedWorkersOnEndTurn()
	{
		for (int i = 0; i < workersM.hiredEngineers.Count; i++)
		{
			// banned counts down one per turn; only the turn it reaches 0 changes the engineer's
			// assignment.
			if (workersM.hiredEngineers[i].banned > 0)
			{
				workersM.hiredEngineers[i].banned--;
				if (workersM.hiredEngineers[i].banned == 0)
				{
					// -1 means no earlier project, so the engineer is freed; otherwise it goes
					// back to PreviousProject and busy is left as it is.
					if (workersM.hiredEngineers[i].PreviousProject != -1)
					{
						workersM.hiredEngineers[i].AssignedProject = workersM.hiredEngineers[i].PreviousProject;
						workersM.hiredEngineers[i].PreviousProject = -1;
					}
					else
					{
						workersM.hiredEngineers[i].busy = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Each of the three skills counts down independently; on reaching 0 it rises by one, salary
	/// grows by 780 and that course stops.
	/// </summary>
	public void UpdateEducationProgress()
	{
		for (int i = 0; i < workersM.hiredProjectManagers.Count; i++)
		{
			if (workersM.hiredProjectManagers[i].lerningAdministration)
			{
				workersM.hiredProjectManagers[i].toNextAdministration--;
				if (workersM.hiredProjectManagers[i].toNextAdministration == 0)
				{
					workersM.hiredProjectManagers[i].administration++;
					workersM.hiredProjectManagers[i].salary += 780;
					workersM.hiredProjectManagers[i].lerningAdministration = false;
				}
			}
			if (workersM.hiredProjectManagers[i].lerningEngineering)
			{
				workersM.hiredProjectManagers[i].toNextEngineering--;
				if (workersM.hiredProjectManagers[i].toNextEngineering == 0)
				{
					workersM.hiredProjectManagers[i].engineering++;
					workersM.hiredProjectManagers[i].salary += 780;
					workersM.hiredProjectManagers[i].lerningEngineering = false;
				}
			}
			if (workersM.hiredProjectManagers[i].lerningFinance)
			{
				workersM.hiredProjectManagers[i].toNextFinance--;
				if (workersM.hiredProjectManagers[i].toNextFinance == 0)
				{
					workersM.hiredProjectManagers[i].finance++;
					workersM.hiredProjectManagers[i].salary += 780;
					workersM.hiredProjectManagers[i].lerningFinance = false;
				}
			}
		}
	}

	public void calculateDifferenceBetweenTurns()
	{
		// On turn 1 the previous snapshot is zeroed, so the first differences equal the values
		// themselves.
		if (TurnCount() == 1)
		{
			for (int i = 0; i < otherStats.difference.Length; i++)
			{
				otherStats.oldTurnStats[i] = 0;
			}
		}
		otherStats.actualTurnStats[0] = GetTotalPrestige(); //REPUTACJA
		otherStats.actualTurnStats[1] = getProgramCount(); //LICZBA TWORZONYCH PROGRAMÓW
		otherStats.actualTurnStats[2] = researching.Count; //LICZBA WYKONYWANYCH RESEARCH
		// Holds the count from the last ProgramExpenses run, not a fresh count.
		otherStats.actualTurnStats[3] = getBuildedBuildingsCount(); //LICZBA DZIA£AJ¥CYCH BUDYNKÓW
		otherStats.actualTurnStats[4] = WorkersGeneration.instance.GetAllWorkersHired(); //LICZBA PRACOWNIKÓW

		// The last three slots are always 0, so their differences are too.
		otherStats.actualTurnStats[5] = 0; //WYKONYWANA EDUKACJA
		otherStats.actualTurnStats[6] = 0; //coœ dodatkowego
		otherStats.actualTurnStats[7] = 0; //coœ dodatkowego
		

		for (int i = 0; i < otherStats.difference.Length; i++)
		{
			otherStats.difference[i] = otherStats.actualTurnStats[i] - otherStats.oldTurnStats[i]; 
		}
		// Copied after the differences are taken, so the next call compares against this turn.
		for (int i = 0; i < otherStats.difference.Length; i++)
		{
			otherStats.oldTurnStats[i] = otherStats.actualTurnStats[i];
		}
	}

	public void addSpecialEvent(int howMuchTimetoStart, GameObject eventObject)
	{
		specialEventC pending = new specialEventC();
		// Absolute start turn: added at turn 10 with 2 gives 12.
		pending.endTime = TurnCount() + howMuchTimetoStart;
		pending.eventObject = eventObject;
		specialEvent.Add(pending);
	}

	public void checkIfSpecialEventStarts()
	{
		// Entries are never removed here, so an event fires only on the turn that equals its
		// endTime.
		foreach (specialEventC pending in specialEvent)
		{
			if (pending.endTime == TurnCount())
			{
				// Off first, so an object left active by an earlier event starts again (OnEnable).
				pending.eventObject.SetActive(false);
				pending.eventObject.SetActive(true);
				// Opens the event in the UI and enables eventCollider, which stays on until
				// turnOffEventCollider is called.
				NGUIManager.GetInstance().StartEvent();
				eventCollider.SetActive(true);
			}
		}
	}

	public void turnOffEventCollider()
	{
		eventCollider.SetActive(false);
	}
	#endregion
	#endregion
}
