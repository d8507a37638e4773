/*
 * Lets a UI object be dragged with the pointer, but only once the GameController countdown has
 * reached zero. It records where the drag started so that a drop failing the parent check sends
 * the object back. A PlayerPrefs string carried from drag start to drag end decides whether the
 * Icon image turns blue.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class DragHandler : MonoBehaviour, IBeginDragHandler , IDragHandler, IEndDragHandler {

	/// <summary>
	/// Static, so it is shared by every DragHandler; it holds the object being dragged and is null
	/// when no drag is under way.
	/// </summary>
	public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;
	Image img;
	GameController control;
	
	// Use this for initialization
	void Start ()
	{
		control = GameObject.FindGameObjectWithTag ("canvas").GetComponent<GameController> ();
		img = GameObject.Find ("Icon").GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update()
	{
		img = GameObject.Find("Icon").GetComponent<Image> ();
	}

    #region IBeginDragHandler implementation
    public void OnBeginDrag (PointerEventData eventData)
	{
		PlayerPrefs.SetString ("setcolor", "white");
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
		// Lets pointer raycasts pass through the dragged object to whatever lies beneath it, so
		// drop targets can receive the drop.
		GetComponent<CanvasGroup> ().blocksRaycasts = false;
    }
    #endregion

    #region IDragHandler implementation
    public void OnDrag (PointerEventData eventData)
	{
		if (control.toremembertime <= 0)
		{
			transform.position = Input.mousePosition;
		}
    }
    #endregion

    #region IEndDragHandler implementation
    public void OnEndDrag (PointerEventData eventData)
	{
        itemBeingDragged = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        // The object snaps back unless its parent is now its start parent's own parent.
        if (transform.parent != startParent.parent)
		{
            transform.position = startPosition; 
			// OnBeginDrag writes white, so the tint happens only if the preference reads blue by
			// the time the drop ends.
			if (PlayerPrefs.GetString ("setcolor") == "blue")
			{
				PlayerPrefs.SetInt ("not1sttime", 2);
				img.color = Color.blue;
				Debug.Log ("BLUEEEEEEEE");
			}
		}

    }
    #endregion
}
