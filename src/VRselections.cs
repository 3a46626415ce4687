/*
 * Drives gaze selection for a VR menu. Each frame a ray along the camera rig's forward direction,
 * masked to physics layer 8, moves cannonTarget to the hit point. Gazing at a VRbuttons object
 * starts the SelectionTimer coroutine, which highlights the item, turns shipsWheel toward it and,
 * after two seconds, sends a message upward. Gazing at a VRnullbuttons object cancels the timer,
 * turns the wheel back to zero and clears the highlight. isHolding keeps a single timer running at
 * a time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VRselections : MonoBehaviour {
	public GameObject lastItemSelected;
	public VRtap lastItemSelectedScript;
	public Transform cameraRig;
	public Transform cannonTarget;
	public bool isHolding;
	public GameObject shipsWheel;
	public VRselections() {
	}
	public virtual void Start() {
	}
	public virtual void Update() {
		var ray = new Ray(cameraRig.transform.position, cameraRig.transform.forward);
		var hit = new RaycastHit();
		int layerMask = 0x100;
		if (Physics.Raycast(ray, out hit, 10000, layerMask)) {
			Debug.DrawLine(ray.origin, hit.point);
			cannonTarget.position = hit.point;
			if (hit.collider.gameObject.tag == "VRbuttons") {
				// isHolding is not cleared when the timer finishes, so another button can start
				// only after a null button has reset it.
				if (!isHolding) {
					isHolding = true;
					print("starting timer");
					StartCoroutine("SelectionTimer", hit.collider.gameObject);
				}
			}
			else {
				if (hit.collider.gameObject.tag == "VRnullbuttons" && isHolding) {
					print("stopping timer");
					StopCoroutine("SelectionTimer");
					isHolding = false;
					iTween.RotateTo(shipsWheel, new Hashtable { {"z", 0}, {"time", 1}, {"islocal", true} });
					UnSelectLastItem();
				}
			}
		}
	}
	public virtual void UnSelectLastItem() {
		if (lastItemSelected != null) {
			VRtap lastItemSelectedScript = (lastItemSelected.GetComponent("VRtap") as VRtap);
			lastItemSelectedScript.showHighlight = false;
		}
	}
	public virtual System.Collections.IEnumerator SelectionTimer(GameObject item) {
		print("running timer");
		lastItemSelected = item;
		var ObjScript = (item.GetComponent("VRtap") as VRtap);
		ObjScript.showHighlight = true;
		// The wheel's local z target depends on the button, reached over three seconds: Ride -90,
		// About -180, Help 90 degrees.
		if (item.name == "RideButton") {
			iTween.RotateTo(shipsWheel, new Hashtable { {"z", -90}, {"time", 3}, {"islocal", true} });
		}
		else {
			if (item.name == "AboutButton") {
				iTween.RotateTo(shipsWheel, new Hashtable { {"z", -180}, {"time", 3}, {"islocal", true} });
			}
			else {
				if (item.name == "HelpButton") {
					iTween.RotateTo(shipsWheel, new Hashtable { {"z", 90}, {"time", 3}, {"islocal", true} });
				}
			}
		}
		yield return new WaitForSeconds(2);
		if (item.name == "RideButton") {
			SendMessageUpwards("StartRide");
			print("START RIDE!");
		}
		else {
			if (item.name == "AboutButton") {
				SendMessageUpwards("ShowAbout");
				print("SHOW ABOUT");
			}
			else {
				if (item.name == "HelpButton") {
					SendMessageUpwards("ShowHelp");
					print("SHOW HELP");
				}
			}
		}
	}
	public virtual void Main() {
	}
}
