/*
 * Static helpers that find scripts and game objects either among all loaded objects or inside a
 * transform hierarchy. The global finders scan Object.FindObjectsOfType, checking MonoBehaviours
 * before ScriptableObjects. They return the first match, or null when nothing matches; their
 * plural forms return every match in an array, which is empty when nothing matches. The child
 * finders recurse through Transform children. FindChildrenScriptsOfType gathers every match into
 * one list through a private recursive overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class SearchUtils
{
	/// <summary>
	/// Matching uses IsInstanceOfType, so subclasses of type count too; a MonoBehaviour match is
	/// returned before any ScriptableObject is looked at.
	/// </summary>
	public static Object FindScriptOfType(Type type)
	{
		Object[] array = Object.FindObjectsOfType(typeof(MonoBehaviour));
		foreach (MonoBehaviour monoBehaviour in array)
		{
			if (type.IsInstanceOfType(monoBehaviour))
			{
				return monoBehaviour;
			}
		}
		array = Object.FindObjectsOfType(typeof(ScriptableObject));
		foreach (ScriptableObject scriptableObject in array)
		{
			if (type.IsInstanceOfType(scriptableObject))
			{
				return scriptableObject;
			}
		}
		return null;
	}

	public static Object[] FindScriptsOfType(Type type)
	{
		ArrayList arrayList = new ArrayList();
		Object[] array = Object.FindObjectsOfType(typeof(MonoBehaviour));
		foreach (MonoBehaviour monoBehaviour in array)
		{
			if (type.IsInstanceOfType(monoBehaviour))
			{
				arrayList.Add(monoBehaviour);
			}
		}
		array = Object.FindObjectsOfType(typeof(ScriptableObject));
		foreach (ScriptableObject scriptableObject in array)
		{
			if (type.IsInstanceOfType(scriptableObject))
			{
				arrayList.Add(scriptableObject);
			}
		}
		// Returns an empty array, not null, when nothing matches.
		return arrayList.ToArray(typeof(Object)) as Object[];
	}

	public static GameObject FindObjectWithName(string name)
	{
		Object[] array = Object.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject gameObject in array)
		{
			// The comparison is exact and case-sensitive; among duplicates, the winner depends on
			// the order FindObjectsOfType returns.
			if (gameObject.name == name)
			{
				return gameObject;
			}
		}
		return null;
	}

	public static GameObject[] FindObjectsWithName(string name)
	{
		Object[] array = Object.FindObjectsOfType(typeof(GameObject));
		ArrayList arrayList = new ArrayList();
		foreach (GameObject gameObject in array)
		{
			if (gameObject.name == name)
			{
				arrayList.Add(gameObject);
			}
		}
		return arrayList.ToArray(typeof(GameObject)) as GameObject[];
	}

	public static GameObject FindObjectWithTag(string tag)
	{
		Object[] array = Object.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject gameObject in array)
		{
			// CompareTag compares the object's tag with the given tag.
			if (gameObject.CompareTag(tag))
			{
				return gameObject;
			}
		}
		return null;
	}

	public static GameObject[] FindObjectsWithTag(string tag)
	{
		Object[] array = Object.FindObjectsOfType(typeof(GameObject));
		ArrayList arrayList = new ArrayList();
		foreach (GameObject gameObject in array)
		{
			if (gameObject.CompareTag(tag))
			{
				arrayList.Add(gameObject);
			}
		}
		return arrayList.ToArray(typeof(GameObject)) as GameObject[];
	}

	/// <summary>
	/// All direct children are checked before any grandchild, and then each child's subtree is
	/// searched in turn; the components on parent itself are never examined.
	/// </summary>
	public static MonoBehaviour FindChildScriptOfType(Transform parent, Type type)
	{
		foreach (Transform obj in parent)
		{
			Component[] components = obj.gameObject.GetComponents(typeof(MonoBehaviour));
			foreach (MonoBehaviour monoBehaviour in components)
			{
				if (type.IsInstanceOfType(monoBehaviour))
				{
					return monoBehaviour;
				}
			}
		}
		foreach (Transform parent2 in parent)
		{
			MonoBehaviour monoBehaviour2 = SearchUtils.FindChildScriptOfType(parent2, type);
			if (monoBehaviour2 != null)
			{
				return monoBehaviour2;
			}
		}
		return null;
	}

	/// <summary>
	/// Adds matches on parent, then recurses depth-first into each child, so the list ends up in
	/// pre-order.
	/// </summary>
	private static void FindChildrenScriptsOfType(Transform parent, Type type, List<MonoBehaviour> scripts)
	{
		Component[] components = parent.gameObject.GetComponents(typeof(MonoBehaviour));
		foreach (MonoBehaviour monoBehaviour in components)
		{
			if (type.IsInstanceOfType(monoBehaviour))
			{
				scripts.Add(monoBehaviour);
			}
		}
		foreach (Transform parent2 in parent)
		{
			SearchUtils.FindChildrenScriptsOfType(parent2, type, scripts);
		}
	}

	/// <summary>
	/// Unlike FindChildScriptOfType, this includes scripts on parent itself.
	/// </summary>
	public static MonoBehaviour[] FindChildrenScriptsOfType(Transform parent, Type type)
	{
		List<MonoBehaviour> list = new List<MonoBehaviour>();
		Component[] components = parent.gameObject.GetComponents(typeof(MonoBehaviour));
		foreach (MonoBehaviour monoBehaviour in components)
		{
			if (type.IsInstanceOfType(monoBehaviour))
			{
				list.Add(monoBehaviour);
			}
		}
		foreach (Transform parent2 in parent)
		{
			SearchUtils.FindChildrenScriptsOfType(parent2, type, list);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Checks parent first, so parent itself can be returned, then searches each child's subtree
	/// depth-first and returns the first tagged object.
	/// </summary>
	public static GameObject FindChildWithTag(Transform parent, string tag)
	{
		if (parent.gameObject.CompareTag(tag))
		{
			return parent.gameObject;
		}
		foreach (Transform parent2 in parent)
		{
			GameObject gameObject = SearchUtils.FindChildWithTag(parent2, tag);
			if (gameObject != null)
			{
				return gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns parent when its own name matches; otherwise returns the first depth-first match
	/// among its descendants, or null.
	/// </summary>
	public static Transform FindChildWithName(Transform parent, string name)
	{
		if (parent.gameObject.name == name)
		{
			return parent;
		}
		foreach (Transform parent2 in parent)
		{
			Transform transform = SearchUtils.FindChildWithName(parent2, name);
			if (transform != null)
			{
				return transform;
			}
		}
		return null;
	}
}
