using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The buildings panel: an entry for each building to build, the info its hover fills; the boats of the sea launch facility.</summary>
		static partial void BuildingsScreen()
		{
			GameObject panel = panels["buildingsPanel"];
			UILabel infoTitle = Label("info_title", panel);
			UILabel infoText = Label("info_text", panel);
			foreach (Building b in buildings)
			{
				if (b.built) continue;
				GameObject entry = Sprite(b.name, panel).gameObject;
				entry.AddComponent<BoxCollider>();
				Add<LocalizationRTM>(Label("label_title", entry).gameObject, "key", b.key);
				Label("label_months", Sprite("months", entry).gameObject);
				UIButton cost = Button("cost", entry);
				Label("label_cost", cost.gameObject);
				var check = Add<checkIfBuilded>(entry, "InfoText", infoText, "InfoTitle", infoTitle);
				ContextMenu(check, "GetVars");
				cost.onClick.Add(Call(check, "OnClickButton"));
				cost.onClick.Add(Call(buildingObjects[b.name].GetComponent<build>(), "startBuilding"));
			}

			GameObject boats = Obj("boats");
			Add<ifPortBuilded>(boats, "boat1", Obj("boat1", boats), "boat2", Obj("boat2", boats));
		}
	}
}
