/*
 * Runs the player character. Each frame it reads CnControls axes through RamboInput to move,
 * crouch, face and jump, and it takes damage as an IHarmable. Start loads the boy or girl animator
 * controllers and bullet anchor from Common.Sex. On death it costs one GameManager life and hides
 * the player on the Hidden layer with hitboxes off. After 4 s it either ends the game or revives
 * through Revive, ReviveDone and 3 s of shielded god mode.
 */
using CnControls;
using RamboLibs;
using UnityEngine;

public class PlayerController : MonoBehaviour, IHarmable {

    private float health;

    [SerializeField]
    public Animator animBody;
    [SerializeField]
    public Animator animLegs;

    public float GetCurrentHealth()
    {
        return health;
    }

    public float GetMaxHealth()
    {
        return maxHealth;
    }

    public void SetHealth(float amount)
    {
        health = amount;
    }

    [SerializeField]
    private float maxHealth = 1f;

    public void Damage(float damage)
    {
        // No damage is taken while dead, in god mode (including the shield after a revive) or
        // after the level is won.
        if (!alive || GodMode || GameHUD.Instance.Won)
            return;
        // Clamped to 0..maxHealth: health 1 and damage 0.4 give 0.6, damage 3 gives 0 and death,
        // and negative damage heals no higher than maxHealth.
        float newHeath = Mathf.Clamp(GetCurrentHealth() - damage, 0, maxHealth);
        SetHealth(newHeath);

        if (GetCurrentHealth() <= 0)
        {
            OnDie();
        }
    }

    [SerializeField]
    private Rigidbody2D rig;

    [SerializeField]
    private Transform myRenderer;

    [SerializeField]
    private Transform boyBulletPosition;

    [SerializeField]
    private Transform girlBulletPosition;

    [HideInInspector]
    private Transform bulletPosition;

    [SerializeField]
    private PlayerWeaponController myWeapon;

    [HideInInspector]
    public RamboLibs.Direction facingDirection;

    [SerializeField] private float moveSpeed = 5f;

    [SerializeField] private float jumpPower = 1000f;

    private bool crouch;

    private bool isJumping;

    [SerializeField]
    private LayerMask groundLayerMask;

    [SerializeField]
    private Transform groundCheckPosition;
    
    private bool alive = true;

    public bool IsAlive {
        get {
            return alive;
        }
    }
    
    [SerializeField]
    private Collider2D[] hitboxes;

    [SerializeField]
    private GameObject shield;

    private bool godMode;

    void Start () {
        SetHealth(maxHealth);

        GodMode = false;
        if (Common.Sex == SEX.Male)
        {
            bulletPosition = boyBulletPosition;
            animBody.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animations/Player/Boy/UpperBody");
            animLegs.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animations/Player/Boy/Legs");

            girlBulletPosition.gameObject.SetActive(false);
        }
        else
        {
            bulletPosition = girlBulletPosition;
            animBody.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animations/Player/Girl/UpperBody");
            animLegs.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animations/Player/Girl/Legs");
            // For the girl, slot 1 is replaced by slot 2, so slot 2's collider appears twice and
            // the collider first in slot 1 is left as it is when hitboxes are toggled on death and
            // revive.
            hitboxes[1] = hitboxes[2];
            boyBulletPosition.gameObject.SetActive(false);
        }

    }

    void Update() {
        
        // Checked before the alive test, so F10 toggles god mode even while dead.
        if (Input.GetKeyDown(KeyCode.F10))
        {
            GodMode = !godMode;
        }
        
        if (!alive)
            return;
        
        // Input
        int hSpeed = RamboInput.Horizontal;
        int vSpeed = RamboInput.Vertical;

        animLegs.SetBool("Alive", alive);
        // Logic
        MovingControl (hSpeed, vSpeed);
    }

    public bool IsCrouch {
        get {
            return crouch;
        }
    }

    void MovingControl (int hSpeed, int vSpeed) {
        // Crouching needs both downward input and ground under the player; while crouching, Move
        // is not called, so no horizontal movement is applied.
        crouch = (vSpeed < 0 && isGround ());

        if (!crouch) {
            Move (hSpeed);
            bulletPosition.localPosition = Vector3.zero;
            animBody.SetFloat ("Crouch", 0);
        } else {
            // Lowers the bullet anchor while crouching, by 0.65 units for the boy and 0.48 for the
            // girl.
            bulletPosition.localPosition = new Vector3 (0, (Common.Sex == SEX.Male ? -0.65f : -0.48f), 0);
            animBody.SetFloat ("Crouch", 1);
        }

        animLegs.SetBool("Sit", crouch);
        // With no horizontal input, the previous facing is kept.
        if (hSpeed < 0) {
            facingDirection = RamboLibs.Direction.LEFT;
        } else if (hSpeed > 0) {
            facingDirection = RamboLibs.Direction.RIGHT;
        }

        Rotate (facingDirection);
        Jump ();
    }

    void Move (int speed) {
        transform.Translate (transform.right * speed * Time.deltaTime * moveSpeed);
        animLegs.SetBool ("Run", (speed != 0));
    }

    void Rotate (RamboLibs.Direction direction) {
        // The Direction value itself is used as the Y rotation in degrees.
        transform.eulerAngles = new Vector2 (0, (int) direction);
    }

    void Jump () {
        if (Input.GetKeyDown (KeyCode.K) && isGround ()) {
            // Velocity is zeroed before the impulse, so the jump does not add to an existing rise
            // or fall.
            rig.velocity = Vector3.zero;
            rig.AddForce (Vector3.up * jumpPower);
        }

        if (!isGround ()) {
            // While airborne, the Jump parameter carries the vertical velocity: positive when
            // rising, negative when falling.
            animLegs.SetFloat ("Jump", rig.velocity.y);
        } else {
            animLegs.SetFloat ("Jump", 0);
        }

        animLegs.SetBool ("IsJumping", !isGround ());
    }

    private bool isGround () {
        // The player counts as grounded when the segment from the player to groundCheckPosition
        // touches anything on groundLayerMask.
        if (Physics2D.Linecast (transform.position, groundCheckPosition.position, groundLayerMask)) {
            return true;
        }
        return false;
    }

    void OnCollisionEnter2D (Collision2D other) {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
    }

    public void OnDie()
    {
        // Guard so a second death call in the same life does not cost another life.
        if (!alive)
            return;
        if( Common.Sex == SEX.Male)
            CommonSound.PlayEffect("HeroDie");
        else
            CommonSound.PlayEffect("GirlDie");
        animBody.gameObject.SetActive( false);
        animLegs.SetBool("Alive", false);
        animLegs.SetTrigger("Die");
        alive = false;
        
        GameManager.Instance.SetLife(GameManager.Instance.Life - 1);
        
        foreach (Collider2D hitbox in hitboxes)
        {
            hitbox.enabled = false;
        }

        // Stays on the Hidden layer until Revive puts it back on Player.
        gameObject.layer = LayerMask.NameToLayer("Hidden");

        Invoke("Revive", 4);
    }

    private void Revive()
    {

        // With no lives left, the game ends and the player stays dead.
        if (GameManager.Instance.Life <= 0)
        {
            GameOver();
            return;
        } 

        gameObject.layer = LayerMask.NameToLayer("Player");
        
        // Health and grenades are refilled on every revive.
        SetHealth(maxHealth);
        GameManager.Instance.SetBomb(GameManager.Instance.MaxBomb);
        
        animLegs.SetTrigger("Revive");
        
        // alive stays false until ReviveDone runs 0.55 s later, so movement and damage are ignored
        // while the revive animation plays.
        Invoke("ReviveDone", 0.55f);
        
        GodMode = true;

        // God mode, and with it the shield, lasts 3 seconds from the start of the revive.
        Invoke("TurnOffGodModeAfterRevive", 3);
    }

    private void ReviveDone()
    {
        animBody.gameObject.SetActive(true);
        animLegs.ResetTrigger( "Revive");
        alive = true;
        animLegs.SetBool("Alive", true);
    
        foreach (Collider2D hitbox in hitboxes)
        {
            hitbox.enabled = true;
        }
    }

    private void GameOver()
    {
        GameHUD.Instance.GameOver();
    }

    private void TurnOffGodModeAfterRevive()
    {
        GodMode = false;
    }

    /// <summary>
    /// Setting god mode also shows or hides the shield object, so the two always match.
    /// </summary>
    private bool GodMode
    {
        get {return godMode; }
        set
        {
            godMode = value;
            shield.SetActive(value);
        }
    }

    public void ButtonShoot()
    {
        if (!alive || GameHUD.Instance.Won)
            return;
        
        myWeapon.Strike();
    }

    public void ButtonBomb()
    {
        if (!alive || GameHUD.Instance.Won)
            return;
        
        myWeapon.ThrowBomb();
        
    }

    public void ButtonJump()
    {
        if (!alive || GameHUD.Instance.Won)
            return;
        // The same jump as the K key, allowed only from the ground, while alive and before the
        // level is won.
        if (!isGround ()) {
            return;
        }
        rig.velocity = Vector3.zero;
        rig.AddForce (Vector3.up * jumpPower);
    }

}
