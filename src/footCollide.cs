using UnityEngine;

public class footCollide : MonoBehaviour {
	
	public bool isGround;
	int platforms;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Counts the platforms touched, so that leaving one keeps the flag while another is still
	/// touched.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Platform") {
			platforms++;
			isGround = true;
		}
	}
	
	void OnTriggerExit (Collider other) {
		if(other.gameObject.tag == "Platform") {
			platforms--;
			isGround = platforms > 0;
		}
	}
}
