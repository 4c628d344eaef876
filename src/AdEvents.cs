/*
 * Serializable record pairing a game state with an ad type and two counters.
 */
using UnityEngine;

[System.Serializable]
public class AdEvents 
{
	public GameState gameEvent;
	public AdType adType;
	public int everyLevel;
	public int calls;
}
