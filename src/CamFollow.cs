/*
 * In LateUpdate, after every Update, the camera takes the target's x plus 1 and the target's y,
 * keeps its own z, and then clamps y to the range -1 to 6.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {
	
	public Transform tar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.position = new Vector3(tar.position.x + 1.0f, tar.position.y, transform.position.z);
		
		if(transform.position.y < -1.0f) {
			transform.position = new Vector3(transform.position.x, -1.0f, transform.position.z);
		} else if(transform.position.y > 6.0f) {
			transform.position = new Vector3(transform.position.x, 6.0f, transform.position.z);
		}
	}
}
