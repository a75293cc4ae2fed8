using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The scripts that belong to no game screen.</summary>
		static void Samples()
		{
		}
	}
}
