using UnityEngine;

/// <summary>
/// Opens the pause panel and freezes game time when this object is clicked.
/// </summary>
public class StopMoment : MonoBehaviour {
    public GameObject panelPause;
	// Use this for initialization
	void Start () {
        panelPause.SetActive(false);
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
    public void OnMouseDown()
    {
        // timeScale 0 stops scaled time; something else has to restore it to resume play.
        Time.timeScale = 0f;

        panelPause.SetActive(true);
    }
}
