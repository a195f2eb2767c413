/*
 * Holds back emission from every child particle system for one frame after the object is enabled,
 * then turns emission back on and replays each system along with its children.
 */
using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	//  Particle system fix

	ParticleSystem[] systems;

	private void OnEnable ()
	{
		//  Cache systems
		systems = GetComponentsInChildren<ParticleSystem> ();

		//  Turn off all system emissions
		foreach (ParticleSystem ps in systems) {
			ps.enableEmission = false;
		}
		
		StartCoroutine ("WaitFrame");
	}

	IEnumerator WaitFrame ()
	{
		yield return null;
		
		foreach (ParticleSystem ps in systems) {
			ps.enableEmission = true;
			ps.Play (true);
		}
	}
}
