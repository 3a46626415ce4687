/*
 * Another serializable two-value In/Out enum, identical in shape to Fade.
 */
using UnityEngine;

[System.Serializable]
public enum LogoFade {
	In,
	Out,
}
