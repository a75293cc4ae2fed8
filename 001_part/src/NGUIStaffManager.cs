using UnityEngine;

/// <summary>
/// The staff screens. Only the members the scripts call so far; hiring and firing come later.
/// </summary>
public class NGUIStaffManager : MonoBehaviour {

	public delegate void OnUpdateLabel();
	public event OnUpdateLabel updateLabel;

	#region singleton
		private static NGUIStaffManager instance;
		public static NGUIStaffManager GetInstance()
		{
			return instance;
		}
	#endregion

	void Awake()
	{
		instance = this;
	}
}
