/*
 * Enum with HOURS, MINUTS and SECONDS numbered 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public enum dispType 
{
	HOURS  = 0,
	MINUTS = 1,
	SECONDS= 2 
}
