/*
 * A behaviour that holds only a static instance field and has no logic of its own.
 */
using UnityEngine;

public class Kongregate : MonoBehaviour {
	
	public static Kongregate instance;
}
