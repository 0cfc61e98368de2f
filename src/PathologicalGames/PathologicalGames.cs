/*
 * Declares a three-level debug setting and three callback signatures, each taking a TargetTracker
 * as its first argument.
 */
using UnityEngine;

namespace PathologicalGames
{
	public enum DEBUG_LEVELS
	{
		Off,
		Normal,
		High
	}
	
	public delegate void OnTargetsChangedDelegate (TargetTracker source);
	
	public delegate void OnPostSortDelegate (TargetTracker source, TargetList targets);
	
	public delegate bool OnNewDetectedDelegate (TargetTracker source, Target target);
}
