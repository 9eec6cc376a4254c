/*
 * Enemy attack state that waits a random time, fires the owner's current weapon once through
 * Invoke, and then leaves after the burst time plus a margin.
 */
using UnityEngine;

public class StateAttack : IState
{
	private EnemyController ownerController;
	private float waitForReturnIdle = 0;

	public override void Action()
	{
		if (CheckDecision()) {
			LeaveState ();
			return;
		}
		waitForReturnIdle -= Time.deltaTime;
	}

	public override bool CheckDecision ()
	{
		// With fireRate 0.5, bulletAmount 1 and a 1 second wait, the attack fires at 1 second and
		// the state leaves when the counter reaches -0.7, which is 1.7 seconds after entry.
		return waitForReturnIdle <= (-1) * ownerController.currentWeapon.fireRate * ownerController.currentWeapon.bulletAmount - 0.2f;
	}

	public override void EnterState(EnemyController owner)
	{
        if (!owner.IsAlive)
        {
            return;
        }
        ownerController = owner;
		ownerController.anim.SetTrigger ("Idle");
		waitForReturnIdle = Random.Range (0.5f, ownerController.currentWeapon.maxTimeWaitForAttack);
		Invoke ("Attack", waitForReturnIdle);
	}

	void Attack()
	{
        if (!ownerController.IsAlive)
        {
            return;
        }
        ownerController.currentWeapon.Attack ();
	}

	public override void LeaveState()
	{
		ownerController.SwitchState(nextState);
	}
}
