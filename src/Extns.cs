/*
 * Coroutine tweens that pass an eased value to a callback each frame for duration seconds of
 * scaled game time, then send the exact end value.
 */
using UnityEngine;
using System;

public static class Extns{
	
	 public static System.Collections.IEnumerator Tweeng(this float duration, System.Action<float> var, float aa, float zz) {

		 float sT = Time.time;
		float eT = sT + duration;
         while (Time.time < eT)
         {
			 // Progress runs from 0 to 1; at t 0.5, SmoothStep gives the midpoint. A zero duration
			 // skips the loop and only sends zz.
			 float t = (Time.time - sT)/duration;

			 var(Mathf.SmoothStep(aa, zz, t));
			 
			 yield return null;
		}
		
		var(zz);

	 }

	 public static System.Collections.IEnumerator Tweeng(this float duration, System.Action<Vector3> var, Vector3 aa, Vector3 zz) {

		 float sT = Time.time;
		float eT = sT + duration;
         while (Time.time < eT)
         {
			 float t = (Time.time - sT)/duration;

			 var(Vector3.Lerp(aa, zz, Mathf.SmoothStep(0,1,t)));
			 
			 yield return null;
		}
		
		var(zz);

	 }
	

}
