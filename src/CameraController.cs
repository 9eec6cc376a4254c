/*
 * Moves the camera each frame toward a lock point set through TurnLockOn or, by default, after the
 * player, easing with Lerp at a rate of followSpeed per second. Player following keeps a dead zone
 * and clamps the result into the min and max bounds, while the lock point path is not clamped.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	Transform player;
	Transform Player {
		get {
			if (player == null) {
				// The player is looked up lazily and cached. The lookup runs again while no player
				// object exists.
				PlayerController controller = FindObjectOfType<PlayerController> ();
				player = controller != null ? controller.transform : null;
			}
			return player;
		}
	}
	public float horizontalBorder;
	public float verticalBorder;
	public float followSpeed = 2;
	public float minDistance=0.2f;
	public float minY;
	public float maxY;
	public float minX;
	public float maxX;

    private bool lockOn = false;
    private Transform lockPoint;

	void Update ()
	{
        if (lockOn) {
            LockToPoint(lockPoint);
        } else {
            Follow (Player);
        }
	}

    /// <summary>
    /// Passing null turns locking off rather than storing an empty point.
    /// </summary>
    public void TurnLockOn (Transform point) {
        if (point == null) {
            lockOn = false;
        } else {
            lockPoint = point;
            lockOn = true;
        }
    }

    public void TurnOffLock () {
        lockOn = false;
    }

    void LockToPoint (Transform point) {
        if (point != null) {
            transform.position = Vector3.Lerp (transform.position, new Vector3 (point.position.x, point.position.y, transform.position.z), Time.deltaTime * followSpeed);
        } else {
            // A lock point that has been destroyed falls back to following the player while lockOn
            // stays set.
            Follow (Player);
        }
    }

	void Follow (Transform Player)
	{
		if (Player != null) {
			float x = followSpeed;
			// The camera follows only while it is outside the horizontal border around the player.
			if (transform.position.x < Player.position.x - horizontalBorder || transform.position.x > Player.position.x + horizontalBorder) {
				x = followSpeed;
			} else {
				// A zero rate makes the Lerp return the current position, so vertical motion also
				// stops inside the dead zone; with horizontalBorder 2 and the player at x 10, a
				// camera between 8 and 12 stays put.
				x = 0;
			}

			Vector3 desPos = Vector3.Lerp (transform.position, new Vector3 (Player.position.x + horizontalBorder, Player.position.y + verticalBorder, transform.position.z), Time.deltaTime * x);

            desPos = new Vector3(Mathf.Clamp(desPos.x, minX, maxX), Mathf.Clamp(desPos.y, minY, maxY), desPos.z);

            transform.position = desPos;
		}
	}
}
