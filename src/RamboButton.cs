/*
 * Maps an on-screen button to one PlayerController action chosen by buttonType: shoot, jump or
 * grenade.
 */
using UnityEngine;

public class RamboButton : MonoBehaviour
{

    public enum Button
    {
        SHOOT,
        JUMP,
        GRENADE
    }

    [SerializeField]
    private Button buttonType;

    private PlayerController player;

    /// <summary>
    /// Finds the PlayerController on first use and caches it; the search runs again once the cached
    /// one has been destroyed.
    /// </summary>
    private PlayerController Player
    {
        get
        {
            if (player == null)
            {
                player = FindObjectOfType<PlayerController>();
            }
            return player;
        }
    }

    private void OnClick()
    {
        switch (buttonType)
        {
            case Button.SHOOT:
                Player.ButtonShoot();
                break;
            case Button.JUMP:
                Player.ButtonJump();
                break;
            case Button.GRENADE:
                Player.ButtonBomb();
                break;
            default:
                break;
        }

    }

}
