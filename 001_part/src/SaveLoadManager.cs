using UnityEngine;

/// <summary>
/// Saves and loads the game. Only the members the scripts call so far; saving and loading come
/// later.
/// </summary>
public class SaveLoadManager : MonoBehaviour {

	public static SaveLoadManager instance;

	void Awake()
	{
		instance = this;
	}

	public bool isGameLoaded()
	{
		return false;
	}

	public bool isGameLoading()
	{
		return false;
	}

	public void saveGame()
	{
	}

	public void loadGame()
	{
	}

	public void loadLater()
	{
	}
}
