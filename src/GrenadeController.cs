/*
 * Throws bulletAmount grenades per strike, all from one randomly picked prefab. Each throw fires
 * the attack trigger and waits 0.2s, then launches the grenade with physics force that scales with
 * distance to the target.
 */
using System.Collections;
using UnityEngine;

public class GrenadeController : WeaponController
{
    [SerializeField]
    private float throwForce;

    protected override IEnumerator Strike()
    {
        int bulletFired = 0;
        GameObject bulletPrefab = GetRandomBullet();
        while (bulletFired < bulletAmount)
        {
            anim.SetTrigger("Attack");
            yield return new WaitForSeconds(0.2f);
            GameObject bullet = Instantiate(bulletPrefab, bulletPos.position, bulletPos.rotation);
            Rigidbody2D grenadeMove = bullet.GetComponent<Rigidbody2D>();

            // At distance 5 the force is 330. At distance 10 it is 660, which is capped to 500.
            // The upward part gets 1.4 times that force.
            throwForce = Vector3.Distance(transform.position, target.position) * 66f;
            if (throwForce > 500)
            {
                throwForce = 500;
            }
            grenadeMove.AddForce(bullet.transform.right * throwForce + Vector3.up * throwForce * 1.4f);
            grenadeMove.AddTorque(-3.0f);

            // Subtracting the earlier 0.2s wait makes each throw take fireRate in total.
            yield return new WaitForSeconds(fireRate - 0.2f);
            bulletFired++;
        }
    }
}
