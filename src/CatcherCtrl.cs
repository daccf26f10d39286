/*
 * Caches the object's Animator when it wakes, so other code can use am.
 */
using UnityEngine;

public class CatcherCtrl : MonoBehaviour 
{
	[HideInInspector]public Animator am;

	
    void Awake()
	{
		am = gameObject.GetComponent<Animator>();
	}
}
