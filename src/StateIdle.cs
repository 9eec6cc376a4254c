/*
 * Enemy idle state that plays the Idle animation for a random time between 0.5 seconds and
 * maxIdleDuration, then switches the owner to nextState.
 */
using UnityEngine;

public class StateIdle : IState
{
	private EnemyController ownerController;
	private float idleDuration;
	[SerializeField]
    private float maxIdleDuration = 3f;

	public override void Action()
	{
		if (CheckDecision()) {
			LeaveState ();
			return;
		}
		idleDuration -= Time.deltaTime;
	}

	public override bool CheckDecision ()
	{
		// The check runs before the decrement, so the switch happens on the frame after the time
		// runs out.
		return idleDuration <= 0;
	}

	public override void EnterState(EnemyController owner)
	{
        ownerController = owner;
        ownerController.anim.SetTrigger ("Idle");
        idleDuration = Random.Range (0.5f, maxIdleDuration);
	}

	public override void LeaveState()
	{
		ownerController.SwitchState(nextState);
	}
}
