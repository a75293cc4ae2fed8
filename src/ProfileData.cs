/*
 * Holds the player's profile text, money, in-game date and tutorial progress as serialized fields,
 * reachable through a static instance set in Awake. saveProfileData stores the entered strings,
 * while savaData copies current money from GameState and the date from moveTimeline, so the stored
 * money and date change only when savaData runs.
 */
using UnityEngine;

public class ProfileData : MonoBehaviour {

	[SerializeField]
	[SerializeThis]
	private string m_profileName;
	[SerializeField]
	[SerializeThis]
	private string m_profileCountry;
	[SerializeField]
	[SerializeThis]
	private string m_profileCompany;

	[SerializeThis]
	[SerializeField]
	private int m_money;

	[SerializeField][SerializeThis]
	public moveTimeline.date m_date;

	[SerializeField]
	[SerializeThis]
	public int m_tutorialGlobalCounter;
	[SerializeField]
	[SerializeThis]
	public int m_tutorialGlobalStageCounter;
	[SerializeThis]
	[SerializeField]
	public int m_tutorialGlobalStartCounter;
	[SerializeThis]
	[SerializeField]
	public bool[] m_tutorialsDone;
	[SerializeThis]
	[SerializeField]
	public bool m_tutorialClosed;

	[SerializeThis]
	[SerializeField]
	private bool m_tutorialIsOn = true;
	
	/// <summary>
	/// Points to the last ProfileData whose Awake ran, and is null before that.
	/// </summary>
	public static ProfileData instance;

	private void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
	}

	public bool continueGame()
	{
		// A game can continue only when all three profile strings are non-empty.
		if(m_profileCompany.Length != 0 && m_profileCountry.Length != 0 && m_profileName.Length != 0)
		{
			return true;
		}

		return false;
	}

	public void saveProfileData(string name ,string company,string country)
	{
		m_profileName = name;
		m_profileCompany = company;
		m_profileCountry = country;
	}

	private void saveMoney()
	{
		m_money = GameState.instance.getMoney();
	}

	public void savaData()
	{
		saveMoney();
		m_date = moveTimeline.instance.getDateStruct();
	}

	public moveTimeline.date getDate()
	{
		return m_date;
	}

	public void turnTutorial(bool on)
	{
		m_tutorialIsOn = on;
	}

	public bool isTutorialOn()
	{
		return m_tutorialIsOn;
	}

	public void closeTutorial(bool close)
	{
		m_tutorialClosed = close;
	}
	
}
