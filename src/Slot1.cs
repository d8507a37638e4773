/*
 * Accepts a dragged UI item only while this slot has no child, then moves the item under this slot
 * and notifies the nearest IHasChanged handler above it. Before that, on slots not tagged "slot",
 * the item's tag ("0" to "9" or "o0" to "o9") picks one of twenty template and parent pairs. The
 * item is retagged "throw" and renamed, and if the template has no children a copy of it is
 * spawned under the paired parent, refilling the source. The static DragHandler.itemBeingDragged
 * must hold the dragged object whenever OnDrop runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Must sit on an object that can receive drops, such as a UI Graphic with raycasting on under a
/// Canvas with a GraphicRaycaster, or the EventSystem never calls OnDrop.
/// </summary>
public class Slot1 : MonoBehaviour, IDropHandler {

	/// <summary>
	/// The fields form twenty pairs, one for each drag tag. objN is cloned and the clone is placed
	/// under objNslot when an item tagged "N" is dropped, and objoN with objoNslot do the same for
	/// tag "oN". Each pair that a drop can reach must be assigned in the Inspector, or its branch
	/// throws.
	/// </summary>
	public GameObject obj1slot;
    public GameObject obj1;
    public GameObject objo1slot;
    /// <summary>
    /// The objo fields mirror the obj fields for tags with the "o" prefix; for example objo3 and
    /// objo3slot serve tag "o3".
    /// </summary>
    public GameObject objo1;

    public GameObject obj2slot;
    public GameObject obj2;
    public GameObject objo2slot;
    public GameObject objo2;

    public GameObject obj3slot;
    public GameObject obj3;
    public GameObject objo3slot;
    public GameObject objo3;

    public GameObject obj4slot;
    public GameObject obj4;
    public GameObject objo4slot;
    public GameObject objo4;

    public GameObject obj5slot;
    public GameObject obj5;
    public GameObject objo5slot;
    public GameObject objo5;

    public GameObject obj6slot;
    public GameObject obj6;
    public GameObject objo6slot;
    public GameObject objo6;

    public GameObject obj7slot;
    public GameObject obj7;
    public GameObject objo7slot;
    public GameObject objo7;

    public GameObject obj8slot;
    public GameObject obj8;
    public GameObject objo8slot;
    public GameObject objo8;

    public GameObject obj9slot;
    public GameObject obj9;
    public GameObject objo9slot;
    public GameObject objo9;

    /// <summary>
    /// Despite coming last, obj0 and obj0slot serve tag "0", the branch checked after tag "9".
    /// </summary>
    public GameObject obj0slot;
    public GameObject obj0;
    public GameObject objo0slot;
    public GameObject objo0;

    /// <summary>
    /// Returns the first child of this slot, or null when it has none. OnDrop uses it only as an
    /// emptiness test, so any child at all, not just a dropped item, makes the slot refuse further
    /// drops.
    /// </summary>
    public GameObject item
    {
        get
        {
            // The check comes first because GetChild(0) throws when childCount is 0.
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }

    void Update()
    {
    }

    #region IDropHandler implementation
    
    /// <summary>
    /// The EventSystem calls this on the object under the pointer when a drag is released. The
    /// handler reads the dragged object from DragHandler rather than from eventData, so it relies
    /// on DragHandler having stored that object when the drag began.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        // Unity's implicit bool on GameObject is false for null, so the whole body runs only for
        // an empty slot; an occupied slot ignores the drop entirely and the item is not reparented
        // here.
        if (!item)

        {
                // Slots tagged "slot" skip the tag branches and simply take the item. Every other
                // tag runs the branches below, so each drop there consumes the item and may spawn
                // a replacement.
                if (transform.tag != "slot")
                {
                    // The branches are separate ifs rather than else-ifs, but each one first
                    // changes the item's tag to "throw", so the later tag tests fail and at most
                    // one branch runs per drop. Example: an item tagged "4" fails tests "1" to
                    // "3", runs the "4" branch, and then fails every later test.
                    if (DragHandler.itemBeingDragged.tag == "1")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }

                        // After retagging, collider.OnTriggerEnter2D destroys the item as soon as
                        // it enters a trigger carrying that script, and colliderout no longer
                        // resets the colour when the item exits.
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            // The name is overwritten to match the old tag. The toptag check further
			            // down compares names, and collider1 turns "setcolor" blue only for an
			            // object named "1".
			            DragHandler.itemBeingDragged.transform.name = "1";
                        // Logs the template's child count, the value that the next test uses to
                        // decide whether to spawn a copy.
                        Debug.Log(obj1.transform.childCount);
                        // A copy is made only while the template obj1 has no children. Example:
                        // childCount 0 spawns a copy, while childCount 1 or more leaves the source
                        // unrefilled for this drop.
                        if (obj1.transform.childCount <= 0 )
                        {
                            // The copy starts at obj1slot's world position and rotation. The "as
                            // GameObject" cast yields null only if the result is not a GameObject,
                            // and a GameObject template always clones to one.
                            GameObject btn = Instantiate(obj1, obj1slot.transform.position, obj1slot.transform.rotation) as GameObject;
                            // Instantiate adds a "(Clone)" suffix to the copy's name and copies
                            // the template's tag. Resetting both to "1" lets the copy be matched
                            // by this same branch and by the name comparisons when it is dragged
                            // later.
                            btn.transform.name = "1";
                            btn.transform.tag = "1";
                            // Assigning transform.parent keeps the world position, rotation and
                            // scale, adjusting the local values to compensate for the parent's
                            // transform. This is why the local scale is reset two lines below.
                            btn.transform.parent = obj1slot.transform;
                            // The template must carry a CanvasGroup. Turning blocksRaycasts on
                            // lets the copy be hit by pointer raycasts, so it can be picked up and
                            // dragged.
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            // This restores a local scale of 1 after parenting, so the copy
                            // matches the parent's scale. Example: under a parent scaled 2,
                            // world-preserving parenting would leave a local scale of 0.5.
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }

                    }
                    // The tag "2" branch repeats the "1" steps with obj2 and obj2slot. Any change
                    // to one branch has to be copied into all twenty to keep their behaviour
                    // consistent.
                    if (DragHandler.itemBeingDragged.tag == "2")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");
                            
                        }
                         // Setting this tag is what stops the remaining tag tests from matching,
                         // so it must stay before any later branch could see the item.
                         DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "2";
                        Debug.Log(obj2.transform.childCount);
                        if (obj2.transform.childCount <= 0 )
                        {
                            // The spawn position is read from obj2slot at drop time, so moving
                            // that parent in the scene moves where refills appear.
                            GameObject btn = Instantiate(obj2, obj2slot.transform.position, obj2slot.transform.rotation) as GameObject;
                            btn.transform.name = "2";
                            btn.transform.tag = "2";
                            btn.transform.parent = obj2slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // Tag "3" maps to obj3 and obj3slot.
                    if (DragHandler.itemBeingDragged.tag == "3")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }

                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "3";
                        Debug.Log(obj3.transform.childCount);
                        // Only the template's children are counted here, not obj3slot's. A parent
                        // that already holds an earlier copy still receives another copy while
                        // obj3 itself stays childless.
                        if (obj3.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(obj3, obj3slot.transform.position, obj3slot.transform.rotation) as GameObject;
                            btn.transform.name = "3";
                            btn.transform.tag = "3";
                            btn.transform.parent = obj3slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }

                    }
                    // Tag "4" maps to obj4 and obj4slot.
                    if (DragHandler.itemBeingDragged.tag == "4")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }

                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "4";
                        Debug.Log(obj4.transform.childCount);
                        if (obj4.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(obj4, obj4slot.transform.position, obj4slot.transform.rotation) as GameObject;
                            btn.transform.name = "4";
                            btn.transform.tag = "4";
                            btn.transform.parent = obj4slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }

                    }
                    // Tag "5" maps to obj5 and obj5slot.
                    if (DragHandler.itemBeingDragged.tag == "5")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "5";
                        Debug.Log(obj5.transform.childCount);
                        if (obj5.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(obj5, obj5slot.transform.position, obj5slot.transform.rotation) as GameObject;
                            btn.transform.name = "5";
                            btn.transform.tag = "5";
                            btn.transform.parent = obj5slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // Tag "6" maps to obj6 and obj6slot.
                    if (DragHandler.itemBeingDragged.tag == "6")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "6";
                        Debug.Log(obj6.transform.childCount);
                        if (obj6.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(obj6, obj6slot.transform.position, obj6slot.transform.rotation) as GameObject;
                            btn.transform.name = "6";
                            btn.transform.tag = "6";
                            btn.transform.parent = obj6slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // Tag "7" maps to obj7 and obj7slot.
                    if (DragHandler.itemBeingDragged.tag == "7")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "7";
                        Debug.Log(obj7.transform.childCount);
                        if (obj7.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(obj7, obj7slot.transform.position, obj7slot.transform.rotation) as GameObject;
                            btn.transform.name = "7";
                            btn.transform.tag = "7";
                            btn.transform.parent = obj7slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }

                    }
                    // Tag "8" maps to obj8 and obj8slot.
                    if (DragHandler.itemBeingDragged.tag == "8")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "8";
                        Debug.Log(obj8.transform.childCount);
                        if (obj8.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(obj8, obj8slot.transform.position, obj8slot.transform.rotation) as GameObject;
                            btn.transform.name = "8";
                            btn.transform.tag = "8";
                            btn.transform.parent = obj8slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }

                    }
                    // Tag "9" maps to obj9 and obj9slot.
                    if (DragHandler.itemBeingDragged.tag == "9")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }

                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "9";
                        Debug.Log(obj9.transform.childCount);
                        if (obj9.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(obj9, obj9slot.transform.position, obj9slot.transform.rotation) as GameObject;
                            btn.transform.name = "9";
                            btn.transform.tag = "9";
                            btn.transform.parent = obj9slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // Tag "0" maps to obj0 and obj0slot and is the last branch for the plain
                    // digits.
                    if (DragHandler.itemBeingDragged.tag == "0")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }

                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "10";
                        Debug.Log(obj0.transform.childCount);
                        if (obj0.transform.childCount <= 0 )
                        {
                            // The spawned copy is renamed and retagged "0" on the following lines,
                            // so it matches this branch again when it is dropped later.
                            GameObject btn = Instantiate(obj0, obj0slot.transform.position, obj0slot.transform.rotation) as GameObject;
                            btn.transform.name = "0";
                            btn.transform.tag = "0";
                            btn.transform.parent = obj0slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // The "o" branches repeat the digit branches using the objo fields. For
                    // example, an item tagged "o1" is retagged "throw", renamed "o1", and refilled
                    // from objo1 into objo1slot.
                    if (DragHandler.itemBeingDragged.tag == "o1")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o1";
                        Debug.Log(objo1.transform.childCount);
                        if (objo1.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo1, objo1slot.transform.position, objo1slot.transform.rotation) as GameObject;
                            btn.transform.name = "o1";
                            btn.transform.tag = "o1";
                            btn.transform.parent = objo1slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // Tag "o2" maps to objo2 and objo2slot.
                    if (DragHandler.itemBeingDragged.tag == "o2")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o2";
                        Debug.Log(objo2.transform.childCount);
                        if (objo2.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo2, objo2slot.transform.position, objo2slot.transform.rotation) as GameObject;
                            btn.transform.name = "o2";
                            btn.transform.tag = "o2";
                            btn.transform.parent = objo2slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // Tag "o3" maps to objo3 and objo3slot.
                    if (DragHandler.itemBeingDragged.tag == "o3")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o3";
                        Debug.Log(objo3.transform.childCount);
                        if (objo3.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo3, objo3slot.transform.position, objo3slot.transform.rotation) as GameObject;
                            btn.transform.name = "o3";
                            btn.transform.tag = "o3";
                            btn.transform.parent = objo3slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }

                    }
                    // Tag "o4" maps to objo4 and objo4slot.
                    if (DragHandler.itemBeingDragged.tag == "o4")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o4";
                        Debug.Log(objo4.transform.childCount);
                        if (objo4.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo4, objo4slot.transform.position, objo4slot.transform.rotation) as GameObject;
                            btn.transform.name = "o4";
                            btn.transform.tag = "o4";
                            btn.transform.parent = objo4slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }

                    }
                    // Tag "o5" maps to objo5 and objo5slot.
                    if (DragHandler.itemBeingDragged.tag == "o5")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o5";
                        Debug.Log(objo5.transform.childCount);
                        if (objo5.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo5, objo5slot.transform.position, objo5slot.transform.rotation) as GameObject;
                            btn.transform.name = "o5";
                            btn.transform.tag = "o5";
                            btn.transform.parent = objo5slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // Tag "o6" maps to objo6 and objo6slot.
                    if (DragHandler.itemBeingDragged.tag == "o6")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o6";
                        Debug.Log(objo6.transform.childCount);
                        if (objo6.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo6, objo6slot.transform.position, objo6slot.transform.rotation) as GameObject;
                            btn.transform.name = "o6";
                            btn.transform.tag = "o6";
                            btn.transform.parent = objo6slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // Tag "o7" maps to objo7 and objo7slot.
                    if (DragHandler.itemBeingDragged.tag == "o7")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o7";
                        Debug.Log(objo7.transform.childCount);
                        if (objo7.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo7, objo7slot.transform.position, objo7slot.transform.rotation) as GameObject;
                            btn.transform.name = "o7";
                            btn.transform.tag = "o7";
                            btn.transform.parent = objo7slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }

                    }
                    // Tag "o8" maps to objo8 and objo8slot.
                    if (DragHandler.itemBeingDragged.tag == "o8")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }
                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o8";
                        Debug.Log(objo8.transform.childCount);
                        if (objo8.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo8, objo8slot.transform.position, objo8slot.transform.rotation) as GameObject;
                            btn.transform.name = "o8";
                            btn.transform.tag = "o8";
                            btn.transform.parent = objo8slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }

                    }
                    // Tag "o9" maps to objo9 and objo9slot.
                    if (DragHandler.itemBeingDragged.tag == "o9")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }

                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o9";
                        Debug.Log(objo9.transform.childCount);
                        if (objo9.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo9, objo9slot.transform.position, objo9slot.transform.rotation) as GameObject;
                            btn.transform.name = "o9";
                            btn.transform.tag = "o9";
                            btn.transform.parent = objo9slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }
                    // Tag "o0" maps to objo0 and objo0slot and is the final branch. A tag outside
                    // all twenty, such as "throw" on a reused item, runs none of them and the item
                    // is still reparented below.
                    if (DragHandler.itemBeingDragged.tag == "o0")
                    {
                        if (transform.childCount >= 0)
                        {
                            Debug.Log("Destroy");

                        }

                        DragHandler.itemBeingDragged.transform.tag = "throw";
			            DragHandler.itemBeingDragged.transform.name = "o10";
                        Debug.Log(objo0.transform.childCount);
                        if (objo0.transform.childCount <= 0 )
                        {
                            GameObject btn = Instantiate(objo0, objo0slot.transform.position, objo0slot.transform.rotation) as GameObject;
                            btn.transform.name = "o0";
                            btn.transform.tag = "o0";
                            btn.transform.parent = objo0slot.transform;
                            btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            btn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                        }
                    }

                }
            // This runs for every empty-slot drop, including slots tagged "slot", and it reads the
            // tag of this slot's parent. The slot therefore needs a parent.
            if (transform.parent.tag == "toptag")
            {
                // Because the branches rename the item after its old tag, a match here means an
                // item tagged, for example, "5" was dropped on a slot named "5". The result is
                // only logged and does not change where the item goes.
                if (DragHandler.itemBeingDragged.name == transform.name)
                {
                    Debug.Log("YES");
                }
            }
                        


			        // The item becomes this slot's child whatever branch ran, even when it was
			        // retagged "throw". From now on the item property is non-null, so this slot
			        // refuses further drops until the child leaves. SetParent with one argument
			        // keeps the item's world position.
			        DragHandler.itemBeingDragged.transform.SetParent(transform);
			        // ExecuteHierarchy walks from this object up through its parents and calls
			        // HasChanged on the first one that has an IHasChanged component, then stops.
			        // Null is passed as the event data, so handlers must not read it.
			        ExecuteEvents.ExecuteHierarchy<IHasChanged>(gameObject, null, (x,y) => x.HasChanged());
                }

          
		}
        
	
	#endregion
}
