/*
 * Runs one enemy from spawn to death. Start spawns an optional object that follows the enemy, then
 * creates the weapon as a child aimed at the player, enters the default state, turns to face the
 * player and fills health. Each frame, while the enemy is alive and a player exists, it can turn
 * to face the player again. Only while a child renderer is visible does it move the follow object
 * and run the current state's Action. Damage clamps health, and at zero OnDie tears down the
 * weapon and follow object, spawns death objects, adds score, counts the kill by type and removes
 * the enemy after 3 seconds.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour, IHarmable
{
    [SerializeField]
    private int score;

    [SerializeField] 
    private GameObject objCreateOnSpawn;

    private float health;

    [SerializeField] 
    private Type type;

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

    public void Damage(float damage)
    {
        // Health stays within 0..maxHealth: with health 1 and damage 3, the result -2 is clamped
        // to 0 and the enemy dies. Negative damage heals up to maxHealth.
        float newHealth = Mathf.Clamp(GetCurrentHealth() - damage, 0, maxHealth);
        SetHealth(newHealth);

        if (GetCurrentHealth() <= 0f)
        {
            OnDie();
        }
        else if (dameSound.Length > 0)
        {
            CommonSound.PlayEffect(dameSound);
        }
    }

    private enum Type {Solider, Tank, Heli, Boss}

    [Header("Appearance")]
    [SerializeField]
    public Animator anim;

    [SerializeField] private bool facingPlayer;

    [Header("Move")] 
    [SerializeField]
    public bool canMove;

    [Header("Combat")] 
    [SerializeField]
    private WeaponController weaponController;

    [HideInInspector]
    public WeaponController currentWeapon;

    [Header("State Machine")] 
    [SerializeField]
    private IState defaultState;
    private IState currentState;

    [HideInInspector]
    public RamboLibs.Direction facingDirection;

    private PlayerController _target;
    public PlayerController target
    {
        get
        {
            if (_target == null)
            {
                _target = FindObjectOfType<PlayerController>();
            }
            return _target;
        }
    }

    private GameObject damageBoxOver;
    [SerializeField] private GameObject[] objCreateOnDie;
    [SerializeField] private float maxHealth = 1.0f;
    [SerializeField] private string dieSound = "Enemy_die";
    [SerializeField] private string dameSound = string.Empty;

    private bool alive = true;
    public bool IsAlive
    {
        get { return alive; }
    }

    // Use this for initialization
    void Start()
    {
        if (objCreateOnSpawn)
        {
            // The object is spawned without a parent, so Update copies the enemy's position onto
            // it every visible frame.
            damageBoxOver = Instantiate(objCreateOnSpawn,
                                transform.position, transform.rotation);
        }

        // InitWeapon and FaceToPlayer both read target.transform, so a PlayerController must exist
        // when Start runs.
        InitWeapon();
        InitStates();
        FaceToPlayer();
        SetHealth(maxHealth);
    }
    
    private void InitWeapon()
    {
        if (weaponController != null)
        {
            currentWeapon = Instantiate(weaponController, transform);
            currentWeapon.anim = this.anim;
            currentWeapon.Init(target.transform);
        }
    }

    private void FaceToPlayer()
    {
		if (transform.position.x > target.transform.position.x)
		{
            facingDirection = RamboLibs.Direction.LEFT;
        }
        else
        {
            facingDirection = RamboLibs.Direction.RIGHT;
        }
        // The numeric value of facingDirection is used directly as the Y rotation angle in
        // degrees.
        transform.eulerAngles = new Vector2(0f, (float)facingDirection);
    }

    private void InitStates()
    {
        currentState = defaultState;
        defaultState.EnterState(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (!alive || target == null) return;

        if (facingPlayer)
        {
            FaceToPlayer();
        }

        // Only the first Renderer found among the children decides visibility. While it is
        // off-screen, the state machine and the follow object pause.
        if(!GetComponentInChildren<Renderer>().isVisible)
        {
            return;
        }

        if (damageBoxOver)
        {
            damageBoxOver.transform.position = this.transform.position;
        }

        if (currentState != null)
        {
            currentState.Action();
        }
    }

    public void SwitchState(IState state)
    {
        currentState = state;
        currentState.EnterState(this);
    }

    private void OnDie()
    {
        alive = false;
        // Clearing the state means no further Action runs, even if SwitchState is not called
        // again.
        currentState = null;

        if (currentWeapon != null)
        {
            currentWeapon.StopAllCoroutines();
            Destroy(currentWeapon.gameObject);
        }
        Destroy(damageBoxOver);

        foreach (var col in GetComponentsInChildren<Collider2D>())
        {
            // All child colliders are moved to the "Default" layer.
            col.gameObject.layer = LayerMask.NameToLayer("Default");
        }

        foreach (var obj in objCreateOnDie)
        {
            Instantiate(obj, transform.position, Quaternion.identity);
        }

        anim.SetTrigger("Die");

        GameManager.Instance.AddScore(score);
        GameHUD.Instance.AddScore(score);

        // The enum order indexes Counter: Solider 0, Tank 1, Heli 2, Boss 3.
        GameManager.Instance.Counter[(int)type]++;

        // The 3-second delay leaves time for the death animation before removal.
        Destroy(gameObject, 3);    //Enemy_die clip lenght

        if (dieSound.Length > 0)
        {
            CommonSound.PlayEffect(dieSound);
        }
    }
}
