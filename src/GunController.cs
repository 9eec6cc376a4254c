/*
 * Fires bulletAmount bullets per strike from one randomly picked prefab. Crouching or standing is
 * decided once per strike and picks the animation trigger. Each shot waits 0.1s, gives the target
 * to bullets that have a BulletMovement, adds an optional muzzle effect, and makes each cycle last
 * fireRate.
 */
using System.Collections;
using UnityEngine;

public class GunController : WeaponController
{
    public string soundGun = string.Empty;

    protected override IEnumerator Strike()
    {
        int bulletFired = 0;
        GameObject bulletPrefab = GetRandomBullet();

        string triggerStr = "Attack";
        if (ShouldCrouch())
        {
            Crouch();
            triggerStr = "CrouchAttack";
        }
        else
        {
            Stand();
        }

        while (bulletFired < bulletAmount)
        {
            anim.SetTrigger(triggerStr);
            yield return new WaitForSeconds(0.1f);
            GameObject bullet = Instantiate(bulletPrefab, bulletPos.position, bulletPos.rotation);
            BulletMovement bulletMove = bullet.GetComponent<BulletMovement>();
            if (bulletMove != null)
            {
                bulletMove.SetTarget(target);
            }

            if (muzzleEffect != null)
            {
                Instantiate(muzzleEffect, bulletPos.position, bulletPos.rotation);
            }

            // Subtracting the earlier 0.1s wait makes each shot take fireRate in total.
            yield return new WaitForSeconds(fireRate - 0.1f);
            bulletFired++;
        }
    }
}
