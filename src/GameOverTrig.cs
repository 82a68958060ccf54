using UnityEngine;

public class GameOverTrig : MonoBehaviour {
	
	public bool isGameOver;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		// Latches: later player contacts are ignored once the flag is set.
		if(isGameOver) return;
		
		if(other.gameObject.tag == "Player") {
			isGameOver = true;
		}
	}
}
