/*
 * Each time the object is enabled, its UILabel shows the Language text keyed by the parent
 * object's name.
 */
using UnityEngine;

public class UITranslateFromParent : MonoBehaviour
{

    UILabel label;

    // Use this for initialization
    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        label.text = Language.getText(gameObject.transform.parent.name);
    }
}
