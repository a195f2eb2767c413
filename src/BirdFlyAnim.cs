/*
 * Shows only the bird animation object that matches a colour index and hides all the others.
 */
using UnityEngine;

public class BirdFlyAnim : MonoBehaviour 
{
	public GameObject[] birdAnims;
	
	public void SetSkin(int val )
	{
		for(int i=0;i<birdAnims.Length;i++)
		{
			birdAnims[i].SetActive(false);
		}
		// An index beyond the array leaves every animation hidden.
		if(birdAnims.Length>val)
		birdAnims[val].SetActive(true);

    }
}
