/*
 * Lets the player choose an input mode by gazing at a button. Update casts the same layer-8 ray
 * from the camera rig. Gazing at an interactiveTap object starts SelectionTimer, which highlights
 * the item, hides the crosshair, parents the timer module onto the item's icon and tweens
 * timerBar's cutoff over holdTime. Gazing at a VRnullbuttons object stops both the coroutine and
 * the tween, and UnSelectLastItem hides the module. If the hold completes on Button_Screen or
 * Button_Magnetic, the chosen mode is stored in levelCarrierScript, and after two more seconds a
 * fixed scene loads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VRselectionsCalibrate : MonoBehaviour {
	public GameObject Crosshair;
	public GameObject lastItemSelected;
	public VRtap lastItemSelectedScript;
	public Transform cameraRig;
	public bool isHolding;
	public GameObject timerModule;
	public GameObject timerBar;
	public float timerValue;
	public float holdTime;
	public LevelCarrier levelCarrierScript;
	public OpenDiveSensor OpenDiveSensorScript;
	public VRselectionsCalibrate() {
	}
	public virtual void Start() {
	}
	public virtual void Update() {
		var ray = new Ray(cameraRig.transform.position, cameraRig.transform.forward);
		var hit = new RaycastHit();
		int layerMask = 0x100;
		if (Physics.Raycast(ray, out hit, 10000, layerMask)) {
			Debug.DrawLine(ray.origin, hit.point);
			if (hit.collider.gameObject.tag == "interactiveTap") {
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
					// Stopping the value tween as well keeps timerValueCallback from moving the
					// bar after a cancelled hold.
					iTween.Stop(this.gameObject, "value");
					isHolding = false;
					UnSelectLastItem();
				}
			}
		}
	}
	public virtual void UnSelectLastItem() {
		if (lastItemSelected != null) {
			VRtap lastItemSelectedScript = (lastItemSelected.GetComponent("VRtap") as VRtap);
			lastItemSelectedScript.EvalHighlight(false);
			Crosshair.SetActive(true);
			// Unparenting first lets the module be parked at y = -100, out of view, instead of
			// following the icon.
			timerModule.transform.parent = null;
			var vec = timerModule.transform.position;
			var hiddenHeight = -100;
			vec.y = hiddenHeight;
			timerModule.transform.position = vec;
		}
	}
	public virtual System.Collections.IEnumerator SelectionTimer(GameObject item) {
		print("running timer");
		lastItemSelected = item;
		var ObjScript = (item.GetComponent("VRtap") as VRtap);
		ObjScript.EvalHighlight(true);
		Crosshair.SetActive(false);
		timerModule.transform.position = ObjScript.iconDisplay.transform.position;
		timerModule.transform.rotation = ObjScript.iconDisplay.transform.rotation;
		timerModule.transform.parent = ObjScript.iconDisplay.transform;
		iTween.ValueTo(this.gameObject, new Hashtable { {"from", 0}, {"to", 1}, {"time", holdTime}, {"onupdate", "timerValueCallback"} });
		yield return new WaitForSeconds(holdTime);
		if (item.name == "Button_Screen") {
			levelCarrierScript.gameInputType = "screen";
			ObjScript.Activate();
			audio.Play();
			timerBar.SetActive(false);
			// The sensor script is turned off during the two-second pause before the next scene
			// loads.
			OpenDiveSensorScript.enabled = false;
			yield return new WaitForSeconds(2);
			Application.LoadLevel("05_SwivelGun_LogRideEdition");
		}
		else {
			if (item.name == "Button_Magnetic") {
				levelCarrierScript.gameInputType = "magnet";
				ObjScript.Activate();
				audio.Play();
				timerBar.SetActive(false);
				OpenDiveSensorScript.enabled = false;
				yield return new WaitForSeconds(2);
				Application.LoadLevel("05_SwivelGun_LogRideEdition");
			}
		}
	}
	public virtual void timerValueCallback(float input) {
		// InverseLerp(1, 0, input) reverses the tween value: input 0 gives cutoff 1, 0.25 gives
		// 0.75, and 1 gives 0, so the cutoff falls as the hold progresses.
		timerBar.renderer.material.SetFloat("_Cutoff", Mathf.InverseLerp(1, 0, input));
	}
	public virtual void Main() {
	}
}
