/*
 * Plays the melee trigger, waits 0.1s, then spawns one random prefab unrotated at bulletPos as the
 * hit.
 */
using System.Collections;
using UnityEngine;

public class MeleeController : WeaponController
{
    [SerializeField]
    public float meleeRange;

    protected override IEnumerator Strike()
    {
        anim.SetTrigger("Melee");
        yield return new WaitForSeconds(0.1f);
        Instantiate(GetRandomBullet(), bulletPos.position, Quaternion.identity);
    }
}
