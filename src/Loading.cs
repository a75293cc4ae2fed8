/*
 * Shows a logo sequence while the next scene loads in the background, and holds that scene back
 * until the logos finish or are skipped. Start clears saved preferences when the version changes,
 * begins the async load and polls it every half second. Update sets the ready flag that the poll
 * waits for.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	private Color col;
	private bool showCursor;
	private static bool isLoading;
	private int cnt;
	private bool counting;
	private float ratio;
	private static AsyncOperation async = null;
	private Resolution res;
	private bool ready;
	private Resolution[] resolutions;
	public string buildVersion;
	public GUITexture lastLogo;
	public GameObject logo1;
	public GameObject logo2;
	public GameObject logo3;

	// Use this for initialization
	void Start () {
		delPrefsOnNewVersion();
		LoadLevel ();
		showCursor = false;
	}
	
	// Update is called once per frame
	void Update () {
		Screen.showCursor = showCursor;
		Screen.lockCursor = !showCursor;
		// Ready is also set by skipping past the third logo below.
		if(lastLogo.color.a>0.99){
			ready = true;
		}
		// Cancelling the pending on/off invokes stops them from toggling a logo after it has been
		// skipped.
		if (Input.GetMouseButtonDown(1)||Input.GetMouseButtonDown(1)||Input.anyKeyDown){
			if (logo1.activeSelf)
			{
				logo1.GetComponent<logoAnimation>().CancelInvoke("logo_off"); 
				logo1.GetComponent<logoAnimation>().CancelInvoke("logo_on"); 
				logo1.SetActive(false);
				logo2.SetActive(true);
				Debug.Log("1");
			}else if(logo2.activeSelf)
			{
				Debug.Log("2");
				logo2.GetComponent<logoAnimation>().CancelInvoke("logo_off"); 
				logo2.GetComponent<logoAnimation>().CancelInvoke("logo_on"); 
				logo2.SetActive(false);
				logo3.SetActive(true);
			}else if(logo3.activeSelf)
			{
				Debug.Log("3");
				
				logo3.GetComponent<logoAnimation>().CancelInvoke("logo_off"); 
				logo3.GetComponent<logoAnimation>().CancelInvoke("logo_on"); 
				ready = true;
			}
		}
	}

	void LoadLevel()
	{
		StartCoroutine (load());
		InvokeRepeating ("checkLoadingProgress",0.0f,0.5f);
	}
	
	IEnumerator load()
	{
		Debug.Log("loading started"); 
		async = Application.LoadLevelAsync("loading");
		// While activation is held, progress stops at 0.9, which is the value checkLoadingProgress
		// waits for.
		async.allowSceneActivation = false;
		yield return async;
	}
	void ActivateScene()
	{
		async.allowSceneActivation = true;
	}
	void checkLoadingProgress()
	{
		if (async!=null)if(async.progress >= 0.9f && ready){
				CancelInvoke("checkLoadingProgress");
				ActivateScene();
			}
	}

	void delPrefsOnNewVersion(){
		// Defaulting to buildVersion makes a first run, with nothing stored, count as matching.
		string ver = PlayerPrefs.GetString("version", buildVersion);		
		
		if (ver != buildVersion) {
			Debug.Log("deleted");
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetString("newVersion","yes");
		}
		
		// Stored after the check so the next start compares against this build.
		PlayerPrefs.SetString ("version", buildVersion);
	}

}
