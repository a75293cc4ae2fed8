/*
 * Drives an NGUI screen for assembling one object from research parts grouped by department.
 * chooseBuilding picks the object before the panel is enabled. OnEnable then groups that object's
 * research dependencies into departments with one empty part slot each and builds the side and
 * main panel widgets, which OnDisable destroys again. Picking or dropping a part and adding or
 * taking an engineer each re-run checkRequirements, which decides whether the mount button shows.
 * mountObject commits the engineers through GameState, flags that a satellite exists and switches
 * to the market view.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NGUIAssemblyManager : MonoBehaviour {
	/// <summary>
	/// Department names come from these values: a research tree ID such as "2.10" loses its dot and
	/// parses to 210, LANDING_SYSTEMS, which is why some groups run on to 110 or 210.
	/// </summary>
	public enum tree {
		//Propulsion
		ROCKET_PROPULSION = 0,
		JET_PROPULSION = 1,
		LASER_PROPULSION = 2,
		ELECTRIC_PROPULSION = 3,
		NUCLEAR_PROPULSION = 4,
		SOLAR_PROPULSION = 5,
		ELECTROMAGNETIC_PROPULSION = 6,
		
		//Vehicles
		SPACE_SUITS = 10,
		SPACEPLANES = 11,
		CAPSULES = 12,
		VTVL_VEHICLES = 13,
		ROCKETS = 14,
		SATELLITES = 15,
		SPACE_STATIONS = 16,
		LANDERS = 17,
		IMPACTORS = 18,
		ROVERS = 19,
		SPACESHIPS = 110,
		PLANETARY_BASES = 111,
		STRATOSPHERIC_PLATFORMS = 112,
		
		//Supporting
		LIFE_SUPPORTSYSTEMS = 20,
		COMMUNICATION_SYSTEMS = 21,
		OPTICAL_SYSTEMS = 22,
		RADAR_SYSTEMS = 23,
		THERMAL_PROTECTION_SYSTEMS = 24,
		AWIONIC_SYSTEMS = 25,
		POWER_SUPPLY_SYSTEMS = 26,
		THRUSTER_SYSTEMS = 27,
		REMOTE_MANIPULATION_SYSTEMS = 28,
		DOCKING_SYSTEMS = 29,
		LANDING_SYSTEMS = 210,
		SPACE_TOOLS = 211,
		
		//Common
		MATERIALS = 30,
		PSYCHOLOGY = 31,
		BIOLOGY = 32,
		AERONAUTICS = 33
	}

	[Serializable]
	public class partsDepartmentC
	{
		public string departmentName;
		public string ID;
		/// <summary>
		/// Research IDs in this department, and below them the part widgets built for those IDs in
		/// the same order.
		/// </summary>
		public List<int> researchID = new List<int>();
		public List<GameObject> researchObj = new List<GameObject>();

	}
	[Serializable]
	public class assignedPartsC
	{
		public string name;
		public string department;
		public GameObject partObj;
	}
	[SerializeField] private List<partsDepartmentC> m_departments = new List<partsDepartmentC>();
	/// <summary>
	/// One slot per department, matched by department name; its count is the number of parts needed
	/// to mount.
	/// </summary>
	[SerializeField] private List<assignedPartsC> m_assignedParts = new List<assignedPartsC>();
	[SerializeField] private List<GameObject> m_sidePanelObjects = new List<GameObject>();
	[SerializeField] private List<GameObject> m_mainPanelDepartments = new List<GameObject>();
	
	//WIDGETS
	[SerializeField] private GameObject m_gridMain;
	[SerializeField] private UIGrid m_gridSidePanel;
	[SerializeField] private GameObject m_department;
	[SerializeField] private GameObject m_sidePanelObject;
	[SerializeField] private GameObject m_part;
	[SerializeField] private UILabel m_titleSidePanel;
	[SerializeField] private GameObject m_bottomTable;
	[SerializeField] private UILabel m_reliabilityLabel;
	[SerializeField] private UILabel m_engineersCounter;
	[SerializeField] private GameObject m_mountButton;
	private int m_assignedEngineersToObject;

	/// <summary>
	/// Raised when a part is chosen and lowered when a set part is dropped; compared with the slot
	/// count.
	/// </summary>
	private int m_choosenPartsCount;
	private bool m_added;
	private int m_buildingID;
	private int m_reliabilityTotal;
	private bool m_satellite;

	public static NGUIAssemblyManager instance;
	/// <summary>
	/// The static instance points at whichever manager woke last.
	/// </summary>
	private void Awake(){	
		instance = this;
	}

	private void OnEnable() {
		m_reliabilityLabel.text = "0";
		m_reliabilityTotal = 0;
		m_choosenPartsCount = 0;
		m_engineersCounter.text = "0";
		m_assignedEngineersToObject = 0;
		// With the engineer count just reset to zero, this hides the mount button whatever the
		// parts.
		checkRequirements ();
		// Must come before both fill calls, which build one widget set for each entry in
		// m_departments.
		getDepartment(m_buildingID);

		//fill side panel
		fillSidePanel();
		//fill main panel
		fillMainPanel();

		m_titleSidePanel.text = Language.getText(Language.instance.assemblyObjects[m_buildingID].name);
	}

	public void chooseBuilding(int id) {
		m_buildingID = id;
	}

	//Get list of paticipated departments
	private void getDepartment(int id) {
		// Each dependency goes into every department with the same tree ID; a department and its
		// empty part slot are created only when none matches.
		for (int i = 0; i < Language.instance.assemblyObjects[id].dependencies.Count;i++) {
			m_added = false;
			Language.researchC research =  Language.instance.researches[Language.instance.assemblyObjects[id].dependencies[i]];
			foreach (partsDepartmentC dep in m_departments) {
				if(dep.ID == research.tree) {
					dep.researchID.Add(Language.instance.assemblyObjects[id].dependencies[i]);
					m_added = true;
				}
			}
			if(!m_added){
				partsDepartmentC newDep = new partsDepartmentC();
				newDep.ID =  research.tree;
				// An ID whose digits match no enum value gives the number itself as the name.
				newDep.departmentName = ((tree)(int.Parse((research.tree).Replace(".", string.Empty)))).ToString();
				newDep.researchID.Add(Language.instance.assemblyObjects[id].dependencies[i]);
				m_departments.Add(newDep);

				assignedPartsC newPart = new assignedPartsC();
				newPart.name = string.Empty;
				newPart.department = newDep.departmentName;
				m_assignedParts.Add(newPart);
			}
		}
	}

	//Fill rigth side panel
	private void fillSidePanel() {
		foreach (partsDepartmentC partD in m_departments) {
			m_sidePanelObjects.Add(NGUITools.AddChild(m_gridSidePanel.gameObject, m_sidePanelObject));
			// Named after the department so the part handlers can find this entry by name.
			m_sidePanelObjects[m_sidePanelObjects.Count-1].name = partD.departmentName;
			m_sidePanelObjects[m_sidePanelObjects.Count-1].transform.GetChild(0).GetComponent<UILabel>().text = Language.getText(partD.departmentName);
			NGUITools.SetActive(m_sidePanelObjects[m_sidePanelObjects.Count-1], true);
		}
		m_gridSidePanel.Reposition();
	}

	//Create main panel and button into panel
	private void fillMainPanel(){
		for (int i = 0; i<m_departments.Count;i++) {
			m_mainPanelDepartments.Add(NGUITools.AddChild(m_gridMain, m_department));
			m_mainPanelDepartments[i].name = m_departments[i].departmentName;
			// Each block sits below the previous one by 121 plus 39 per part that block holds: a
			// first block at 0 with 3 parts puts the second at -121 - 117 = -238.
			if(i>0)
				m_mainPanelDepartments[i].transform.localPosition = new Vector3(m_mainPanelDepartments[i].transform.localPosition.x, m_mainPanelDepartments[i-1].transform.localPosition.y - 121f -m_departments[i-1].researchID.Count*39, m_mainPanelDepartments[i].transform.localPosition.z );
			else m_mainPanelDepartments[i].transform.localPosition = new Vector3(m_mainPanelDepartments[i].transform.localPosition.x, 0, m_mainPanelDepartments[i].transform.localPosition.z );
			for (int j = 0; j<m_departments[i].researchID.Count;j++){
				GameObject partObj = NGUITools.AddChild(m_mainPanelDepartments[i], m_part);
				// Parts stack 39 apart from -97, so j = 2 sits at -175; the name is the research
				// ID, which is later parsed back with int.Parse and looked up with FindChild.
				partObj.transform.localPosition = new Vector3(53.92822f,  -97 - j*39, partObj.transform.localPosition.z );
				partObj.name = m_departments[i].researchID[j].ToString();
				NGUITools.SetActive(partObj, true);
				m_departments[i].researchObj.Add(partObj);
			}
			NGUITools.SetActive(m_mainPanelDepartments[i], true);
			GameObject bottomTable =  NGUITools.AddChild(m_mainPanelDepartments[i], m_bottomTable);
			// Placed just below the last part: with 3 parts, at -94 - 117 = -211.
			bottomTable.transform.localPosition = new Vector3(54.02237f, -94 - m_departments[i].researchID.Count*39, 0);
			NGUITools.SetActive(bottomTable, true);
		}
	}

	private void OnDisable() {
		foreach (GameObject department in m_mainPanelDepartments) {
			// Destroying and clearing everything lets the next OnEnable rebuild from scratch for
			// whichever building is chosen then.
			Destroy(department);
		}
		foreach (GameObject department in m_sidePanelObjects) {
			Destroy(department);
		}
		m_departments.Clear();
		m_mainPanelDepartments.Clear();
		m_sidePanelObjects.Clear();
		m_assignedParts.Clear();
	}

	//Show part information on side panel
	public void setPartOnSidePanel(string department, GameObject obj){
		foreach (partsDepartmentC dep in m_departments) {
			if(department == dep.departmentName)
				foreach (GameObject researchObj in  dep.researchObj) {
				// Disabling the buttons of every part in the department keeps a second part from
				// being picked until the choice is dropped.
				researchObj.transform.FindChild("button_use").GetComponent<UIButton>().isEnabled = false;
				researchObj.transform.FindChild("button_upgrade").GetComponent<UIButton>().isEnabled = false;
				}
		}

		foreach (assignedPartsC pts in m_assignedParts) {
			if(department == pts.department) {
				pts.name = obj.name;
				pts.partObj = obj;
			}
		}

		foreach (GameObject panelDepartment in m_sidePanelObjects){
			if (department == panelDepartment.name) {
				panelDepartment.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text =  Language.getText(Language.instance.researches[int.Parse(obj.name)].name);
			}
		}
		m_choosenPartsCount ++;
		checkRequirements();
		calculateReliability ();
	}

	//delete part from chosen parts
	public void changeChoosenPart(GameObject obj){
		// The department is taken from the name of obj's fourth ancestor, which must equal a
		// department name for anything below to change.
		string dep = obj.transform.parent.parent.parent.parent.name;
		foreach (assignedPartsC pts in m_assignedParts) {
			if(dep == pts.department) {
				foreach (GameObject department in m_mainPanelDepartments) {
					// A part is reset and uncounted only if the slot held one; both empty and the
					// single-space marker set below mean no part.
					if (department.name == dep)
						if (pts.name != string.Empty && pts.name != " ") {
							GameObject part = department.transform.FindChild(pts.name).gameObject;
							part.GetComponent<GetResearchDescription>().resetPart();
							m_choosenPartsCount --;
						}
				}
				pts.name = " ";
				pts.partObj = null;
				foreach (GameObject panelDepartment in m_sidePanelObjects){
					if (dep == panelDepartment.name) {
						panelDepartment.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text =  string.Empty;
					}
				}
			}
		}
		foreach (partsDepartmentC depart in m_departments) {
			if(dep == depart.departmentName)
				foreach (GameObject researchObj in  depart.researchObj) {
					// Only parts whose research is done get their buttons back.
					if(Language.instance.researches[int.Parse(researchObj.name)].researchDone){
						researchObj.transform.FindChild("button_use").GetComponent<UIButton>().isEnabled = true;
						researchObj.transform.FindChild("button_upgrade").GetComponent<UIButton>().isEnabled = true;
					}
				}
		}

		checkRequirements ();
		calculateReliability ();
	}

	//button on press
	public void addEngineer() {
		int available = GameState.instance.getAvailableWorkers();
		int count = int.Parse(m_engineersCounter.text);
		// The counter label holds the running value, and it rises only while below the available
		// workers GameState reports: with 5 available it stops at 5.
		if (available > 0 && count <available ) {
			m_engineersCounter.text = (count+1).ToString();
			m_assignedEngineersToObject = count+1;
		}
		checkRequirements ();
	}

	//button on press
	public void takeEngineer() {
		int count = int.Parse(m_engineersCounter.text);
		// Never drops below zero.
		if (count > 0) {
			m_engineersCounter.text = (count-1).ToString();
			m_assignedEngineersToObject =  count-1;
		}
		checkRequirements ();
	}

	private void calculateReliability() {
		int sum = 0;
		for (int i = 0; i < m_assignedParts.Count; i++)
		{
			// A department without a chosen part adds nothing but still counts in the divisor, so
			// 90 in one of two slots averages to 45.
			if (m_assignedParts[i].partObj) {
				// Quality comes from the part's label text with the percent sign removed, "85%"
				// giving 85.
				sum +=  int.Parse(m_assignedParts[i].partObj.transform.FindChild("label_quality").GetComponent<UILabel>().text.Replace("%", string.Empty));
			}
		}
		// The average over the building's departments: 240 over 3 departments gives 80.
		m_reliabilityTotal = Mathf.RoundToInt((float)sum/m_assignedParts.Count);
		m_reliabilityLabel.text = m_reliabilityTotal.ToString();
	}

	//Mount object
	public void mountObject() {
		// The engineers on the counter, at least the 10 needed to show the mount button.
		GameState.instance.assignEngineersToWork (m_assignedEngineersToObject, -2, 1); 
		// haveSatellite returns this flag.
		m_satellite = true;
		//reset all
		m_reliabilityLabel.text = "0";
		m_engineersCounter.text = "0";
		m_assignedEngineersToObject = 0;
		// Only the slots are cleared here; the departments and widgets stay until OnDisable.
		m_assignedParts.Clear();
		NGUIManager.GetInstance().OnMarketButton();
	}

	//check necessary count of parts and engineers
	private void checkRequirements() {
		// With 3 slots, 3 chosen parts and 10 engineers the button shows; 9 engineers or a missing
		// part hides it.
		if ((m_choosenPartsCount == m_assignedParts.Count) && m_assignedEngineersToObject > 9) {
			NGUITools.SetActive(m_mountButton, true);
		}
		else {
			NGUITools.SetActive(m_mountButton, false);
		}
	}

	//PUBLIC
	public bool haveSatellite() {
		return m_satellite;
	}
}
