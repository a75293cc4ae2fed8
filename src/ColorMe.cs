/*
 * Unless its UniqueIdentifier reports deserializing, starts an endless coroutine that fades the
 * material from its starting colour to blue and back.
 */
using UnityEngine;
using System.Collections;

public class ColorMe : MonoBehaviourEx
{
    void Start()
    {
		if (!GetComponent<UniqueIdentifier>().IsDeserializing)
        	StartCoroutine("DoColorMe");
    }

    IEnumerator DoColorMe()
    {
        // The starting colour is read once, so every return fade goes back to this same colour and
        // not to an in-between one.
        Color color = renderer.material.color;
        Color target = Color.blue;

        while (true)
        {
            float currentTime = 0;
            while (currentTime < 1)
            {
                renderer.material.color = Color.Lerp(color, target, currentTime);
                // Dividing by 3 stretches each fade: currentTime reaches 1 after about 3 seconds
                // of frames, so a full cycle takes about 6 seconds.
                currentTime += Time.deltaTime/3.0f;
                yield return null;
            }
            currentTime = 0;
            while (currentTime < 1)
            {
                renderer.material.color = Color.Lerp(target, color, currentTime);
                currentTime += Time.deltaTime/3.0f;
                yield return null;
            }
        }
    }
}
