/*
 * Tints a particle blast by giving its renderer the material at the colour index.
 */
using UnityEngine;

public class BlastEffect : MonoBehaviour {
	public ParticleSystemRenderer myRend;
	public Material[] mats;
	
	public void SetMaterial( int clrIndex)
	{
		myRend.material = mats[clrIndex];
	}
}
