/*
 * Scrolls the renderer's main texture sideways at a steady, time-driven rate.
 */
using UnityEngine;

/// <summary>
/// テクスチャのオフセットを変える
/// </summary>
public class TextureOffset : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
		// Grows 0.1 per second, so the offset reaches 1.0 after 10 seconds.
		var offsetx = Time.time * 0.1f;//適当に
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetx, 0f));
	}
}
