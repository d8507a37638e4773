using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Sets "setcolor" to "white" at start, then to "blue" while a piece named "1" stays inside this
/// trigger.
/// </summary>
public class collider1 : MonoBehaviour {

    // Use this for initialization
    void Start () {
        PlayerPrefs.SetString("setcolor", "white");
    }
	
	// Update is called once per frame
	void Update () {

        
    }
    /// <summary>
    /// Matches by name, so thrown pieces that kept the name "1" also count.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    { 
        if (other.gameObject.name == "1")
        {
            PlayerPrefs.SetString("setcolor", "blue");
            Debug.Log("triggered");
        }
            
        
    }
}
