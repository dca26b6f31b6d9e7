// Stand-in for the car controller asset: the engine state that the driving scene watches and the
// behaviour setting that drift mode switches. No car is simulated.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool engineRunning;
}

public class RCC_Settings
{
	public static RCC_Settings Instance { get; } = new RCC_Settings ();
	public BehaviorType behaviorType;

	public enum BehaviorType { Custom, Drift }
}
