using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene helpers the screens share: finding a child by name anywhere under an object, creating a
/// prefab out of the asset bundles under a parent, finding a scene object's script, setting layers.
/// </summary>
public static class ObjectTools
{
	/// <summary>
	/// Searches the whole hierarchy under parent, nearer levels first, so a direct child wins over
	/// a deeper object of the same name, and then parent itself. Inactive objects are found too
	/// unless bIncludeInactive is false (then an inactive object and everything under it is
	/// skipped). Returns null when nothing has that name.
	/// </summary>
	public static GameObject findChild(GameObject parent, string name, bool bIncludeInactive = true)
	{
		if (parent == null)
		{
			return null;
		}

		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(parent.transform);

		while (queue.Count > 0)
		{
			Transform current = queue.Dequeue();
			for (int i = 0; i < current.childCount; i++)
			{
				Transform child = current.GetChild(i);
				if (!bIncludeInactive && !child.gameObject.activeSelf)
				{
					continue;
				}
				if (child.name == name)
				{
					return child.gameObject;
				}
				queue.Enqueue(child);
			}
		}

		// The object itself when none under it has the name (a drawn card is looked up by its own name).
		return (parent.name == name) ? parent : null;
	}

	/// <summary>
	/// The component T on the child findChild finds, or null when there is no such child or it
	/// has no T.
	/// </summary>
	public static T findChild<T>(this GameObject parent, string name, bool bIncludeInactive = true) where T : Component
	{
		GameObject child = findChild(parent, name, bIncludeInactive);
		if (child == null)
		{
			return null;
		}
		return child.GetComponent<T>();
	}

	/// <summary>
	/// Instantiates the bundle prefab strPath + strPrefab (for example "g_game/" + "ui_single_result")
	/// under the active scene object named strParent, or at the scene root when there is none.
	/// The copy keeps the prefab's local position, rotation and scale under its new parent. It is
	/// named strName, or the prefab's own name (without "(Clone)") when strName is null.
	/// </summary>
	public static GameObject CreatePrefabs_AssetBundle(string strParent, string strPath, string strPrefab, string strName = null)
	{
		return CreatePrefabs_AssetBundle(GameObject.Find(strParent), strPath, strPrefab, strName);
	}

	/// <summary>
	/// As above, under the given parent object (null puts the copy at the scene root). Returns
	/// null when the bundles hold no such prefab.
	/// </summary>
	public static GameObject CreatePrefabs_AssetBundle(GameObject parent, string strPath, string strPrefab, string strName = null)
	{
		GameObject prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(strPath + strPrefab);
		if (prefab == null)
		{
			return null;
		}

		GameObject copy = Object.Instantiate(prefab);
		copy.name = (strName != null) ? strName : prefab.name;

		if (parent != null)
		{
			copy.transform.SetParent(parent.transform, false);
		}

		return copy;
	}

	/// <summary>
	/// The T on the scene object named strObjectName. The object is created when the scene has
	/// none, and T is added to it when it does not carry one, so the result is never null.
	/// </summary>
	public static T findObjectScript<T>(string strObjectName) where T : Component
	{
		GameObject sceneObject = GameObject.Find(strObjectName);
		if (sceneObject == null)
		{
			sceneObject = new GameObject(strObjectName);
		}

		T script = sceneObject.GetComponent<T>();
		if (script == null)
		{
			script = sceneObject.AddComponent<T>();
		}
		return script;
	}

	/// <summary>
	/// Puts obj on the layer named strLayer, and every object under it too when bChildren is true.
	/// </summary>
	public static void SetLayer(GameObject obj, string strLayer, bool bChildren)
	{
		SetLayer(obj, LayerMask.NameToLayer(strLayer), bChildren);
	}

	private static void SetLayer(GameObject obj, int nLayer, bool bChildren)
	{
		obj.layer = nLayer;

		if (bChildren)
		{
			foreach (Transform child in obj.transform)
			{
				SetLayer(child.gameObject, nLayer, true);
			}
		}
	}
}
