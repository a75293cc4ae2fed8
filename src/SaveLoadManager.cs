using UnityEngine;
using System.Collections;

/// <summary>
/// Saves the game through LevelSerializer into the PlayerPrefs, and loads it back into main_game:
/// loadLater from the menu waits for main_game to load, loadGame loads main_game again. The values
/// are written back before the scene's scripts start; isGameLoading stays true for the first frame,
/// while the scripts' load paths read them.
/// </summary>
public class SaveLoadManager : MonoBehaviour {

	public static SaveLoadManager instance;

	const string saveKey = "savedGame";

	// Kept across the scene load that a load needs.
	static bool loadPending;

	bool loaded;
	bool loading;

	void Awake()
	{
		instance = this;
	}

	public bool isGameLoaded()
	{
		return loaded;
	}

	public bool isGameLoading()
	{
		return loading;
	}

	public void saveGame()
	{
		ProfileData.instance.savaData();
		PlayerPrefs.SetString(saveKey, LevelSerializer.SerializeLevel());
	}

	public void loadGame()
	{
		loadLater();
		Application.LoadLevel("main_game");
	}

	public void loadLater()
	{
		loadPending = PlayerPrefs.HasKey(saveKey);
	}

	void OnLevelWasLoaded(int level)
	{
		if (!loadPending || Application.loadedLevelName != "main_game")
			return;
		loadPending = false;
		loaded = true;
		loading = true;
		LevelSerializer.LoadSavedLevel(PlayerPrefs.GetString(saveKey));
		Language.instance.researches = GameState.instance.researches;
		StartCoroutine(endLoading());
	}

	IEnumerator endLoading()
	{
		yield return null;
		loading = false;
		GameState.instance.setLoadValues();
	}
}
