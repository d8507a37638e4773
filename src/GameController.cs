/*
 * Runs a timed memorise-then-place round. FixedUpdate advances time and counts down remembertime
 * and totaptime, and Update reads them each frame to toggle prompts, show a countdown, START, the
 * remaining tap seconds or STOP, and hide the "gone" objects. PlayerPrefs "canchecknow" is the
 * hand-off: it is set to 0 when tap time runs out or when the number of "throw" pieces equals
 * starightcheck. The next Update then scores the pieces and sets the flag back to 1. Setting
 * resetit to 1 clears the pieces and markers and restores the timers saved in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameController : MonoBehaviour {

	// public mode initialization
	public GameObject stopgame;
	public GameObject wrong;
	public GameObject memorise;
	public GameObject quiz;
	public GameObject[] numbers;
	public GameObject[] gone;
	public GameObject[] allwrong;
	public Transform[] cubes;
	public Text addscore;
	public int biggerthantoremembertime, smallerthantime, howmanytowin, totaltime, toremembertime, resetit, beforeclear;
	public float time, remembertime = 14f, totaptime = 30f;
	public int fontSize = 150;
	public int starightcheck;

	// private mode initialization
	private GameObject[] numberImages;
	private string changeword;
	private float storeTime, storeRememberTime;
	private int storeTotalTime;
	private float storeToTapTime;
	private bool stop;
	private bool end;
	public static bool checkans = false;


	// Use this for initialization
	void Start ()
	{
		numberImages = GameObject.FindGameObjectsWithTag("gone");
		Time.timeScale = 1;
		stop = false;
		// Keeps the Inspector values before time and totaltime are zeroed, so a reset can restore
		// them.
		storeTime = time;
		storeTotalTime = totaltime;
		storeToTapTime = totaptime;
		storeRememberTime = remembertime;
		PlayerPrefs.SetInt ("cancheck", 1);
		time = 0;
		totaltime = 0;
		end = false;
		ChangePosition ();
		PlayerPrefs.SetInt ("canchecknow", 1);
		stopgame.SetActive (false);
	
		beforeclear = 0;
		gone = GameObject.FindGameObjectsWithTag ("gone");
	}
	
	// Update is called once per frame
	void Update ()
	{
		numbers = GameObject.FindGameObjectsWithTag ("throw");
		allwrong = GameObject.FindGameObjectsWithTag ("allwrong");
		if (PlayerPrefs.GetInt ("canchecknow") == 0)
		{
			beforeclear = 0;
			foreach (GameObject piece in numbers)
			{
				// A piece counts as correct when its name matches the name of the object it was
				// dropped into.
				if (piece.name == piece.transform.parent.name)
				{
					beforeclear++;
				}
				else if (piece.transform.childCount <= 1)
				{
					GameObject marker = Instantiate(wrong, piece.transform.position, piece.transform.rotation) as GameObject;
					marker.transform.localScale = new Vector3 (1.1f * piece.transform.parent.localScale.x, 1.1f * piece.transform.parent.localScale.y,1.1f * piece.transform.parent.localScale.z);
					marker.transform.parent = piece.transform;
					
			}
			}
			
			PlayerPrefs.SetInt ("cancheck", 0);
			PlayerPrefs.SetInt ("canchecknow", 1);
			// Prevents the STOP branch from requesting a second check in the same round.
			stop = true;
		}
		
		if (time <= 3)
		{
			memorise.SetActive (true);
		}
		else 
		{
			memorise.SetActive (false);
		}


		foreach (GameObject numberImage in numberImages)
		{
			if (time <= 3)
			{
				numberImage.SetActive(false);
			}
			else
			{
				numberImage.SetActive(true);
			}
		}



		if (toremembertime <= biggerthantoremembertime && toremembertime >= 1)
		{
			addscore.text = "" + toremembertime;
		}
		// Casting truncates toward zero, so START shows while remembertime lies between -3 and 1;
		// for example, -2.9 becomes -2.
		if (toremembertime <= 0 && toremembertime >= -2)
		{
			addscore.text = "START";
		}

		if (time >= smallerthantime)
		{
			for (int i = 0; i < gone.Length; i++)
			{
				gone[i].SetActive (false);
			}
			if (totaptime >= 0)
			{
				PlayerPrefs.SetInt ("canchecknow", 1);
				addscore.fontSize = fontSize;
				addscore.text = totaptime.ToString ("0");
			}
			else
			{
			    stopgame.SetActive(true);
				addscore.fontSize = fontSize;
				addscore.text = "STOP";
				// stop or end means a check already ran this round.
				if (stop == false && end == false)
				{
					PlayerPrefs.SetInt ("canchecknow", 0);

				}
			}
		}
		// end makes this trigger fire only once per round.
		if (numbers.Length == starightcheck && end == false)
		{
			end = true;
			PlayerPrefs.SetInt ("canchecknow", 0);
		}
		if (resetit == 1)
		{
			for (int i = 0; i < allwrong.Length; i++)
			{
				Destroy (allwrong[i]);
			}

			for (int i = 0; i < numbers.Length; i++)
			{
				Destroy (numbers[i]);
			}
			stop = false;
			time = storeTime;
			totaltime = storeTotalTime;
			remembertime = storeRememberTime;
			totaptime = storeToTapTime;
			PlayerPrefs.SetInt ("canchecknow", 1);
			PlayerPrefs.SetInt ("cancheck", 1);
			stopgame.SetActive (false);
			beforeclear = 0;
			for (int i = 0; i < gone.Length; i++)
			{
				gone[i].SetActive (true);
			}
			addscore.text = " ";
			end = false;
			resetit = 0;
		}
		
	}

	/// <summary>
	/// Swaps each cube's position with that of a randomly chosen cube, which may be the cube
	/// itself; Range's upper bound is exclusive, so the index stays in range.
	/// </summary>
	void ChangePosition ()
	{
		for (int i = 0; i < cubes.Length; i++)
		{
			int random = Random.Range (0,cubes.Length);
			Vector3 cubeposition = cubes[i].position;
			cubes[i].position = cubes[random].position;
			cubes[random].position = cubeposition;
		}
	}

	void FixedUpdate()
	{
		remembertime -= Time.deltaTime;
		time += Time.deltaTime;
		// Adds the truncated elapsed time on every step; for example, time 2.5 adds 2.
		totaltime += (int)time;
		toremembertime = (int)remembertime;
		totaptime -= Time.deltaTime;
	}
}
