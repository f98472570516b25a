/*
 * Shifts this object's material main texture by the inspector-set x and y offsets once, at start.
 */
using UnityEngine;

public class TextureOffset : MonoBehaviour {

/* offset amounts in xy */
public float xOffset;
public float yOffset;
 
	 void Start () {
	renderer.material.SetTextureOffset ("_MainTex", new Vector2(xOffset,yOffset));
}
}
