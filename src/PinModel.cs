using UnityEngine;

public class PinModel {
	
	private GameObject pinGO;
	private Rigidbody pinRB;
	private Transform pinTR;
	
	private Vector3 homePosition;
	private Quaternion homeRotation;
	
	private bool isEnabled;
	
	public void setPinGO( GameObject ob ) {
		pinGO = ob;	
	}
	public GameObject getPinGO() {
		return pinGO;		
	}
	
	public void setPinRB(Rigidbody rb) {
		pinRB = rb;	
	}
	public Rigidbody getPinRB() {
		return pinRB;		
	}
	
	public void setPinTR(Transform tr) {
		pinTR = tr;	
	}
	public Transform getPinTR() {
		return pinTR;		
	}
	
	// !!! CAUTION :: home positions need to be set watching the scene view for 100% precision. this is crucial. 
	public void setHomePosition(Vector3 pos) {
		homePosition = pos;	
	}
	public Vector3 getHomePosition() {
		return homePosition;		
	}
	
	// home rotations also needed to be set exact right! else it will not look natural while reset happens next to results:-)
	public void setHomeRotation(Quaternion rot) {
		homeRotation = rot;	
	}
	public Quaternion getHomeRotation() {
		return homeRotation;		
	}
	
	public void setIsEnabled(bool en) {
		isEnabled = en;	
	}
	public bool getIsEnabled() {
		return isEnabled;		
	}

}
