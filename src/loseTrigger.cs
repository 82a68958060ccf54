using UnityEngine;

public class loseTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		// Fires when this trigger meets a Platform-tagged object; it looks up "Char" by name on
		// every hit.
		if(other.gameObject.tag == "Platform") {
			GameObject mainChar = GameObject.Find("Char");
			charMovement charMov = mainChar.GetComponent<charMovement>();
			charMov.isLose = true;
		}
	}
}
