/*
 * Turns the player's attack inputs into melee strikes, bullets and grenades. The J key or Strike
 * chooses melee when a short line in the facing direction hits something on meleeLayerMask, and a
 * shot otherwise. The L key or ThrowBomb throws a grenade. Each action has its own cooldown
 * measured against Time.time, and grenades spend the bomb count kept in GameManager.
 */
using UnityEngine;
using RamboLibs;

public class PlayerWeaponController : MonoBehaviour
{

    [SerializeField]
    private GameObject bulletPrefab = null;

    [SerializeField]
    private GameObject muzzleEffect = null;
    
    [SerializeField]
    private Transform[] boyBulletPositions = null;
    [SerializeField]
    private Transform[] girlBulletPositions = null;
    
    [HideInInspector]
    private Transform[] bulletPositions;

    [SerializeField]
    private Transform grenadePosition = null;

    private PlayerController player;

    [Header("Melee")]

    [SerializeField]
    private LayerMask meleeLayerMask = 0;

    [SerializeField]
    private GameObject meleeDmgBoxPrefab = null;


    [SerializeField]
    private float meleeSpeed = 0.3f;

    [SerializeField]
    private float meleeRange = 1;

    private float lastMelee = 0;

    [Header("Guns")]

    [SerializeField]
    private float fireRate = 0.3f;

    [SerializeField]
    private float throwRate = 0.5f;

    private float lastShoot = 0;

    [Header("Grenade")]

    [SerializeField]
    private GameObject grenadePrefab = null;

    [SerializeField]
    private float throwForce = 10;

    private float lastThrow = 0;


    void Start()
    {
        player = gameObject.GetComponent<PlayerController>();
        bulletPositions = Common.Sex == SEX.Male ? boyBulletPositions : girlBulletPositions;
    }

    void Update()
    {
        if (!player.IsAlive)
        {
            return;
        }

        // Computed every frame, so the GunPos animator parameter follows the aim even when the
        // player is not firing.
        Transform bulletPosition = BulletPositionCaculator();

        if (Input.GetKeyDown(KeyCode.J))
        {
            // When a target is in melee range but the melee cooldown is still running, the press
            // does nothing rather than firing.
            if (CheckMelee())
            {
                Melee();
                return;
            }
            else
            {
                Attack(bulletPosition);
            }
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            ThrowGrenade(grenadePosition);
        }
    
    }

    public void Strike()
    {
        Transform bulletPosition = BulletPositionCaculator();

        if (CheckMelee())
        {
            Melee();
        }
        else
        {
            Attack(bulletPosition);
        }
    }

    public void ThrowBomb()
    {
        ThrowGrenade(grenadePosition);
    }

    private bool CheckMelee()
    {
        bool melee = false;

        // Example: at x 2 with meleeRange 1, facing left checks the line to x 1 and facing right
        // checks to x 3, at the same height.
        Vector2 meleePosition = new Vector2(transform.position.x + meleeRange * FacingDirection.ToHorizontal( player.facingDirection), transform.position.y);

        if (Physics2D.Linecast(transform.position, meleePosition, meleeLayerMask))
        {
            melee = true;
        }

        return melee;
    }

    private void Melee()
    {
        // Cooldown: with meleeSpeed 0.3, a strike at 5.0 s blocks melee until 5.3 s.
        if (Time.time < lastMelee + meleeSpeed) return;

        lastMelee = Time.time;

        player.animBody.SetTrigger("Melee");

        Vector2 meleePosition = new Vector2(transform.position.x + meleeRange * FacingDirection.ToHorizontal(player.facingDirection), transform.position.y);
        
        GameObject meleeDmg = Instantiate(meleeDmgBoxPrefab, meleePosition, Quaternion.identity);
        // Mirrors the melee box on x so it faces the same way as the player.
        meleeDmg.transform.localScale = new Vector2(FacingDirection.ToHorizontal(player.facingDirection), 1);
    }
    
    
    private Transform BulletPositionCaculator()
    {
        int hSpeed = RamboInput.Horizontal;
        int vSpeed = RamboInput.Vertical;
        int gunPosIdx = 0;
        // Any upward input gives UP; upward input with no horizontal input gives UP_ALONE;
        // anything else gives LEVEL. The same index picks the anchor, so each bullet position
        // array needs an entry at every index these values produce.
        if (vSpeed > 0)
        {
            gunPosIdx = (int)GunPosition.UP;
        }
        else
        {
            gunPosIdx = (int)GunPosition.LEVEL;
        }

        if (hSpeed == 0 && vSpeed > 0)
        {
            gunPosIdx = (int)GunPosition.UP_ALONE;
        }

        player.animBody.SetInteger( "GunPos", gunPosIdx);
        
        return bulletPositions[gunPosIdx];
    }
    

    public void Attack(Transform bulletPosition)
    {
        Shoot(bulletPosition);
    }

    public void ThrowGrenade(Transform grenadePosition)
    {
        Throw(grenadePosition);
    }

    private void Shoot(Transform bulletPosition)
    {
        // lastShoot starts at 0, so no shot can fire until Time.time reaches fireRate.
        if (Time.time < lastShoot + fireRate) return;
        
        
        CommonSound.PlayEffect("Fire_Hero");

        player.animBody.SetTrigger("Shoot");

        lastShoot = Time.time;

        Instantiate(bulletPrefab, bulletPosition.position, bulletPosition.rotation);

        if (muzzleEffect != null)
        {
            Instantiate(muzzleEffect, bulletPosition.position, bulletPosition.rotation);
        }
    }

    private void Throw(Transform grenadePosition)
    {
        // With no bombs left, nothing is thrown and the throw cooldown is not touched.
        if (GameManager.Instance.Bomb <= 0)
        {
            return;
        }

        if (Time.time < lastThrow + throwRate) return;

        player.animBody.SetTrigger("Grenade");

        lastThrow = Time.time;

        GameObject grenadeObject = Instantiate(grenadePrefab, grenadePosition.position, grenadePosition.rotation);

        Rigidbody2D rb = grenadeObject.GetComponent<Rigidbody2D>();

        // Example: throwForce 10 pushes 10 along the grenade's right axis plus 14 upward in one
        // step.
        rb.AddForce(grenadeObject.transform.right * throwForce + (Vector3.up * throwForce * 1.4f));

        // Negative torque spins the grenade clockwise.
        rb.AddTorque(-3);

        // The count drops only after a throw actually happens, and the HUD is refreshed to match.
        GameManager.Instance.SetBomb(GameManager.Instance.Bomb - 1);

        GameHUD.Instance.UpdateBombCount();
    }

}
