/*
 * Serializable two-value enum, In and Out, matching the shape of Fade.
 */
using UnityEngine;

[System.Serializable]
public enum FadeOutOnly {
	In,
	Out,
}
