using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Act as the back to main menu button functionality.
/// </summary>
public class ReturnMainMenu : MonoBehaviour {

    /// <summary>
    /// Go back to main menu.
    /// </summary>
    public void click () {
        nextScene ();
    }

    // Update is called once per frame
    void Update () {
        // GetKey is true on every frame Escape is held, not just once.
        if (Input.GetKey (KeyCode.Escape)) {
            nextScene ();
        }
    }

    private void nextScene () {
        // "MainMenu" must be a scene added to the build settings.
        Application.LoadLevel ("MainMenu");
    }
}
