/*
 * Relays switch enter and exit messages to a linked PlayMaker FSM as events of the same names.
 */
using UnityEngine;

public class PlayMakerSwitchMonitor : MonoBehaviour {

	[SerializeField]
	PlayMakerFSM switchTarget;
	
	void OnSwitchEnter()
	{
		switchTarget.Fsm.Event("OnSwitchEnter");
	}

	void OnSwitchExit()
	{
		switchTarget.Fsm.Event("OnSwitchExit");
	}
}
