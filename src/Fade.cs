/*
 * Serializable two-value enum naming a fade direction: In or Out.
 */
using UnityEngine;

[System.Serializable]
public enum Fade {
	In,
	Out,
}
