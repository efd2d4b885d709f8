using UnityEngine;

/// <summary>
/// None keeps the saved flag; On and Off override it.
/// </summary>
public enum DevOption {

	None, On, Off

}
