using UnityEngine;

/// <summary>
/// Base for clickable scene objects: Select is the overridable click handler and does nothing by
/// default.
/// </summary>
public class ClickableObject : MonoBehaviour
{
	virtual public void Select() {
	
	}
	
	public void Unselect() {
	
	}	
}
