/*
 * Resets the shared PlayerPrefs string "setcolor" to "white" when an object tagged "1" through
 * "10" leaves this trigger. This undoes the "blue" that collider1 writes while an object named "1"
 * stays in its trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class colliderout : MonoBehaviour {

    /// <summary>
    /// Unity calls this when another 2D collider stops overlapping this trigger, and at least one
    /// of the two objects needs a Rigidbody2D.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        
        // The ten checks do the same thing and differ only in the tag.
        if (other.gameObject.tag == "1")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
        if (other.gameObject.tag == "2")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
        if (other.gameObject.tag == "3")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
        if (other.gameObject.tag == "4")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
        if (other.gameObject.tag == "5")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
        if (other.gameObject.tag == "6")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
        if (other.gameObject.tag == "7")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
        if (other.gameObject.tag == "8")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
        if (other.gameObject.tag == "9")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
        // Any other tag, including "throw" set by Slot1, leaves "setcolor" unchanged.
        if (other.gameObject.tag == "10")
        {
            PlayerPrefs.SetString("setcolor", "white");
            Debug.Log("whiteeeeeeee");
        }
    }
}
