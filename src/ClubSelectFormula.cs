using UnityEngine;

using LitJson;
using NGUIUsage;
using Data_Base;
using Util;
using UIManager;


/// <summary>
/// Holds scroll references only; Start and Update do nothing.
/// </summary>
public class ClubSelectFormula : MonoBehaviour {

	//Scroll
	private UIReuseGrid m_uiReuseGrid;
	private UIReuseScrollView m_Scroll;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
