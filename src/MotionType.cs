/*
 * Serializable enum choosing between WalkCycle and Grounded motion.
 */
using System;

[Serializable]
public enum MotionType
{
    WalkCycle, 
    Grounded
}
