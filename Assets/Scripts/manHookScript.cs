/*
 * Forwards hit and lane-switch messages to manP, sending hitMan only on the first removeMan call.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class manHookScript : MonoBehaviour
{

	[HideInInspector]
	public GameObject manP;
	public bool isHit;

	public virtual void Start()
	{
	}

	public virtual void removeMan()
	{
		if (!isHit)
		{
			manP.SendMessage("hitMan");
			isHit = true;
		}
	}

	public virtual void switchLane()
	{
		manP.SendMessage("switchLane");
	}
}
