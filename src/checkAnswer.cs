/*
 * Compares totalSlot with GameController.beforeclear once per reset of the "cancheck" PlayerPrefs
 * flag. After a delay it shows winPanel and stores 1 under key, or it shows losePanel.
 */
using UnityEngine;

public class checkAnswer : MonoBehaviour {

    private GameController game;
    private float perSlot;
    private int winPercent;
    public string key;
    public GameObject winPanel;
    public GameObject losePanel;

    public float totalSlot;

	// Use this for initialization
	void Start () {
        game = GetComponent<GameController>();
    }
	
	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.GetInt("cancheck") == 0 )
        {
            perSlot = totalSlot / 100;
            // This rounds totalSlot back to an integer. Example: totalSlot 7 gives perSlot 0.07
            // and winPercent 7.
            winPercent = Mathf.RoundToInt(perSlot * 100);
            if (winPercent == game.beforeclear )
            {
                Invoke("win", .5f);
            }
            else
            {
                Invoke("lose", 1.5f);
            }
            // Setting the flag stops later frames from queuing more Invokes.
            PlayerPrefs.SetInt("cancheck", 1);
        }
	}
    void win()
    {
        PlayerPrefs.SetInt(key, 1);
        winPanel.SetActive(true);

    }
    void lose()
    {
        losePanel.SetActive(true);
    }
}
