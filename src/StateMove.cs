/*
 * Enemy movement state that walks the owner along its facing direction for a random time. The walk
 * goes backward when canWalkBack is set and the target is closer than minRangeToWalkBack, and
 * forward otherwise. Forward walks also end once the target is within stopRange on the x axis, and
 * the state hands over to nextState whenever it ends.
 */
using UnityEngine;
using RamboLibs;

public class StateMove : IState
{
    [SerializeField]
    private bool canWalkBack = false;
	[SerializeField]
	private float moveSpeed = 4;
	private EnemyController ownerController;
	private float moveDuration;
	[SerializeField]
	private float maxMoveTime = 2f;
    [SerializeField]
    private float stopRange = 2f;
    [SerializeField]
    private float minRangeToWalkBack = 4f;

    private int currentMoveDir = 1;

	public override void Action()
	{
		if (CheckDecision()) {
			LeaveState ();
			return;
		}

        ownerController.transform.Translate (ownerController.transform.right * FacingDirection.ToHorizontal(ownerController.facingDirection) * moveSpeed * Time.deltaTime * currentMoveDir);

		moveDuration -= Time.deltaTime;
	}

	public override bool CheckDecision ()
	{
        if (currentMoveDir > 0) {
            return moveDuration <= 0 || DistanceHorizontal() < stopRange;
        }
		// Backward walks ignore stopRange and end only when moveDuration runs out.
		return moveDuration <= 0;
	}

    float DistanceToTarget()
    {
        return Vector3.Distance (ownerController.transform.position, ownerController.target.transform.position);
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

        // This test uses the full distance while stopRange uses only x; with minRangeToWalkBack 4
        // and the target 3 units away, an enemy that can walk back moves backward.
        if (DistanceToTarget () < minRangeToWalkBack && canWalkBack) {
            currentMoveDir = -1;
        } else {
            currentMoveDir = 1;
        }

		moveDuration = Random.Range (0.5f, maxMoveTime);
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
