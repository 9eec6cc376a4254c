/*
 * Enemy movement state that keeps moving the owner horizontally toward its target until it is
 * within stopRange on the x axis, then hands over to nextState. EnterState skips straight to
 * nextState when the owner cannot move or is already in range.
 */
using UnityEngine;

public class StateChopperMove : IState
{
	[SerializeField]
	private float moveSpeed = 4;
	private EnemyController ownerController;
	[SerializeField]
	private float stopRange = 2f;
    private int currentMoveDir = 1;

	public override void Action()
	{
		if (CheckDecision()) {
			LeaveState ();
			return;
		}

        // The direction is chosen again every frame, so the owner turns back if it passes the
        // target.
        if (ownerController.transform.position.x < ownerController.target.transform.position.x) {
            currentMoveDir = 1;
        } else {
            currentMoveDir = -1;
        }

        ownerController.transform.Translate (ownerController.transform.right * moveSpeed * Time.deltaTime * currentMoveDir);
	}

	public override bool CheckDecision ()
	{
		return DistanceHorizontal () < stopRange;
	}

	float DistanceHorizontal()
	{
		return Mathf.Abs (ownerController.transform.position.x - ownerController.target.transform.position.x);
	}

	public override void EnterState(EnemyController owner)
	{
		ownerController = owner;
		if (!ownerController.canMove) {
			LeaveState ();
			return;
		}
		if (CheckDecision()) {
            LeaveState ();
            return;
        }
		ownerController.anim.SetTrigger ("Run");
	}

	public override void LeaveState()
	{
		ownerController.SwitchState (nextState);
	}
}
