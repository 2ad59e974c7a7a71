/*
 * Holds one public float, contentWidth, settable from the Inspector.
 */
using UnityEngine;

public class PlatformContentWidth : MonoBehaviour {

	public float contentWidth;
}
