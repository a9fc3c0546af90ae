/*
 * Four leg-cycle phases, declared as Stance, Lift, Flight, Land.
 */
using UnityEngine;

public enum LegCyclePhase {
	Stance,
	Lift,
	Flight,
	Land
}
