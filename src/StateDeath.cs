/*
 * Enemy death state that plays the Die animation and destroys the owner once destroyTimer has
 * counted down to zero.
 */
using UnityEngine;

public class StateDeath : IState
{
	private EnemyController ownerController;
	[SerializeField]
	private float destroyTimer = 2f;

	public override void Action()
	{
		if (CheckDecision()) {
			LeaveState ();
			return;
		}
		destroyTimer -= Time.deltaTime;
	}

	public override bool CheckDecision ()
	{
		return destroyTimer <= 0;
	}

	public override void EnterState(EnemyController owner)
	{
		ownerController = owner;
		ownerController.anim.SetTrigger ("Die");
	}

	public override void LeaveState()
	{
		// Leaving does not switch to another state; it destroys the owner.
		Destroy(ownerController.gameObject);
	}
}
