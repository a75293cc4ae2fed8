/*
 * Drives which NGUI panels are visible and how Escape, the pause menu, building clicks and the end
 * of a turn move between them, reached through a static instance set in Awake. Every shown panel
 * goes through showPanel or showPanelDelegate, which append it to activePanels, while hidePanel
 * and hidePanelDelegate remove it. panelCounter tracks how many of those are listed in
 * validPanels, so activePanels.Count > panelCounter means some closable panel is open. Drill-down
 * buttons push the panel they leave onto previousPanel before hiding it, and exit handlers pop
 * that stack to bring the parent back. Ending a turn raises EventStart and blocks Escape; after 32
 * seconds turn_ended advances the game state and raises EventEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUIManager : MonoBehaviour {

	public delegate void OnEventStart();
	/// <summary>
	/// Raised by StartEvent and by the debugIsEventActive inspector toggle; hidePanel unsubscribes
	/// a panel's ActivationHandler.HidePanelEvent from it.
	/// </summary>
	public event OnEventStart EventStart;

	public delegate void OnEventEnd();
	/// <summary>
	/// Raised by EndEvent and by the debugIsEventEnd toggle; hidePanel unsubscribes
	/// ActivationHandler.ShowPanelEvent from it.
	/// </summary>
	public event OnEventEnd EventEnd;

	public delegate void BuildingsInContruction();
	/// <summary>
	/// Raised near the start of EndTurnButton, before any turn costs are charged.
	/// </summary>
	public event BuildingsInContruction build;
	
	public delegate void OnShowPreviousPanel();
	public event OnShowPreviousPanel ShowPreviousPanel;
	
	public delegate void WindowToHide();
	/// <summary>
	/// Raised when OnOptionsButton opens the pause panel.
	/// </summary>
	public event WindowToHide HideWindow;

	public delegate void WindowToShow();
	/// <summary>
	/// Raised when OnOptionsButton closes the pause panel; hidePanel unsubscribes
	/// ActivationHandler.ShowPanel from it.
	/// </summary>
	public event WindowToShow ShowWindow;

	/// <summary>
	/// Cleared when Escape is handled and set again when hidePanel finishes hiding a panel or the
	/// pause window is shown, so a second Escape is ignored while a hide animation is still
	/// running.
	/// </summary>
	private bool readyToClick = true;
	/// <summary>
	/// True between StartEvent and EndEvent; Escape is ignored meanwhile.
	/// </summary>
	private bool eventIsActive=false;

	#region panels
	[SerializeField]
	private GameObject marketPanel;
	[SerializeField]
	public List<GameObject> activePanels = new List<GameObject>();
	[SerializeField]
	private List<GameObject> validPanels = new List<GameObject>();
	[SerializeField]
	private List<GameObject> previousPanel = new List<GameObject>();
	[SerializeField]
	private GameObject assemblyPartsPanel;
	[SerializeField]
	private GameObject newsPanel;
	[SerializeField]
	private GameObject randomEventsPanel;
	[SerializeField]
	private GameObject bankPanel;
	[SerializeField]
	private GameObject bankruptPanel;
	[SerializeField]
	private GameObject startPanel;
	[SerializeField]
	private GameObject warning;
	[SerializeField]
	private GameObject administrationBuildingPanel;
	[SerializeField]
	private GameObject staffManagementPanel;
	[SerializeField]
	private GameObject workersListPanel;
	[SerializeField]
	private GameObject vehicleBuildingPanel;
	[SerializeField]
	private GameObject summaryPanel;
	[SerializeField]
	private GameObject endingTurnPanel;
	[SerializeField]
	private GameObject inMemoriamPanel;
	[SerializeField]
	private GameObject mainGUI;
	[SerializeField]
	private GameObject bottomPanel;
	[SerializeField]
	private GameObject defaultPanel;
	[SerializeField]
	private GameObject endTurnObject;
	[SerializeField]
	private GameObject pausePanel;
	[SerializeField]
	private GameObject buildingsPanel;
	[SerializeField]
	private GameObject tutorialPanel;
	[SerializeField]
	private GameObject conferencePanel;
	[SerializeField]
	private GameObject ResearchDevelopmentPanel;
	[SerializeField]
	private GameObject universityPanel;

	[SerializeField]
	private GameObject tutorialArrow;
	[SerializeField]
	private BlurEffect blurScript;

	/// <summary>
	/// Inspector toggles that fire EventStart or EventEnd once on the next Update and then reset
	/// themselves, without changing eventIsActive.
	/// </summary>
	[SerializeField]
	private bool debugIsEventActive;
	[SerializeField]
	private bool debugIsEventEnd;
	#endregion

	/// <summary>
	/// Number of validPanels entries currently in activePanels, kept by setPanelCounter and lowered
	/// directly by hideUpdatePanelCounter. If two valid panels are shown it is 2; showing one more
	/// panel that is not valid makes activePanels.Count 3 &gt; 2, so Escape closes a panel instead
	/// of opening the pause menu.
	/// </summary>
	[SerializeField]
	private int panelCounter = 0;

	#region singleton
		/// <summary>
		/// Assigned in Awake, so GetInstance returns null until this component has woken up.
		/// </summary>
		private static NGUIManager instance;
		public static NGUIManager GetInstance()
		{
			return instance;
		}
	#endregion
		
		/// <summary>
		/// Remembers that hidePanelDelegate hid the tutorial arrow along with the tutorial panel,
		/// so that showing the tutorial panel again restores the arrow.
		/// </summary>
		private bool tutorialArrowWasActive = false;
	
	/// <summary>
	/// While true, Escape and OnOptionsButton do nothing.
	/// </summary>
	private bool specialCase = false;

	/// <summary>
	/// Turn number the summary panel was last synced to. OnReportsButton and OnExitSummary compare
	/// it with GameState's turn count to tell a summary opened from the administration panel from
	/// one opened by turn_ended.
	/// </summary>
	public int currentTurn;
	
	private void  Awake ()
	{
		instance = this;
	}

	public void startSpecialCase()
	{
		specialCase = true;
	}

	public void stopSpecialCase()
	{
		specialCase = false;
	}
	void Start()
	{
		// Polls every 0.1 s because the start panel needs the language data; showPanelOnStart
		// cancels the repeat once loading is done.
		InvokeRepeating("showPanelOnStart", 0.1f, 0.1f);
	}

	void showPanelOnStart(){
		if(Language.instance.loadingIsDone){
			showPanel(startPanel);
			// With the tutorial off in the profile, the tutorial panel is hidden through
			// OnExitTutorial; otherwise it is shown above the start panel.
			if(!ProfileData.instance.isTutorialOn()){
				NGUIManager.GetInstance().OnExitTutorial();
			}
			else{
				showPanel(tutorialPanel);
			}
			CancelInvoke("showPanelOnStart");
		}
	}

	void Update()
	{
		if(debugIsEventActive)
		{
			if(EventStart != null) EventStart();
			debugIsEventActive = false;
		}

		if(debugIsEventEnd)
		{
			if(EventEnd != null) EventEnd();
			debugIsEventEnd = false;
		}

		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is acted on once per hide: readyToClick stays false until a panel finishes
			// hiding or the pause window is shown.
			if(readyToClick && !eventIsActive && !specialCase)
			{
				readyToClick = false;
				OnEscapeClick();
			}
		}
	}

	public void StartEvent()
	{
		eventIsActive = true;
		if(EventStart!= null) EventStart();
	}

	public void EndEvent()
	{
		eventIsActive = false;
		if(EventEnd != null) EventEnd();
	}

	public bool isEventActive()
	{
		return eventIsActive;
	}



	/// <summary>
    /// The following method deals with what to do when Escape is pressed
    /// Move through all the list of panels, starting from the last one and hides all panels not valid (validPanels list)
    /// </summary>
	private void hideNotValidPanel()
	{
		// Walks activePanels from the most recently added. mismatches equals validPanels.Count only
		// when the panel matches none of them. Only the first such panel is hidden, and the back
		// stack is popped once.
		int mismatches = 0;
		for(int i = 0; i < activePanels.Count; i++)
		{
			mismatches = 0;
			for(int j = 0; j <validPanels.Count; j++)
			{
				if(activePanels[activePanels.Count - 1 - i] != validPanels[j])
				{
					mismatches = mismatches + 1;
				}
			}

			if(mismatches == validPanels.Count)
			{
				hidePanel(activePanels[activePanels.Count - 1 - i]);
				showPreviousPanel();
				return;
			}
		}
	}

	/// <summary>
	/// With more active panels than counted valid ones, some closable panel is open: the pause
	/// panel gets its own Escape handling, otherwise the newest panel that is not valid is closed.
	/// When only valid panels are open, Escape toggles the pause menu instead.
	/// </summary>
	private void OnEscapeClick()
    {
		if(activePanels.Count > panelCounter)
		{
			if(pausePanel.activeSelf)
            {
                NGUIPauseManager.instance.OnEscapeClickPause();
				return;
            }
			hideNotValidPanel();
		}
		else
		{
			OnOptionsButton();
		}
		
    }

	public void OnOptionsButton()
	{
		if(specialCase)
		{
			return;
		}
		// Toggles pause: closing it turns the blur off and raises ShowWindow, while opening it
		// turns the blur on and raises HideWindow.
		if(pausePanel.activeSelf)
		{
			hidePanel(pausePanel);
			blurScript.enabled = false;
			if(ShowWindow != null)
			{
				ShowWindow();
			}
		}
		else
		{
			showPanel(pausePanel);
			blurScript.enabled = true;
			if(HideWindow != null) 
			{
				HideWindow();
			}
		}
	}

	public void OnStartConference(){
		showPanel(conferencePanel);
	}

	/// <summary>
	/// The Start button from startPanel is pressed
	/// </summary>
	public void OnStartGame()
	{
		showPanel(mainGUI);
		showPanel(bottomPanel);
		showPanel(conferencePanel);
	}

	public void OnExitAdministration()
	{
		hidePanel(administrationBuildingPanel);
	}

	public void OnExitStaff()
	{
		// Pops the back stack before hiding. When that empties the stack, hidePanel sees Count 0
		// and zooms the camera out for a ZoomIn-tagged panel.
		showPreviousPanel();
		hidePanel(staffManagementPanel);
	}

	public void OnExitBank()
	{
		showPreviousPanel();
		hidePanel(bankPanel);
	}
	
	public void OnExitBuildings()
	{
		showPreviousPanel();
		hidePanel(buildingsPanel);
	}

	public void OnExitWorkersL()
	{
		showPreviousPanel();
		hidePanel(workersListPanel);
	}
	
	public void OnExitUniversity()
	{
		hidePanel(universityPanel);
	}
	
	public void OnExitSummary()
	{	
		// Equal turn numbers mean the summary was opened through OnReportsButton, which pushed the
		// administration panel, so that panel is popped back. Otherwise the summary came from
		// turn_ended after addTurn; currentTurn catches up and a special event may start instead.
		if(currentTurn == GameState.instance.TurnCount ()){
			showPreviousPanel();
		}
		else{
			currentTurn = GameState.instance.TurnCount();
			GameState.instance.checkIfSpecialEventStarts();
		}
		
		hidePanel(summaryPanel);
	}
	
	public void OnExitEndingTurn()
	{
		hidePanel(endingTurnPanel);
	}
	
	public void OnExitMemoriam()
	{
		hidePanel(inMemoriamPanel);
	}

	public void OnExitDefaultPanel()
	{
		hidePanel(defaultPanel);
	}
	
	public void OnExitTutorial()
	{
		hidePanel(tutorialPanel);
	}
	
	public void OnExtiResearchDevelopment()
	{
		hidePanel(ResearchDevelopmentPanel);
	}
	
	public void OnExtiAssemblyR()
	{
		hidePanel(vehicleBuildingPanel);
	}
	
	public void OnExtiAssemblyParts()
	{
		showPreviousPanel();
		hidePanel(assemblyPartsPanel);
	}

	/// <summary>
    /// MENU
    /// ASSEMBLY BUTTON: ASSEMBLY PARTS\MARKET
    /// </summary>
	public void OnMarketButton()
	{
		// Pushing before hidePanel keeps the back stack non-empty, so hiding the parent does not
		// zoom the camera out.
		savePreviousPanel(assemblyPartsPanel);
		hidePanel(assemblyPartsPanel);
		showPanel(marketPanel);
	}
	public void OnExitMarketButton()
	{
		showPreviousPanel();
		hidePanel(marketPanel);
	}

	/// <summary>
    /// MENU
    /// ADMINISTRATION BUILDING BUTTON: SUMMARY
    /// </summary>
	public void OnReportsButton()
	{
		// The parent is pushed only while no new turn is pending, matching the pop condition in
		// OnExitSummary.
		if(currentTurn == GameState.instance.TurnCount ()){
			savePreviousPanel(administrationBuildingPanel);
		}
		OnExitAdministration();
		showPanel(summaryPanel);
	}

	/// <summary>
    /// MENU
    /// ADMINISTRATION BUILDING BUTTON: STAFF MANAGEMENT
    /// </summary>
	public void OnStaffMButton()
	{
		savePreviousPanel(administrationBuildingPanel);
		OnExitAdministration();
		showPanel(staffManagementPanel);
	}

	/// <summary>
    /// MENU
    /// VEHICLE BUILDING BUTTON: ASSEMBLY PARTS
    /// </summary>
	public void OnBuildAssemblyParts()
	{
		savePreviousPanel(vehicleBuildingPanel);
		OnExtiAssemblyR();
		showPanel(assemblyPartsPanel);
	}


	/// <summary>
    /// MENU
    /// ADMINISTRATION BUILDING BUTTON: BANK
    /// </summary>
	public void OnBankButton()
	{
		savePreviousPanel(administrationBuildingPanel);
		OnExitAdministration();
		showPanel(bankPanel);
	}

	/// <summary>
    /// MENU
    /// ADMINISTRATION BUILDING BUTTON: MARKETING
    /// </summary>
	public void OnMarketingButton()
	{

	}

	/// <summary>
    /// WORDLIST
    /// ADMINISTRATION BUILDING BUTTON: BUILDINGS
    /// </summary>
	public void OnBuildingsButton()
	{
		savePreviousPanel(administrationBuildingPanel);
		OnExitAdministration();
		showPanel(buildingsPanel);
	}

	/// <summary>
    /// STAFF MANAGEMENT BUTTON: WORKERS LIST
    /// </summary>
	public void OnOpenWorkersL()
	{
		savePreviousPanel(staffManagementPanel);
		hidePanel(staffManagementPanel);
		showPanel(workersListPanel);
	}
	
	public void OnBankrupt()
	{
		showPanel(bankruptPanel);
	}

	/// <summary>
    /// MENU
    /// BUTTON: END TURN
    /// </summary>
	public void EndTurnButton()
	{
		showPanel(endingTurnPanel);
		// Sets eventIsActive so that Escape is ignored until turn_ended calls EndEvent 32 seconds
		// later.
		StartEvent();
		Invoke("turn_ended", 32);
		endTurnObject.SetActive(true);
		if(build != null) build();
		// Charges program expenses and the workers' payday.
		GameState.instance.Cost(GameState.instance.ProgramExpenses(), 1);
		GameState.instance.Cost(WorkersGeneration.instance.payday(), 0);
		GameState.instance.UpdateEducationProgress();
		// An extra 5000 is charged each turn while the tutorial manager on the tutorial panel's
		// parent reports the financial advisor as on.
		if(tutorialPanel.transform.parent.GetComponent<NGUITutorialManager>().financialAdvisorStatus())
		{
			GameState.instance.Cost(5000, 0);
		}
		
		// A loan whose end turn equals the current turn is closed instead of paid. One that ends
		// later charges its monthly payment rounded to a whole number; Mathf.RoundToInt rounds
		// halves to even, so 1234.5 becomes 1234.
		if(GameState.instance.bankLoan.endLoan == GameState.instance.TurnCount()){
			GameState.instance.endLoan();
		}
		else if(GameState.instance.isLoaned() && GameState.instance.bankLoan.endLoan > GameState.instance.TurnCount()) // IF HAVE ANY LOAN
		{
			GameState.instance.Cost(Mathf.RoundToInt(GameState.instance.bankLoan.monthlyPayment), 13);
		}
		if(GameState.instance.isDeposit() && GameState.instance.TurnCount() == GameState.instance.bankDeposit.endLoan)
		{
			GameState.instance.endDeposit();
		}
	}

	/// <summary>
	/// Runs through Invoke from EndTurnButton. It advances the turn first, so TurnCount no longer
	/// equals currentTurn when the summary it shows is later closed.
	/// </summary>
	void turn_ended()
	{
		GameState.instance.addTurn();
		endTurnObject.SetActive(false);
		EndEvent();
		GameState.instance.UpdatePrestige();
		GameState.instance.calculateDifferenceBetweenTurns();
		hidePanel(endingTurnPanel);
		showPanel(summaryPanel);
		// Month 1 resets the yearly conference count.
		if(moveTimeline.instance.GetMonth() == 1)
		{
			GameState.instance.resetConferenceYearCount();
		}

		GameState.instance.OnNegativeMoney();

		GameState.instance.ResetOnNewTurn();
		GameState.instance.UpdateBannedWorkersOnEndTurn();

		RandomEventsManager.instance.GetRandomEvent();

		GameState.instance.checkIfProjectEnded();
		GameState.instance.CalculateResearchOnEndTurn();
	}

	/// <summary>
    /// MENU
    /// BUTTON: IN MERORIAM
    /// </summary>
	public void OnOpenMemoriam()
	{
		showPanel(inMemoriamPanel);
	}


	/// <summary>
    /// FRONTLINE
    /// BUILDING: RESEARCH DEVELOPMENT
    /// </summary>
	public void OnResearch()
	{
		// Status is looked up by the name of the collider under the last UI click. Only status 2
		// opens the panel; any other status shows the in-construction warning for the given text
		// key.
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(ResearchDevelopmentPanel);
		}
		else
		{
			OnWarningShow("RESEARCH_DEVELOPMENT");
		}
	}

	/// <summary>
    /// FRONTLINE
    /// BUILDING: ASSEMBLY ROOM
    /// </summary>
	public void OnAssemblyR()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(vehicleBuildingPanel);
		}
		else
		{
			OnWarningShow("ASSEMBLY_ROOM");
		}
	}
	
	// admin
	public void OnOpenAdministrationB()
	{
		showPanel(administrationBuildingPanel);
	}
	
	public void OnOpenNews()
	{
		showPanel(newsPanel);
	}
	
	public void OnExitNews()
	{
		hidePanel(newsPanel);
	}
	
	//airport
	public void OnOpenAirport()
	{
		// Like the other building handlers below it, opens the shared defaultPanel when the status
		// is 2 and otherwise warns with the building's own text key.
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("AIRPORT");
		}
	}

	// cemetery
	public void OnOpenCemetery()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("CEMETERY");
		}
	}
	
	// astronaut complex
	public void OnOpenAstronautC()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("ASTRONAUT_COMPLEX");
		}
	}
	
	// launch facility small
	public void OnOpenLaunchSmall()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("LAUNCH_FACILITY_S");
		}
	}
	
	// launch facility medium
	public void OnOpenLaunchMedium()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("LAUNCH_FACILITY_M");
		}
	}
	
	// launch facility big
	public void OnOpenLaunchBig()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("LAUNCH_FACILITY_B");
		}
	}
	
	// mars program
	public void OnOpenMarsProgram()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("MARS_PROGRAM");
		}
	}

	//mission control
	public void OnOpenMissionControl()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("MISSION_CONTROL");
		}
	}
	
	// moon program
	public void OnOpenMoonProgram()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("MOON_PROGRAM");
		}
	}

	// museum
	public void OnOpenMuseum()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("MUSEUM");
		}
	}

	// nsa
	public void OnOpenNSA()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("NATIONAL_SPACE_AGENCY");
		}
	}
	
	// NEOP
	public void OnOpenNEOP()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("NEAR_EARTH_ORBIT_PROGRAM");
		}
	}

	// port
	public void OnOpenPort()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("PORT");
		}
	}
	
	// rocket program
	public void OnOpenRocketProgram()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("ROCKET_PROGRAM");
		}
	}
	
	// satellite program
	public void OnOpenSatelliteProgram()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("SATELLITE_PROGRAM");
		}
	}

	// sea launch program
	public void OnOpenSeaLaunchProgram()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("SEA_LAUNCH_FACILITY");
		}
	}
	
	// space station program
	public void OnOpenSpaceStationProgram()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("SPACE_STATION_PROGRAM");
		}
	}

	// tourist agency
	public void OnOpenTouristAgency()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("TOURIST_AGENCY");
		}
	}

	// tracking station
	public void OnOpenTrackingStation()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(defaultPanel);
		}
		else
		{
			OnWarningShow("TRACKING_STATION");
		}
	}
	
	// university
	public void OnOpenUniversity()
	{
		if(GameState.instance.GetBuildingStatus(UICamera.lastHit.collider.name) == 2)
		{
			showPanel(universityPanel);
		}
		else
		{
			OnWarningShow("UNIVERSITY");
		}
	}

	/// <summary>
	/// Rewinds the first child's legacy animation clip to time 0 at speed 1 and plays it. Once the
	/// clip's length has elapsed, it deactivates the panel and re-enables Escape.
	/// </summary>
	IEnumerator hideAnimatedPanel(GameObject panelName)
	{
		panelName.transform.GetChild(0).animation[panelName.transform.GetChild(0).animation.clip.name].time = 0f;
		panelName.transform.GetChild(0).animation[panelName.transform.GetChild(0).animation.clip.name].speed = 1f;
		panelName.transform.GetChild(0).animation.Play();

        yield return new WaitForSeconds(panelName.transform.GetChild(0).animation.clip.length);

        NGUITools.SetActive(panelName, false);
		readyToClick = true;
    }

    public void zoomOut(GameObject panelName){
        // Only panels tagged ZoomIn make the camera zoom out.
        if(panelName.tag == "ZoomIn"){
            cameraMovement.instance.ZoomOut();
        }
    }

	/// <summary>
    /// This method show a panel to hide and keep reference at the last one added to show.
    /// </summary>
	public void hidePanel(GameObject panelName)
	{
		// An empty back stack means no parent panel will come back, so the camera may zoom out.
		if(previousPanel.Count == 0){
            zoomOut(panelName);
        }
		// The counter is updated before the Remove below, because setPanelCounter only decrements
		// while the panel is still in activePanels.
		setPanelCounter(panelName, true);	
		// && binds tighter than ||: the panel is removed when the list holds at least panelCounter
		// entries, or when the start panel is open alongside another panel.
		if(activePanels.Count >= panelCounter || activePanels.Contains(startPanel) && activePanels.Count > 1)
		{
			activePanels.Remove(panelName);
		}

		// Detaches the panel's ActivationHandler from the window and event notifications while the
		// panel is hidden.
		if(panelName.GetComponent<ActivationHandler>()!=null)
		{
			ShowWindow -= panelName.GetComponent<ActivationHandler>().ShowPanel;
			EventEnd -= panelName.GetComponent<ActivationHandler>().ShowPanelEvent;
			EventStart -= panelName.GetComponent<ActivationHandler>().HidePanelEvent;
		}

		// Panels whose first child has a legacy Animation fade out through the coroutine, which
		// restores readyToClick when it finishes.
		if(panelName.transform.GetChild(0).animation)
		{
			StartCoroutine(hideAnimatedPanel(panelName));
		}
		else
		{
			NGUITools.SetActive(panelName, false);
			readyToClick = true;
		}
	}

	/// <summary>
	/// Hides a panel without the back-stack zoom check and without detaching ActivationHandler. It
	/// removes the panel from activePanels unconditionally and parks the tutorial arrow if it was
	/// showing.
	/// </summary>
	public void hidePanelDelegate(GameObject panelName)
	{
		setPanelCounter(panelName, true);
		if(panelName.transform.GetChild(0).animation)
		{
			StartCoroutine(hideAnimatedPanel(panelName));
		}
		else
		{
			NGUITools.SetActive(panelName, false);
		}
		if(panelName == tutorialPanel && tutorialArrow.activeSelf)
        {
            tutorialArrowWasActive = true;
            tutorialArrow.SetActive(false);
        }
		activePanels.Remove(panelName);
	}

	/// <summary>
    /// This method show a panel to show and keep reference at the last one added to show.
    /// </summary>
	public void showPanel(GameObject panelName)
	{
		// Counted before Add, since setPanelCounter increments only while the panel is not yet in
		// activePanels; showing a valid panel twice counts it once.
		setPanelCounter(panelName, false);
		if(!activePanels.Contains(panelName))
		{
			activePanels.Add(panelName);
		}
		NGUITools.SetActive(panelName, true);
		
		// Escape leaves readyToClick false and can open the pause window through OnOptionsButton,
		// which hides nothing; setting it here lets the next Escape through.
		if(panelName.name == "pauseWindow")
		{
			readyToClick = true;
		}
		if(panelName == tutorialPanel && tutorialArrowWasActive)
        {
            tutorialArrowWasActive = false;
            tutorialArrow.SetActive(true);
        }
	}

	/// <summary>
	/// Same as showPanel except that it never restores readyToClick.
	/// </summary>
	public void showPanelDelegate(GameObject panelName)
	{
		setPanelCounter(panelName, false);
		if(!activePanels.Contains(panelName))
		{
			activePanels.Add(panelName);
		}
		NGUITools.SetActive(panelName, true);
		if(panelName == tutorialPanel && tutorialArrowWasActive)
        {
            tutorialArrowWasActive = false;
            tutorialArrow.SetActive(true);
        }	
	}

	/// <summary>
	/// Drops a panel from activePanels without touching its visibility or panelCounter.
	/// </summary>
	public void RemovePanel(GameObject g){
		activePanels.Remove(g);
	}

	/// <summary>
	/// Toggles visibility only and leaves activePanels and panelCounter alone, so the panel never
	/// counts for Escape handling.
	/// </summary>
	public void showNormalPanel(GameObject panelName)
	{
		NGUITools.SetActive(panelName, true);
	}
	
	public void hideNormalPanel(GameObject panelName)
	{
		NGUITools.SetActive(panelName, false);
	}


	public void OnWarningShow(string buildingName)
	{
		// Ignored while the warning is still visible, so repeated clicks do not restart the fade.
		if(!warning.activeSelf)
		{
			showNormalPanel(warning);
			// The message is the building's text followed by the in-construction text, both looked
			// up by key.
			warning.GetComponent<UILabel>().text = Language.getText(buildingName) + Language.getText("BUILDING_IN_CONSTRUCTION");
			// Restores full opacity and restarts the alpha tween from its first frame.
			warning.GetComponent<UILabel>().alpha = 1f;
			warning.GetComponent<TweenAlpha>().enabled = true;
			warning.GetComponent<TweenAlpha>().ResetToBeginning();
			warning.GetComponent<TweenAlpha>().PlayForward();
		}
	}

	public void OnWarningHide()
	{
		hideNormalPanel(warning);
	}

	/// <summary>
	/// Only panels in validPanels affect the counter, and only on a real change of their membership
	/// in activePanels.
	/// </summary>
	private void setPanelCounter(GameObject panelName, bool hide){
		if(validPanels.Contains(panelName))
		{
			if(hide){
				if(activePanels.Contains(panelName)){
					panelCounter--;
				}
			}
			else{
				if(!activePanels.Contains(panelName)){
					panelCounter++;
				}
			}
		}
	}

	/// <summary>
	/// Lowers the counter by one with no membership check.
	/// </summary>
	public void hideUpdatePanelCounter(){
		panelCounter --;
	}

	#region save_panels
		/// <summary>
		/// He following methods deals with back button functionality
		/// </summary>
		void savePreviousPanel(GameObject panelName)
		{
			previousPanel.Add(panelName);
		}
	
		/// <summary>
		/// Pops the newest parent and calls SavePanel on its ActivationHandler; with an empty stack
		/// it does nothing.
		/// </summary>
		void showPreviousPanel()
		{
			if(previousPanel.Count > 0)
			{
				previousPanel[previousPanel.Count - 1].GetComponent<ActivationHandler>().SavePanel();
				previousPanel.RemoveAt(previousPanel.Count - 1);
			}
		}
	#endregion
		
		public void ShowRandomEvent()
		{
			showPanel(randomEventsPanel);
		}
}
