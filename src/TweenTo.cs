/*
 * A plain class, not a component, whose three private methods have empty bodies.
 */
using UnityEngine;
using DG.Tweening;


public class TweenTo {
	
	private void Fade_Alpha(ref float obj, float to, float time)
	{
		
	}
	
	private void Start ()
	{
	
	}
	
	private void Update ()
	{
	
	}
}
