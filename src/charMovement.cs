/*
 * Moves the character right at a constant speed in FixedUpdate and allows up to two jumps from a
 * click or a touch, reading the ground flag from the footCollide on "footCollider". Once isLose is
 * set, forward motion stops and the rigidbody spins freely.
 */
using UnityEngine;

public class charMovement : MonoBehaviour {

	footCollide footColli;
	
	int jumpTime;
	public bool isJump;
	public bool isLose;
	public bool isGame;
	
	public float speed = 5.0f;
	
	public float jumpSpeed = 10.0f; 
	public float doubleJumpSp = 20.0f;
	int maxJumpTime = 2;
	
	// Use this for initialization
	void Start () {
		
		GameObject footCo = GameObject.Find("footCollider");
		footColli = footCo.GetComponent<footCollide>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!isGame) return;
		
		if(isLose) {
			
			rigidbody.AddTorque(Vector3.forward * 10.0f);
			rigidbody.constraints = RigidbodyConstraints.None;
			
		} else {
			
			// isJump marks a jump made in the previous frame, and this block turns it into a
			// jumpTime count; landing with no pending jump resets the count. Trace: a ground jump
			// gives 1, an air jump allowed at 1 gives 2, and a third click fails the jumpTime < 2
			// test.
			if(footColli.isGround) {
			
				if(isJump) {
					jumpTime++;
					isJump = false;
				} else {
					isJump = false;
					jumpTime = 0;
				}
				
			} else {
				
				if(isJump) {
					jumpTime++;
					isJump = false;
				}
			}
			
			if(Input.GetMouseButtonDown(0)) {
				if(footColli.isGround) {
					// Zeroing the vertical speed first makes each impulse give the same lift,
					// whatever the current fall speed.
					rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, 0);
					rigidbody.AddForce (0.0f, jumpSpeed, 0.0f, ForceMode.Impulse);
					isJump = true;
				} else {
					if(jumpTime < maxJumpTime) {
						rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, 0);
						rigidbody.AddForce (0.0f, doubleJumpSp, 0.0f, ForceMode.Impulse);
						isJump = true;
					}
				}
			}
			
			if(Input.touchCount == 0) return;
			
			// Touch is checked in addition to the mouse; on devices that report both for one tap,
			// a jump already made this frame keeps the touch from jumping again.
			if(!isJump && Input.GetTouch(0).phase == TouchPhase.Began) {
				if(footColli.isGround) {
					rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, 0);
					rigidbody.AddForce (0.0f, jumpSpeed, 0.0f, ForceMode.Impulse);
					isJump = true;
				} else {
					if(jumpTime < maxJumpTime) {
						rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, 0);
						rigidbody.AddForce (0.0f, doubleJumpSp, 0.0f, ForceMode.Impulse);
						isJump = true;
					}
				}
			}
			
		}
		
	}
	
	void FixedUpdate () {
	
		if(!isGame) return;
		
		if(!isLose) {
			transform.Translate (Vector3.right * speed*Time.deltaTime);
		}
		
	}
	
	
}
