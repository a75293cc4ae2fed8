/*
 * On each enable plays the default clip backward from its end when m_normalState is false, or
 * forward from its start when it is true.
 */
using UnityEngine;

public class runAnimationOnEnable : MonoBehaviour {
    [SerializeField]
    private bool m_normalState;

    void OnEnable()
    {
		if (!m_normalState) {
			animation[animation.clip.name].time = animation.clip.length;
			animation[animation.clip.name].speed = -1;
			animation.Play();
		} else {
			animation[animation.clip.name].time = 0;
			animation[animation.clip.name].speed = 1;
			animation.Play();
		}        
    }
}
