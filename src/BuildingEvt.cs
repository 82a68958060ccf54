/*
 * Recycles two floor pieces, two pairs of buildings and one far building along x, so scenery keeps
 * appearing as the target moves right: a piece left far enough behind the target is moved ahead of
 * its partner. Each pair is checked with else-if, so at most one piece per pair moves in a frame.
 */
using UnityEngine;

public class BuildingEvt : MonoBehaviour {
	
	public Transform Floor1;
	public Transform Floor2;
	public Transform Build1;
	public Transform Build2;
	public Transform Build3;
	public Transform Build4;
	public Transform FarBuild;
	public Transform target;
	public float FloorSwapDistance = 100.0f;
	public float BuildSwapDistance = 120.0f;
	public float BuildSpacingMinRange = 200.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// With the target at x=500 and FloorSwapDistance 100, Floor1 at 390 is behind 400, so it
		// is moved to Floor2.x+399.
		if(Floor1.position.x < target.position.x - FloorSwapDistance) {
			Floor1.position = new Vector3(Floor2.position.x+399.0f, Floor1.position.y, Floor1.position.z);
		} else if(Floor2.position.x < target.position.x - FloorSwapDistance) {
			Floor2.position = new Vector3(Floor1.position.x+399.0f, Floor2.position.y, Floor2.position.z);
		}
		if(Build1.position.x < target.position.x - BuildSwapDistance) {
			Build1.position = new Vector3(Build2.position.x+BuildSpacingMinRange, Build1.position.y, Build1.position.z);
		} else if(Build2.position.x < target.position.x - BuildSwapDistance) {
			Build2.position = new Vector3(Build1.position.x+BuildSpacingMinRange, Build2.position.y, Build2.position.z);
		}
		
		if(Build3.position.x < target.position.x - BuildSwapDistance) {
			Build3.position = new Vector3(Build4.position.x+BuildSpacingMinRange, Build3.position.y, Build3.position.z);
		} else if(Build4.position.x < target.position.x - BuildSwapDistance) {
			Build4.position = new Vector3(Build3.position.x+BuildSpacingMinRange, Build4.position.y, Build4.position.z);
		}
		
		// FarBuild has no partner: once it is more than 370 behind the target, it is placed 150
		// ahead of the target.
		if(FarBuild.position.x < target.position.x - 370.0f) {
			FarBuild.position = new Vector3(target.position.x+150.0f, FarBuild.position.y, FarBuild.position.z);
		}

	}
}
