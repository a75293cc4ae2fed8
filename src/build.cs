/*
 * Advances a construction site one stage per ended turn. startBuilding subscribes buildBuilding to
 * the NGUIManager build event, and each event runs endTurnBuild after a short random delay to show
 * the next stage object and update the remaining-months label. buildTime is the current stage
 * index, and months left equal the stage count minus buildTime + 1. On the final stage, or one
 * tagged last, the site marks itself built in GameState (status 2; status 1 while building) and
 * unsubscribes. On load, buildOnLoad restores stages from the saved status.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class build : MonoBehaviour {

	public UILabel buildTitle;

	public List<GameObject> buildingStage = new List<GameObject>();

	int buildTime;
	
	public bool startedBuilding;

	// Use this for initialization
	void Start () {
	
		buildTitle.text = " ";

		// An already active last stage means the site is built from the start; setting buildTime
		// to the last index makes months left read 0.
		if (buildingStage[buildingStage.Count - 1].activeSelf) {
			GameState.instance.setBuildingStatus (gameObject.name, 2);
			GameState.instance.ProgramBuilded (gameObject.name);

			Debug.Log ("<color=#ffa500ff>Zbudowano " + gameObject.name + "</color>");
			collider.enabled = true;
			buildTime = buildingStage.Count - 1;
		}

		setBuildingStatus ();
	}

	void setBuildingStatus() {

		if(SaveLoadManager.instance.isGameLoading ()) {
			StartCoroutine (buildOnLoad ());
		}
	}

	IEnumerator buildOnLoad() {
		while(SaveLoadManager.instance.isGameLoading ()) {
			yield return new WaitForEndOfFrame();
		}
		if(GameState.instance.GetBuildingStatus (gameObject.name) == 1) {
			NGUIManager.GetInstance().build += buildBuilding;
			buildingStage[buildTime].SetActive(true);
			startedBuilding = true;
			collider.enabled = true;
			
			// Rebuilds the index from saved months left: with 5 stages and 2 months left,
			// buildTime is 2, stages 0–2 show, and the label reads 2.
			buildTime = buildingStage.Count - 1 - GameState.instance.GetBuildingTimeLeft (gameObject.name);
			
			buildTitle.text = Language.getText("REMAINING") + (buildingStage.Count - buildTime - 1) + " " + Language.getText("MONTHS");
			
			Debug.Log(gameObject.name + " " + buildTime);
			
			for(int i = 0; i < buildTime + 1; i++) {
				buildingStage[i].SetActive(true);
			}
		}
		else if(GameState.instance.GetBuildingStatus (gameObject.name) == 2) {
			// Only the stage tagged last stays visible.
			for(int i = 0; i < buildingStage.Count; i++) {
				if(buildingStage[i].tag == "last")
				{
					buildingStage[i].SetActive(true);
				}
				else 
				{
					buildingStage[i].SetActive(false);
				}
			}
			
			startedBuilding = false;
			buildTitle.text = " ";
			collider.enabled = true;
		}
	}

	public void endTurnBuild() {
		// Advances only while building and while a further stage exists.
		if (startedBuilding && buildTime+1 < buildingStage.Count) {
			GameState.instance.setBuildingMonthsLeft(gameObject.name, 1);
			
			buildTime++;
			if(buildingStage[buildTime].tag == "last")
			{
				for(int i = 0; i < buildingStage.Count; i++)
				{
					if(buildingStage[i].tag == "last")
					{
						buildingStage[i].SetActive(true);
					}
					else {
						buildingStage[i].SetActive(false);
					}
				}
				
				buildTitle.text = " ";
				
				startedBuilding = false;
				
				GameState.instance.ProgramBuilded(gameObject.name);
				GameState.instance.setBuildingStatus(gameObject.name, 2);
				
				Debug.Log("<color=#ffa500ff>Zbudowano " + gameObject.name + "</color>");
				NGUIManager.GetInstance().build -= buildBuilding;
			}
			else if (buildTime + 1 == buildingStage.Count)
			{
				buildingStage[buildTime].SetActive(true);

				buildTitle.text = " ";
				
				startedBuilding = false;
				
				GameState.instance.ProgramBuilded(gameObject.name);
				GameState.instance.setBuildingStatus(gameObject.name, 2);
				
				Debug.Log("<color=#ffa500ff>Zbudowano " + gameObject.name + "</color>");
				NGUIManager.GetInstance().build -= buildBuilding;
			}
			else {
				buildingStage[buildTime].SetActive(true);
				
				if(buildingStage.Count - (buildTime + 1) == 1) {
					buildTitle.text = Language.getText("REMAINING_1_MONTH");
				} else {
					buildTitle.text = Language.getText("REMAINING") + (buildingStage.Count - (buildTime + 1)) + " " + Language.getText("MONTHS");
				}
			}
		}
	}
	
	public void buildBuilding() {
		// Each subscribed site advances at its own moment within the second after the event.
		Invoke("endTurnBuild", Random.Range(0, 1f));
	}

	public void startBuilding()
	{
		NGUIManager.GetInstance().build += buildBuilding;
		buildingStage [buildTime].SetActive (true);
		GameState.instance.setBuildingStatus (gameObject.name, 1);
		startedBuilding = true;
		collider.enabled = true;

		// With 4 stages, for example, the label starts at 3 months.
		buildTitle.text = Language.getText ("REMAINING") + (buildingStage.Count - 1) + " " + Language.getText ("MONTHS");
		GameState.instance.setBuildingMonthsLeft(gameObject.name, 1);
	}

	public string progress()
	{
		if (buildingStage.Count - (buildTime+1) == 0)
		{
			return Language.getText("GUI_NOT_READY");
		}
		else if (buildingStage.Count - (buildTime+1) == 1)
		{
			return Language.getText ("BUILDING_WILL_BE_READY_IN") + (buildingStage.Count - (buildTime+1)) + " " + Language.getText ("MONTH");
		}
		
		return Language.getText("BUILDING_WILL_BE_READY_IN") + (buildingStage.Count - (buildTime+1)) + " " + Language.getText ("MONTHS");
	}

	/// <summary>
	/// True once buildTime is the last index.
	/// </summary>
	public bool isReady() {
		if (buildingStage.Count - (buildTime+1) == 0)
		{
			return true;
		}
		
		return false;
	}

	public int getMonthsLeft() {
		return buildingStage.Count - (buildTime+1);
	}

}
