/*
 * Handles drops of dragged UI pieces onto a slot, accepting a piece only when the slot has no
 * child yet and the GameController's toremembertime is zero or below. On an accepted drop it plays
 * a click sound. If this slot is not tagged "slot", it also retags the piece "throw", renames it
 * after its digit tag and, when the matching source object has no children, spawns a fresh copy of
 * that source under its paired slot. The piece is then reparented under this slot and an
 * IHasChanged handler up the hierarchy is notified. Start must run before any drop, since OnDrop
 * uses the references it caches; the piece itself comes from DragHandler's static
 * itemBeingDragged.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Slot : MonoBehaviour, IDropHandler {
    /// <summary>
    /// Each objN and objNslot pair serves dropped pieces tagged with the digit N, with pair 0
    /// serving tag "0": objN is the object cloned to replace a dropped piece, and objNslot is the
    /// parent and position the clone is placed at.
    /// </summary>
    public GameObject obj1slot;
    public GameObject obj1;


    public GameObject obj2slot;
    public GameObject obj2;


    public GameObject obj3slot;
    public GameObject obj3;


    public GameObject obj4slot;
    public GameObject obj4;


    public GameObject obj5slot;
    public GameObject obj5;


    public GameObject obj6slot;
    public GameObject obj6;

    public GameObject obj7slot;
    public GameObject obj7;


    public GameObject obj8slot;
    public GameObject obj8;


    public GameObject obj9slot;
    public GameObject obj9;


    public GameObject obj0slot;
    public GameObject obj0;

    /// <summary>
    /// Cached by Start; the effect object is activated and its audio source played on every
    /// accepted drop.
    /// </summary>
    GameObject BtnClickEffect;
    AudioSource btnSource;
    /// <summary>
    /// Used only for toremembertime, which blocks every drop while it is above zero.
    /// </summary>
    GameController control;
    /// <summary>
    /// Returns the first child of this slot, or null when it has none. OnDrop rejects drops when
    /// this is non-null, so a slot takes at most one piece through this handler.
    /// </summary>
    public GameObject item {
        get {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;

            }
            return null;
        }

    }

    // Use this for initialization
    void Start () {
        // GameObject.Find only returns active objects, so ButtonEffect must be active when Start
        // runs even though OnDrop later activates it. Neither lookup is checked for null, so a
        // missing object makes these lines throw.
        control = GameObject.FindGameObjectWithTag("canvas").GetComponent<GameController>();
        BtnClickEffect = GameObject.Find("ButtonEffect");
        btnSource = BtnClickEffect.GetComponent<AudioSource>();
    }
	
	/// <summary>
	/// Called by the EventSystem when a drag is released over this slot.
	/// </summary>
	public void OnDrop (PointerEventData eventData) {
        
        // Unity's bool conversion makes !item true when the slot has no child. If the slot is
        // filled or the timer is still positive, nothing happens here and the piece is not
        // reparented.
        if (!item && control.toremembertime <= 0)
        {
            BtnClickEffect.SetActive(true);
            btnSource.Play();
            // Only slots with a tag other than "slot" retag the piece and replenish its source; a
            // slot tagged "slot" just takes the piece.
            if (transform.tag != "slot")
            {
                // The digit checks run one after another, but each matching branch retags the
                // piece "throw", so no later check can match and at most one branch runs per drop.
                // For a piece tagged "3", the "1" and "2" checks fail, "3" matches and retags it,
                // and "4" through "0" then fail.
                if (DragHandler.itemBeingDragged.tag == "1")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");

                    }
                    // The "throw" tag stops the later digit checks from matching. The name keeps
                    // the digit so the toptag check below can compare it with this slot's name.
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    DragHandler.itemBeingDragged.transform.name = "1";
                    Debug.Log(obj1.transform.childCount);
                    // A replacement copy is made only when obj1 has no children; otherwise no copy
                    // is spawned.
                    if (obj1.transform.childCount <= 0)
                    {
                        GameObject items = Instantiate(obj1, obj1slot.transform.position, obj1slot.transform.rotation) as GameObject;
                        items.transform.name = "1";

                        items.transform.tag = "1";
                        // Assigning transform.parent keeps world position, so the clone stays
                        // where it was instantiated at obj1slot. Its scale is set afterwards, so
                        // the value is relative to obj1slot.
                        items.transform.parent = obj1slot.transform;
                        // Enabling blocksRaycasts lets the clone receive pointer events, so it can
                        // be picked up in turn.
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);

                    }
                }

                // Same steps as the "1" branch, using obj2 and obj2slot.
                if (DragHandler.itemBeingDragged.tag == "2")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");

                    }
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    DragHandler.itemBeingDragged.transform.name = "2";
                    Debug.Log(obj2.transform.childCount);
                    if (obj2.transform.childCount <= 0)
                    {
                        // Clones obj2 at obj2slot's world position and rotation; the name, tag,
                        // parent, raycast and scale steps below match the "1" branch.
                        GameObject items = Instantiate(obj2, obj2slot.transform.position, obj2slot.transform.rotation) as GameObject;
                        items.transform.name = "2";
                        items.transform.tag = "2";
                        items.transform.parent = obj2slot.transform;
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);

                    }
                }


                if (DragHandler.itemBeingDragged.tag == "3")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");

                    }
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    DragHandler.itemBeingDragged.transform.name = "3";
                    Debug.Log(obj3.transform.childCount);
                    if (obj3.transform.childCount <= 0)
                    {
                        GameObject items = Instantiate(obj3, obj3slot.transform.position, obj3slot.transform.rotation) as GameObject;
                        items.transform.name = "3";
                        items.transform.tag = "3";
                        items.transform.parent = obj3slot.transform;
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);
                    }
                }


                if (DragHandler.itemBeingDragged.tag == "4")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");                       

                    }
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    DragHandler.itemBeingDragged.transform.name = "4";
                    Debug.Log(obj4.transform.childCount);
                    if (obj4.transform.childCount <= 0)
                    {
                        GameObject items = Instantiate(obj4, obj4slot.transform.position, obj4slot.transform.rotation) as GameObject;
                        items.transform.name = "4";

                        items.transform.tag = "4";
                        items.transform.parent = obj4slot.transform;
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);
                    }
                }


                // Same steps as the "1" branch, using obj5 and obj5slot.
                if (DragHandler.itemBeingDragged.tag == "5")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");

                    }
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    DragHandler.itemBeingDragged.transform.name = "5";
                    Debug.Log(obj5.transform.childCount);
                    if (obj5.transform.childCount <= 0)
                    {
                        GameObject items = Instantiate(obj5, obj5slot.transform.position, obj5slot.transform.rotation) as GameObject;
                        items.transform.name = "5";

                        items.transform.tag = "5";
                        items.transform.parent = obj5slot.transform;
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);
                    }
                }


                if (DragHandler.itemBeingDragged.tag == "6")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");

                    }
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    DragHandler.itemBeingDragged.transform.name = "6";
                    Debug.Log(obj6.transform.childCount);
                    if (obj6.transform.childCount <= 0)
                    {
                        GameObject items = Instantiate(obj6, obj6slot.transform.position, obj6slot.transform.rotation) as GameObject;
                        items.transform.name = "6";

                        items.transform.tag = "6";
                        items.transform.parent = obj6slot.transform;
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);
                    }
                }


                if (DragHandler.itemBeingDragged.tag == "7")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");                     

                    }
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    DragHandler.itemBeingDragged.transform.name = "7";
                    Debug.Log(obj7.transform.childCount);
                    if (obj7.transform.childCount <= 0)
                    {
                        GameObject items = Instantiate(obj7, obj7slot.transform.position, obj7slot.transform.rotation) as GameObject;
                        items.transform.name = "7";

                        items.transform.tag = "7";
                        items.transform.parent = obj7slot.transform;
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);
                    }
                }


                if (DragHandler.itemBeingDragged.tag == "8")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");

                    }
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    DragHandler.itemBeingDragged.transform.name = "8";
                    Debug.Log(obj8.transform.childCount);
                    // As in every branch, no copy is spawned while obj8 has children.
                    if (obj8.transform.childCount <= 0)
                    {
                        GameObject items = Instantiate(obj8, obj8slot.transform.position, obj8slot.transform.rotation) as GameObject;
                        items.transform.name = "8";

                        items.transform.tag = "8";
                        items.transform.parent = obj8slot.transform;
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);
                    }
                }


                if (DragHandler.itemBeingDragged.tag == "9")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");

                    }
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    DragHandler.itemBeingDragged.transform.name = "9";
                    Debug.Log(obj9.transform.childCount);
                    if (obj9.transform.childCount <= 0)
                    {
                        GameObject items = Instantiate(obj9, obj9slot.transform.position, obj9slot.transform.rotation) as GameObject;
                        items.transform.name = "9";

                        items.transform.tag = "9";
                        items.transform.parent = obj9slot.transform;
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);
                    }
                }
                // Handles pieces tagged "0" with obj0 and obj0slot.
                if (DragHandler.itemBeingDragged.tag == "0")
                {
                    if (transform.childCount >= 0)
                    {
                        Debug.Log("Destroy");
                       
                    }
                    DragHandler.itemBeingDragged.transform.tag = "throw";
                    // Unlike the other branches, the piece is renamed "10" while its clone is
                    // named "0". The toptag name check below therefore compares "10" with this
                    // slot's name.
                    DragHandler.itemBeingDragged.transform.name = "10";
                    Debug.Log(obj0.transform.childCount);
                    if (obj0.transform.childCount <= 0)
                    {
                        GameObject items = Instantiate(obj0, obj0slot.transform.position, obj0slot.transform.rotation) as GameObject;
                        items.transform.name = "0";
                        items.transform.tag = "0";
                        items.transform.parent = obj0slot.transform;
                        items.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        items.transform.localScale = new Vector3(2f, 1.8f, 1.0f);
                    }
                }
              
   
                }
                // Runs for every accepted drop, whatever this slot's tag, and compares the slot's
                // name with the piece's current name, which the branches above may have just
                // changed. A match is only logged.
                if (transform.parent.tag == "toptag")
                {
                    if (DragHandler.itemBeingDragged.name == transform.name)
                    {
                        Debug.Log("YES");
                    }



                }
            // SetParent keeps the piece's world position by default. Once the piece is a child
            // here, item is non-null and later drops onto this slot are rejected.
            DragHandler.itemBeingDragged.transform.SetParent(transform);        
            // Inform any objects under this object that an event has occurred.
            ExecuteEvents.ExecuteHierarchy<IHasChanged>(gameObject, null, (x, y) => x.HasChanged());
            
        }
     
    }
}
