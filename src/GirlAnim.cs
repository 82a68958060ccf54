/*
 * Picks one animation each frame from the character's ground, lose and game flags and plays it on
 * this object's legacy Animation. When the character has lost, it also turns the camera toward
 * LookAt.
 */
using UnityEngine;

public class GirlAnim : MonoBehaviour {

	public GameObject Char;
	public GameObject FootColli;
	
	charMovement _charMov;
	footCollide _footColli;
	
	private string _stats = "idle";
	
	int countJump;
	int countDeath;
	
	public Transform LookAt;
	public Camera myCam;

	// Use this for initialization
	void Start () {
		_charMov = Char.GetComponent<charMovement>();
		_footColli = FootColli.GetComponent<footCollide>();
		
		animation["standing"].speed = 1.2f;
		animation["run"].speed = 1.5f;
		animation["fall"].speed = 0.8f;
		animation["jump"].speed = 1.2f;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(_footColli.isGround) {
			_stats = "run";
		} else {
			_stats = "jump";
		}
		
		if(_charMov.isLose) {
			
			_stats = "death";
			myCam.transform.LookAt(LookAt);
		}
		
		// The checks run in order and later ones overwrite _stats, so being out of the game beats
		// death, and death beats run or jump.
		if(!_charMov.isGame) {
			_stats = "idle";
		}
		
		switch (_stats) {
		case "idle":
			PlayAnim("standing");
			break;
		case "run":
			PlayAnim("run");
			break;
		case "jump":
			PlayAnim("jump");
			break;
		case "death":
			PlayAnim("fall");
			break;
		default:
			break;
		}
	}
	
	private void PlayAnim(string animName)
	{
		// Starting only a clip that isn't already playing lets Update call this every frame
		// without restarting the clip.
		if(!animation.IsPlaying(animName))
		{
			animation.Play(animName);
		}
	}
}
