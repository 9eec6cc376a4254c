/*
 * Moves a projectile each physics step, either straight along its local right axis or, for homing
 * shots once a delay has run out, by steering a Rigidbody2D toward a target given through
 * SetTarget. The sign of direction sets the sense of straight travel and also mirrors the object
 * through its x scale.
 */
using UnityEngine;

public class BulletMovement : MonoBehaviour {
    public enum MoveType
    {
        DIRECTION,
        HOMING
    }

    [SerializeField]
	private MoveType moveType;
	[SerializeField]
	private float moveSpeed = 100;
    [HideInInspector]
    public int direction = 1;
    [SerializeField]
    private float rotationSpeed = 100;
    [SerializeField]
    private float timeBeforeHoming;
    [SerializeField]
    private Rigidbody2D rig;

    private Transform target;

    void FixedUpdate () {
        // The countdown keeps running after it reaches zero, and only its sign decides whether
        // homing has started.
        timeBeforeHoming -= Time.fixedDeltaTime;
        if (moveType == MoveType.HOMING && timeBeforeHoming <= 0) {
            HomingMissle();
        } else {
            DirectionMove();
        }
        transform.localScale = new Vector3(direction, 1, 1);
	}
    
	void DirectionMove()
	{
        transform.Translate (Vector2.right * moveSpeed * direction * Time.fixedDeltaTime);
	}

    public void SetTarget (Transform target) {
        this.target = target;
    }

    void HomingMissle () {
        if (target == null) {
            Explode();
            return;
        }

        Vector2 direction = (Vector2)transform.position - (Vector2)target.transform.position;
        direction.Normalize();

        float rotationAmount = Vector3.Cross(direction, transform.right).z;

        rig.angularVelocity = rotationSpeed * rotationAmount;
        rig.velocity = transform.right * moveSpeed;
    }

    void Explode () {
        Destroy (gameObject);
    }
}
