using UnityEngine;

/// <summary>
/// A label of the event panel whose placeholder takes the value RandomEventsManager generated for
/// it (index, set by addData). NGUIEventsPanel fills only the first kind of placeholder in a text,
/// so any placeholder still in the label is filled here; a [BUILDING] value is a language key.
/// </summary>
public class LocalizationDynamicLabel : MonoBehaviour {

	public int index;

	void LateUpdate()
	{
		UILabel label = GetComponent<UILabel>();
		if(!label.text.Contains("[") || index >= RandomEventsManager.instance.generatedDataLength())
			return;
		string value = RandomEventsManager.instance.getGeneratedDataIndex(index);
		label.text = label.text.Replace("[X]", value).Replace("[ENGINEER]", value).Replace("[BUILDING]", Language.getText(value));
	}
}
