/*
 * Runs a scrolling month timeline made of month objects named by number. On start the date is
 * loaded from the profile or set to July 2013, and a loaded game shifts the strip to match.
 * Setting go or calling endTurnDateHelper starts moveOneMonth, which slides every month left in
 * small steps and recycles the leftmost one to the right end. After 640 steps it reads the current
 * month from the seventh object's name. The year labels advance when the month named "12" wraps,
 * and the year changes when the month named "6" wraps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class moveTimeline : MonoBehaviour {
	[SerializeField]
	private UILabel yearBefore;
	[SerializeField]
	private UILabel dateLabel;
	[SerializeField]
	private UILabel yearAfter;
	[SerializeField]
	private float to;
	[SerializeField]
	private float from;
	/// <summary>
	/// lerpVar only reaches about 32 after 640 steps, so the count check normally ends the move.
	/// </summary>
	public float lerpVar = 0.0f;
	public bool go = false;
	private int count = 0;
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one other code reaches.
	/// </summary>
	public static moveTimeline instance;
	public struct date {
		public int month;
		public int year;
	}
	[SerializeField]
	private List<GameObject> months = new List<GameObject>();
	private date dateVar;
	void Awake(){
		instance = this;
	}
	
	void Start () {
		if(SaveLoadManager.instance.isGameLoaded()){
			dateVar = ProfileData.instance.getDate();
			dateLabel.text = getDate();
			StartCoroutine(moveMonths());
		} else {
			dateVar = new date();
			dateVar.month = 7;
			dateVar.year = 2013;
			dateLabel.text = getDate();
		}
	}
	
	IEnumerator moveMonths(){
		// Offset in months from July 2013, e.g. Sep 2014 gives 2 + 12 = 14 steps and Feb 2014
		// gives -5 + 12 = 7.
		int steps = dateVar.month - 7 + 12 * (dateVar.year - 2013);
		for(int i = 0; i < steps; i++){
			// Each step sends the first month to x 1178, rotates it to the end of the list and
			// shifts every month 200 units left, one slot.
			months[0].transform.localPosition = new Vector3(1178, months[0].transform.localPosition.y, months[0].transform.localPosition.z);
			months.Add(months[0]);
			months.RemoveAt(0);
			for(int j = 0; j < months.Count; j++){
				months[j].transform.localPosition = new Vector3(months[j].transform.localPosition.x - 200, months[0].transform.localPosition.y, months[0].transform.localPosition.z);
			}
		}
		// After June the visible span is year to year + 1, otherwise year - 1 to year; for
		// example, Feb 2014 shows 2013 and 2014.
		if(dateVar.month > 6){
			yearBefore.text = dateVar.year.ToString();
			yearAfter.text = (dateVar.year + 1).ToString();
		} else {
			yearBefore.text = (dateVar.year - 1).ToString();
			yearAfter.text = dateVar.year.ToString();
		}
		// The only yield comes after the loop, so all shifting happens in the coroutine's first
		// frame.
		yield return new WaitForEndOfFrame();
	}
	
	public date getDateStruct(){
		return dateVar;
	}
	
	/// <summary>
	/// Month 7 and any value outside 1 to 12 fall back to the JUL text.
	/// </summary>
	string getDate(){
		string dateString = Language.getText("JUL");
		if(dateVar.month == 1){
			dateString = Language.getText("JAN");
		} else if(dateVar.month == 2){
			dateString = Language.getText("FEB");
		} else if(dateVar.month == 3){
			dateString = Language.getText("MAR");
		} else if(dateVar.month == 4){
			dateString = Language.getText("APR");
		} else if(dateVar.month == 5){
			dateString = Language.getText("MAY");
		} else if(dateVar.month == 6){
			dateString = Language.getText("JUN");
		} else if(dateVar.month == 7){
			dateString = Language.getText("JUL");
		} else if(dateVar.month == 8){
			dateString = Language.getText("AUG");
		} else if(dateVar.month == 9){
			dateString = Language.getText("SEP");
		} else if(dateVar.month == 10){
			dateString = Language.getText("OCT");
		} else if(dateVar.month == 11){
			dateString = Language.getText("NOV");
		} else if(dateVar.month == 12){
			dateString = Language.getText("DEC");
		}
		return dateString + " - " + dateVar.year.ToString();
	}
	
	public int GetMonth() {
		return dateVar.month;
	}
	
	void Update () {
		if(go){
			// Calls come every 0.05 s, so 640 calls take about 32 seconds.
			InvokeRepeating("moveOneMonth", 0.01f, .05f);
			go = false;
		}
	}
	
	void moveOneMonth () {
		// When the first month has slid to x = to or less, it wraps to x = from and moves to the
		// end of the list.
		if(months[0].transform.localPosition.x <= to){
			if(months[0].name == "6") {
				// Passing the month named "6" sets the year from the right-hand year label.
				dateVar.year = int.Parse(yearAfter.text);
			}
			if(months[0].name == "12"){
				yearBefore.text = yearAfter.text;
				yearAfter.text = (int.Parse(yearAfter.text) + 1).ToString();
			}
			months[0].transform.localPosition = new Vector3(from, months[0].transform.localPosition.y, months[0].transform.localPosition.z);
			months.Add(months[0]);
			months.RemoveAt(0);
		}
		for(int i = 0; i < months.Count; i++){
			// 640 steps of 0.3125 add up to 200 units, one month slot.
			months[i].transform.localPosition = new Vector3(months[i].transform.localPosition.x - 0.3125f, months[i].transform.localPosition.y, months[i].transform.localPosition.z);
		}
		lerpVar += 0.05f;
		count++;		
		if(lerpVar >= 32.19f || count == 640){
			// Month object names must parse as integers, because the current month is read from
			// the seventh object's name.
			dateVar.month = int.Parse(months[6].name);
			dateLabel.text = getDate();
			lerpVar = 0;
			CancelInvoke("moveOneMonth");
			count = 0;
		}
	}
	
	public void endTurnDateHelper() {
		InvokeRepeating("moveOneMonth", 0.01f, .05f);
	}
}
