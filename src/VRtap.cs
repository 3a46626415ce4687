/*
 * Swaps iconDisplay's material texture among default, active and selected icons for a
 * gaze-selectable item.
 */
using UnityEngine;

[System.Serializable]
public class VRtap : MonoBehaviour {
	public bool showHighlight;
	public bool showInfo;
	public GameObject iconDisplay;
	public Texture2D iconDefault;
	public Texture2D iconActive;
	public Texture2D iconSelected;
	public VRtap() {
	}
	public virtual void Start() {
	}
	public virtual void EvalHighlight(object input) {
		// Only a boxed bool true selects the active texture; any other value, including null,
		// shows the default.
		if (object.Equals(input, true)) {
			iconDisplay.renderer.material.mainTexture = iconActive;
		}
		else {
			iconDisplay.renderer.material.mainTexture = iconDefault;
		}
	}
	public virtual void Activate() {
		iconDisplay.renderer.material.mainTexture = iconSelected;
	}
	public virtual void Main() {
	}
}
