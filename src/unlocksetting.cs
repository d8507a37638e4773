using UnityEngine;
using UnityEngine.UI;

//NOTE: this script is used in any button which links to game levels (Low Level, Medium and High Level)
public class unlockSetting : MonoBehaviour {

	public string key;
    public string LevelName;
    public Sprite unlockImage;
			
	private Image image;
    private int playCount;
    
	void Start () {
		image=GetComponent<Image>();
		
	}

    void Awake()
    {
        // Read once here; levelClick increments this cached count and writes it back, so the saved
        // count goes up by one per accepted click.
        playCount = PlayerPrefs.GetInt("playCounter"); 
    }
    void Update () 
	{
	    // Checked every frame, so the button switches to the unlocked sprite as soon as the flag
	    // becomes 1.
	    if(PlayerPrefs.GetInt(key)==1)
        {
            image.sprite=unlockImage;
        }
	}

    //this function is trigger by clicking the lock button

    public void levelClick()
    {
        // Clicks on a level whose flag is not 1 do nothing and count no play.
        if (PlayerPrefs.GetInt(key) == 1)
        {
            playCount++;
            Application.LoadLevel(LevelName);
            PlayerPrefs.SetInt("playCounter", playCount);
            PlayerPrefs.Save();
        }
    }
}
