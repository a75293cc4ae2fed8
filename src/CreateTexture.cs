/*
 * On a fresh start, builds a Transparent/Diffuse material for this renderer, textured either with
 * a generated texture or referenceTexture.
 */
using UnityEngine;

public class CreateTexture : MonoBehaviour
{
	[SerializeThis]
	private Texture2D texture;
	
	public Texture2D referenceTexture = null;
	
	void Start ()
	{
		if (LevelSerializer.IsDeserializing) {
			return;
		}		
		Material material = new Material(Shader.Find("Transparent/Diffuse"));
		// 80% of the time makes a 2x2 checker: pixels (0,0) and (1,1) get color1, (0,1) and (1,0)
		// get color2.
		if (Random.value < 0.8f) {
			texture = new Texture2D(2, 2);
			Color color1 = new Color(Random.value, Random.value, Random.value, 1);
			Color color2 = new Color(Random.value, Random.value, Random.value, 1);
			texture.SetPixel(0, 0, color1);
			texture.SetPixel(0, 1, color2);
			texture.SetPixel(1, 1, color1);
			texture.SetPixel(1, 0, color2);
			// Apply uploads the SetPixel changes to the GPU; without it the material would show
			// unchanged pixels.
			texture.Apply();
		} else {
			texture = referenceTexture;
		}
		material.mainTexture = texture;
		renderer.material = material;
	}
}
