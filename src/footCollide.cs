using UnityEngine;

public class footCollide : MonoBehaviour {
	
	public bool isGround;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// One flag with no counter: leaving any platform clears it even while another is still
	/// touched.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Platform") {
			isGround = true;
		}
	}
	
	void OnTriggerExit (Collider other) {
		if(other.gameObject.tag == "Platform") {
			isGround = false;
		}
	}
}
