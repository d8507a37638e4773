using UnityEngine;
using System.Text;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Inventory : MonoBehaviour, IHasChanged {

	[SerializeField] Transform slots = null;
	[SerializeField] Text inventoryText = null;
	
	/// <summary>
	/// Runs HasChanged once on start. Other callers reach it through IHasChanged.
	/// </summary>
	void Start ()
	{
		HasChanged ();
	}
	
	public void HasChanged ()
	{
		StringBuilder builder = new StringBuilder();
		builder.Append ("   -   ");
		// Each slot's piece is its first child.
		for (int i = 0; i < slots.childCount; i++)
		{
			Transform slot = slots.GetChild (i);
			if (slot.childCount > 0)
			{
				builder.Append (slot.GetChild (0).name);
				builder.Append ("   -   ");
			}
		}
		inventoryText.text = builder.ToString ();
	}
}

/// <summary>
/// Told by Slot and Slot1, through ExecuteEvents.ExecuteHierarchy, when a piece is dropped.
/// </summary>
public interface IHasChanged : IEventSystemHandler
{
	void HasChanged ();
}
