/*
 * Marker component for the menu screens that GSMenuManager switches on and off.
 */
using UnityEngine;

public class GSMenuPanel : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
