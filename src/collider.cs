using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Bin: destroys any piece marked "throw" when it enters this trigger.
/// </summary>
public class collider : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {

        
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "throw") 
        {
			Destroy(other.gameObject);
        }
        
    }
}
