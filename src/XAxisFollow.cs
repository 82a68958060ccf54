using UnityEngine;

public class XAxisFollow : MonoBehaviour {

	public Transform target;
	public float offsetX = 2.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only x follows the target; y and z stay where they are.
		transform.position = new Vector3(target.position.x+offsetX, transform.position.y, transform.position.z);
	}
}
