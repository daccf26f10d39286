/*
 * Relays two animation events to the ScoutMixEffect singleton, one ending the effect and one
 * turning the card base on.
 */
using UnityEngine;

public class FormulaEndEffect : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	//end event
	public void EnableDestinationCard(float value)
	{
		ScoutMixEffect.GetInstance().EndEffectEvent();
	}

	//card up down event
	public void EndCardEffect(float value)
	{
		ScoutMixEffect.GetInstance().TurnOnCardBase();
	}
}
