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
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.Append ("   -   ");
	}
}
