using UnityEngine;

public class MusicContinue : MonoBehaviour {

	public AudioClip[] musicClip;
	int index;
	
	// Use this for initialization
	void Start ()
	{
		gameObject.GetComponent<AudioSource> ().clip = musicClip [index];
		gameObject.GetComponent<AudioSource> ().Play ();
	}

	void Awake ()
	{
		// Removes an existing object named "BackgroundMusic", then keeps this one across scene
		// loads.
		GameObject otherMusic = GameObject.Find ("BackgroundMusic");
		if (otherMusic)
		{
			Destroy (otherMusic);
		}
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!gameObject.GetComponent<AudioSource> ().isPlaying)
		{
			// musicClip needs at least one clip, since Start and this branch both index it. With 3
			// clips the order is 0, 1, 2, 0.
			if (index < musicClip.Length)
			{
				index ++;
			}
			if(index == musicClip.Length)
			{
				index = 0;
			}
			gameObject.GetComponent<AudioSource> ().clip = musicClip [index];
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}
}
