/*
 * Base weapon for an enemy. Init assigns the animator controller and the target and adds an
 * optional melee weapon as a child. After that, Attack uses the melee weapon when the target is
 * within its range and otherwise runs the overridable Strike coroutine. Helpers pick a bullet
 * prefab and move the weapon down or back for crouching.
 */
using UnityEngine;
using System.Collections;

public class WeaponController : MonoBehaviour
{
	[SerializeField]
	public Animator anim;
	[SerializeField]
	protected Transform bulletPos;
	[SerializeField]
	protected GameObject[] prefabBullets;
    [SerializeField]
    protected RuntimeAnimatorController animController;
    [SerializeField]
    private MeleeController meleeWeapon;
    [HideInInspector]
    public MeleeController currentMelee;
	[SerializeField]
	public float maxTimeWaitForAttack = 3;
	[SerializeField]
	public float fireRate = .5f;
	[SerializeField]
	public int bulletAmount = 1;
	[SerializeField]
	protected GameObject muzzleEffect;
	[SerializeField]
	protected bool shouldCrouch;
	[SerializeField]
	protected float crouchDistance;

	protected Transform target;

	public void Init(Transform target){
		anim.runtimeAnimatorController = animController;
		this.target = target;
        if (meleeWeapon != null)
        {
            currentMelee = Instantiate(meleeWeapon, transform);
            currentMelee.anim = anim;
        }
	}

    protected void Crouch () {
        transform.localPosition = new Vector3 (0, -crouchDistance, 0); 
    }

    protected bool ShouldCrouch () {
        // Random.Range on ints excludes the upper bound, so 69 of its 100 values pass the last
        // test, a 69% chance when the other conditions hold.
        return shouldCrouch && target.GetComponent<PlayerController> () != null && target.GetComponent<PlayerController> ().IsCrouch && Random.Range(0, 100) > 30;
    }

	protected void Stand () {
		transform.localPosition = Vector3.zero;
	}

	public void Attack()
	{
        if (currentMelee != null && DistanceToTarget () <= currentMelee.meleeRange) {
            currentMelee.Attack ();
            return;
        }
        StartCoroutine (Strike ());
	}

    virtual protected IEnumerator Strike()
    {
        // The base strike only waits 0.1 seconds and fires nothing.
        yield return new WaitForSeconds (0.1f);
    }

	float DistanceToTarget ()
	{
		return Vector3.Distance (transform.position, target.position);
	}

	protected GameObject GetRandomBullet()
	{
		if (prefabBullets.Length == 0)
		{
			return null;
		}
		if (prefabBullets.Length > 1)
		{
			int indexBullet = Random.Range (0, prefabBullets.Length);
			return prefabBullets [indexBullet];
		}
		else
		{
			return prefabBullets [0];
		}
	}
}
