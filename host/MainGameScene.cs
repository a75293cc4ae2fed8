using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The game.</summary>
		static void MainGame()
		{
			LanguageObject();
		}
	}
}
