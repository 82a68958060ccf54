/*
 * When the player enters the trigger, the glass is hidden and particles are emitted at its spot.
 * Update then counts frames, and once the count passes 40 it stops emission and shows the glass
 * again.
 */
using UnityEngine;

public class GlassEffect : MonoBehaviour {
	
	public GameObject partic;
	bool isPlay;
	int countP;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isPlay) {
			countP++;
			if(countP > 40) {
				countP = 0;
				isPlay = false;
				partic.particleEmitter.emit = false;
				renderer.enabled = true;
			}
		}
	}
	
	void OnTriggerEnter (Collider other) {
	
		if(other.gameObject.tag == "Player") {
			renderer.enabled = false;
			partic.transform.position = transform.position;
			partic.particleEmitter.emit = true;
			isPlay = true;
		}
	}
}
