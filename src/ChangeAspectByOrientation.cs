/*
 * Switches an AspectRatioFitter between a portrait ratio (9/16 = 0.5625 width over height) and a
 * landscape ratio of 1.7777, one per method call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeAspectByOrientation : MonoBehaviour {
	public AspectRatioFitter TargetAspectFilter;
	public float AspectPortrait = 9f/16f;
	public float AspectLandscape = 1.7777f;
	
	public void OnChangeToPartrait()
	{
		TargetAspectFilter.aspectRatio = AspectPortrait;
	}
	
	public void OnChangeToLandscape()
	{
		TargetAspectFilter.aspectRatio = AspectLandscape;
	}
}
