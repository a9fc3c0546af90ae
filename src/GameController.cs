/*
 * Game-state enum numbered from 1, plus a two-value glass type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public enum GameStatus
{
	Playing =1,
	Pause,
	defaultStatus,
	Resume,
	Restart,
	Clear,
	Failed
	
}

public enum GlassType
{
	SINGLE,
	DIVIDED
}
