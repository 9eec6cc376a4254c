/*
 * Switches this object between the Tower and Ground layers each frame, based on the player's
 * motion. It is on Tower while the player's Rigidbody2D moves upward or the player is below
 * checkPos. It changes to Ground once the player is at or above checkPos and not rising.
 */
using UnityEngine;

public class TowerController : MonoBehaviour
{
    private Rigidbody2D playerRig;
    private Transform player;
    
    [SerializeField]
    private Transform checkPos;

    private Rigidbody2D PlayerRig {
        get {
            if (playerRig == null) {
                PlayerController controller = FindObjectOfType<PlayerController>();
                // Stays null when no PlayerController exists, which makes Update skip the frame.
                playerRig = controller != null ? controller.gameObject.GetComponent<Rigidbody2D>() : null;
            }
            return playerRig;
        }
    }

    private Transform Player {
        get {
            if (player == null) {
                player = FindObjectOfType<PlayerController>().transform;
            }
            return player;
        }
    }

    void Update () {
        if (PlayerRig == null) return;

        if (PlayerRig.velocity.y > 0)
        {
            gameObject.layer = LayerMask.NameToLayer("Tower");
        }
        else
        {
            if (checkPos.position.y > Player.position.y)
            {
                gameObject.layer = LayerMask.NameToLayer("Tower");
            }
            else
            {
                gameObject.layer = LayerMask.NameToLayer("Ground");

            }
        }
    }
}
