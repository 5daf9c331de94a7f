/*
 * Scrolls a material's texture offset at UVaniRate units per second, wrapping each axis into a
 * unit range; the offset keeps advancing while the renderer is disabled, but is only applied while
 * it is enabled.
 */
using UnityEngine;

public class NxTextureUVScroll : MonoBehaviour
{ 
	public Vector2 UVaniRate = new Vector2(1.0f, 1.0f);
	public string textureName = "_MainTex";
	public int materialIndex = 0;
	private Vector2 texcoord = Vector2.zero;

	void LateUpdate( ){
		texcoord += UVaniRate * Time.deltaTime;
		// The remainder keeps the sign, so 1.3 becomes 0.3 and a negative rate stays in the range
		// above -1.
		texcoord.x = texcoord.x % 1.0f;
		texcoord.y = texcoord.y % 1.0f;
		
		if( GetComponent<Renderer>().enabled ){
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset( textureName, texcoord );
		}
	}
}
