using UnityEngine;

/// <summary>
/// A research of the research tree (NGUIRDManager names the object by the research's number) or a
/// part of the assembly screen. In the tree a click shows the research on the panel's description
/// and ties the panel's buttons to it: the engineers to put on it, start, pause and resume.
/// </summary>
public class GetResearchDescription : MonoBehaviour {

	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private UILabel descriptionLabel;
	[SerializeField]
	private UILabel costLabel;
	[SerializeField]
	private UILabel manHoursLabel;
	[SerializeField]
	private UILabel stateLabel;
	[SerializeField]
	private UILabel engineersLabel;
	[SerializeField]
	private UIButton engineersUpButton;
	[SerializeField]
	private UIButton engineersDownButton;
	[SerializeField]
	private UIButton startButton;
	[SerializeField]
	private UIButton pauseButton;
	[SerializeField]
	private UIButton resumeButton;

	private static GetResearchDescription shown;
	private int research;
	private int engineers;

	void OnEnable()
	{
		if(shown == this)
		{
			showDescription();
		}
	}

	void OnClick()
	{
		shown = this;
		research = int.Parse(name);
		engineers = 0;
		setButton(engineersUpButton, "OnEngineersUp");
		setButton(engineersDownButton, "OnEngineersDown");
		setButton(startButton, "OnStartResearch");
		setButton(pauseButton, "OnPauseResearch");
		setButton(resumeButton, "OnResumeResearch");
		showDescription();
	}

	void setButton(UIButton button, string method)
	{
		button.onClick.Clear();
		button.onClick.Add(new EventDelegate(this, method));
	}

	void showDescription()
	{
		GameState state = GameState.instance;
		Language.researchC r = state.researches[research];
		engineers = Mathf.Min(engineers, state.getAvailableWorkers());
		bool researching = state.isResearching(research);
		bool paused = state.isPaused(research);
		// Start and resume round the chosen engineers' man-hours a turn; none would never advance.
		bool manHours = Mathf.RoundToInt(state.calculateTimeForResearch(engineers)) > 0;

		nameLabel.text = Language.getText(r.name);
		descriptionLabel.text = Language.getText(r.name + "_DESCRIPTION");
		costLabel.text = state.moneyToString(r.cost);
		manHoursLabel.text = r.manHours.ToString();
		engineersLabel.text = engineers.ToString();
		if(r.researchDone)
		{
			stateLabel.text = Language.getText("RESEARCH_DONE");
		}
		else if(paused)
		{
			stateLabel.text = Language.getText("RESEARCH_PAUSED");
		}
		else if(researching)
		{
			stateLabel.text = Language.getText("REMAINING") + state.turnsLeftToEnd(research) + " " + Language.getText("MONTHS");
		}
		else if(state.getCanResearch(research))
		{
			stateLabel.text = Language.getText("RESEARCH_POSSIBLE");
		}
		else
		{
			stateLabel.text = Language.getText("RESEARCH_NOT_POSSIBLE");
		}
		startButton.isEnabled = !researching && manHours && state.getCanResearch(research);
		pauseButton.isEnabled = researching && !paused;
		resumeButton.isEnabled = paused && manHours;
	}

	public void OnEngineersUp()
	{
		engineers++;
		showDescription();
	}

	public void OnEngineersDown()
	{
		if(engineers > 0)
		{
			engineers--;
		}
		showDescription();
	}

	public void OnStartResearch()
	{
		GameState.instance.startResearch(research, engineers);
		engineers = 0;
		showDescription();
	}

	public void OnPauseResearch()
	{
		GameState.instance.pauseResearch(GameState.instance.getFromResearchToResearching(research));
		showDescription();
	}

	public void OnResumeResearch()
	{
		GameState.instance.resumeResearch(GameState.instance.getFromResearchToResearching(research), engineers);
		engineers = 0;
		showDescription();
	}

	/// <summary>
	/// An assembly part (named by its research's number, like a research of the tree) can be used
	/// only when its research is done.
	/// </summary>
	void Start()
	{
		Transform use = transform.FindChild("button_use");
		if(use != null)
		{
			research = int.Parse(name);
			Language.researchC r = GameState.instance.researches[research];
			nameLabel.text = Language.getText(r.name);
			use.GetComponent<UIButton>().isEnabled = r.researchDone;
			transform.FindChild("button_upgrade").GetComponent<UIButton>().isEnabled = r.researchDone;
		}
	}

	/// <summary>
	/// The part leaves its department's list for the side panel.
	/// </summary>
	public void OnUse()
	{
		NGUIAssemblyManager.instance.setPartOnSidePanel(transform.parent.name, gameObject);
		NGUITools.SetActive(gameObject, false);
	}

	public void resetPart()
	{
		NGUITools.SetActive(gameObject, true);
	}
}
