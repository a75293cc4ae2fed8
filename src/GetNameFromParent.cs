/*
 * On enable, shows the text Language returns for the grandparent object's name.
 */
using UnityEngine;


public class GetNameFromParent : MonoBehaviour {

	void OnEnable(){
		gameObject.GetComponent<UILabel>().text = Language.getText(gameObject.transform.parent.parent.name);
	}
}
