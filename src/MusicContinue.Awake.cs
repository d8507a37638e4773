/*
 * Removes any object named BackgroundMusic, then keeps this object across scene loads.
 */
using UnityEngine;

public partial class MusicContinue : MonoBehaviour {

	void Awake ()
	{
		GameObject otherMusic = GameObject.Find ("BackgroundMusic");
		if (otherMusic)
		{
			Destroy (otherMusic);
		}
		DontDestroyOnLoad (this.gameObject);
	}
}
