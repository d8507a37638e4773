/*
 * Plays musicClip in order from index 0 and loads the MainMenu scene at Start. When the last clip
 * ends, playback wraps to the first.
 */
using UnityEngine;


public partial class MusicContinue : MonoBehaviour {

	public AudioClip[] musicClip;
	int index;

	// Use this for initialization
	void Start () 
	{
		Application.LoadLevel ("MainMenu");
		gameObject.GetComponent<AudioSource> ().clip = musicClip [index];
		gameObject.GetComponent<AudioSource> ().Play ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		DontDestroyOnLoad(this.gameObject);
		if (!gameObject.GetComponent<AudioSource> ().isPlaying)
		{
			// With three clips, index 2 becomes 3, which equals Length, so it wraps to 0.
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
			print (index);
		}
	}
}
