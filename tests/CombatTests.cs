/*
 * Exercises combat in Level1 by scripting input and time through Program.Execute and then checking
 * object positions, printed sound lines, score counters and which objects are still alive. Time
 * moves in engine frames, and GameTest.WaitFor treats fifty frames as one second. F10 is pressed
 * before the hero goes near enemies because it makes him shielded and invulnerable, so enemy fire
 * cannot end a test early. Teleport moves the hero and the camera together, which keeps the
 * enemies near the new spot on screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    [Fact]
    public void BulletsFlyStraightOrHomeInAndVanishWithTheirTarget()
    {
        Program.Load("Level1");
        Do("key J");
        Transform bullet = Find("HeroBullet(Clone)").transform;
        Vector3 start = bullet.position;
        Do("wait 0.1");
        // A move of 2 units along x in 0.1 s is a straight-line speed of 20 units per second. The
        // y check confirms that the bullet keeps its height.
        Assert.Equal(start.x + 2, bullet.position.x, 2);
        Assert.Equal(start.y, bullet.position.y, 2);
        Do("key F10");
        Teleport(16);
        // WaitFor gives up after 4 × 50 = 200 frames and then returns null, so the next line would
        // throw.
        GameObject missile = WaitFor("Missile(Clone)", 4);
        var target = new GameObject("Target");
        // The target sits 3 units straight above the missile, so a homing missile has to turn
        // upward.
        target.transform.position = missile.transform.position + new Vector3(0, 3);
        missile.GetComponent<BulletMovement>().SetTarget(target.transform);
        Do("wait 0.6");
        // A right vector with y above 0.5 means the nose points more than 30° upward, because sin
        // 30° = 0.5.
        Assert.True(missile.transform.right.y > 0.5f);
        Object.Destroy(target);
        Do("wait 0.04");
        // Unity's overloaded == makes a destroyed object compare equal to null. This check shows
        // the missile removed itself one frame or so after its target was gone.
        Assert.True(missile == null);
    }

    [Fact]
    public void DamageBoxesSkipTheirTeamHitOthersOnceAndExplodeOnGround()
    {
        Program.Load("Level1");
        Do("key J");
        Transform bullet = Find("HeroBullet(Clone)").transform;
        // The hero's own bullet is placed overlapping the hero. It must neither hurt him nor be
        // used up on him.
        bullet.position = Hero.transform.position - new Vector3(0.4f, 0);
        Do("wait 0.04");
        Assert.True(bullet != null && Player.IsAlive);
        // Half a unit left of the crate, the bullet reaches it within one frame. It should score
        // exactly one Crate_Hit, then disappear and leave an explosion.
        bullet.position = Find("Crate").transform.position - new Vector3(0.5f, 0);
        Do("wait 0.02");
        Assert.Equal(1, Count("sound: Sounds/Crate_Hit"));
        Assert.True(bullet == null);
        Assert.NotNull(Find("Explosion(Clone)"));
        // The 0.3 s wait lets the fire cooldown pass, which a second "key J" needs before it
        // spawns another bullet.
        Do("wait 0.3", "key J");
        bullet = Find("HeroBullet(Clone)").transform;
        // The test name says this point is ground, and the bullet is expected to be destroyed on
        // contact there.
        bullet.position = new Vector3(2, -0.5f);
        Do("wait 0.02");
        Assert.True(bullet == null);
    }

    [Fact]
    public void HitboxesPassOneHitPerStepAndNoneOffScreen()
    {
        Program.Load("Level1");
        Hitbox[] boxes = Hero.GetComponentsInChildren<Hitbox>();
        // Two hitboxes of the same hero are hit in the same step. Only one hit counts, so health
        // drops from 1 to 0.5 and not to 0.
        boxes[0].Damage(0.5f);
        boxes[1].Damage(0.5f);
        Assert.Equal(0.5f, Player.GetCurrentHealth());
        // Moving the camera to x = 40 leaves the hero off screen. The frame that follows also
        // makes the next hit fall in a new step.
        Find("Main Camera").transform.position = new Vector3(40, 2, -10);
        Do("wait 0.02");
        boxes[1].Damage(0.5f);
        Assert.Equal(0.5f, Player.GetCurrentHealth());
        Find("Main Camera").transform.position = new Vector3(0, 2, -10);
        // With the camera back, this hit is no longer ignored, and it takes the remaining 0.5
        // health.
        boxes[1].Damage(0.5f);
        Assert.False(Player.IsAlive);
    }

    [Fact]
    public void GrenadeExplodesOnAnEnemyAndItsBlastKeepsOn()
    {
        Program.Load("Level1");
        // x = 13 is next to the soldier at x = 14, so the thrown grenade reaches him within 0.04
        // s.
        Teleport(13);
        Do("key L", "wait 0.04");
        Assert.Contains("sound: Sounds/Bomb_EX", Output);
        Assert.False(Get<EnemyController>("Soldier").IsAlive);
        Assert.NotNull(Find("GrenadeBlast(Clone)"));
    }

    [Fact]
    public void EnemiesActOnlyOnScreenFacingTheHeroMovingAndAttackingInTurn()
    {
        Program.Load("Level1");
        Transform soldier = Find("Soldier").transform, knifeSoldier = Find("KnifeSoldier").transform, chopper = Find("Chopper").transform;
        // While the hero is far off, the soldier stays at x = 14. A yaw of 180° shows that he
        // still turns to face the hero, who is on his left.
        Do("wait 3");
        Assert.Equal(14, soldier.position.x);
        Assert.Equal(180, soldier.eulerAngles.y, 2);
        Do("key F10");
        Teleport(12);
        Do("wait 3");
        Assert.True(soldier.position.x > 14);
        Assert.True(knifeSoldier.position.x < 19);
        // The chopper is expected to settle about 1.96 units to the right of the hero, checked to
        // one decimal.
        Assert.Equal(12 + 1.96f, chopper.position.x, 1);
        Assert.NotNull(WaitFor("EnemyBullet(Clone)", 5));
        Assert.NotNull(WaitFor("Missile(Clone)", 5));
    }

    [Fact]
    public void GunSoldierFiresBurstsAndCrouchesWithTheHero()
    {
        Program.Load("Level1");
        // Holding Vertical at -1 keeps the hero crouched, which the soldier is expected to copy.
        Do("key F10", "axis Vertical -1");
        Teleport(8);
        Transform gun = Get<EnemyController>("Soldier").currentWeapon.transform;
        // The loop allows up to 1500 frames (30 s) for the soldier's gun to drop below -0.4.
        for (int i = 0; i < 1500 && gun.localPosition.y > -0.4f; i++) Engine.Frame();
        Assert.Equal(-0.5f, gun.localPosition.y);
        Assert.True(Get<Animator>("Soldier").GetBool("CrouchAttack"));
        var burst = new HashSet<DamageBox>();
        // 75 frames is 1.5 s. The HashSet keeps each bullet instance only once across frames, so a
        // burst counts as three different bullets.
        for (int i = 0; i < 75; i++)
        {
            Engine.Frame();
            burst.UnionWith(Object.FindObjectsOfType<DamageBox>().Where(b => b.name == "EnemyBullet(Clone)"));
        }
        Assert.Equal(3, burst.Count);
    }

    [Fact]
    public void KnifeSoldierStabsUpCloseAndGrenadierThrowsByDistance()
    {
        Program.Load("Level1");
        Do("key F10");
        Teleport(20);
        Rigidbody2D grenade = WaitFor("EnemyGrenade(Clone)", 8).GetComponent<Rigidbody2D>();
        Do("wait 0.02");
        // The expected speed works out as -4 × 66 / 2 × 0.02 = -2.64, which means the grenade
        // moves toward negative x.
        Assert.Equal(-4 * 66f / 2 * 0.02f, grenade.velocity.x, 2);
        Assert.NotNull(WaitFor("EnemyKnife(Clone)", 8));
    }

    [Fact]
    public void KilledEnemyScoresCountsSpawnsAndIsRemoved()
    {
        Program.Load("Level1");
        EnemyController chopper = Get<EnemyController>("Chopper");
        // One point of damage plays the hit sound but does not kill. The later 2 points do kill,
        // and the kill brings 300 score, "+300" on the label and a 1 in the third slot of Counter.
        chopper.Damage(1);
        Assert.Contains("sound: Sounds/Heli_hit", Output);
        chopper.Damage(2);
        Assert.Equal(300, GameManager.Instance.Score);
        Assert.Equal("+300", Get<UILabel>("Points").text);
        Assert.Equal(new[] { 0, 0, 1, 0, 0 }, GameManager.Instance.Counter);
        // Layer 0 on the dead chopper's hitbox keeps it from taking further hits in the way the
        // live layer allows.
        Assert.Equal(0, chopper.GetComponentInChildren<Hitbox>().gameObject.layer);
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.Contains("sound: Sounds/Enemy_die", Output);
        // The body stays for a little under 3 s. It is still there at 2.9 s and gone by 3.0 s.
        Do("wait 2.9");
        Assert.NotNull(Find("Chopper"));
        Do("wait 0.1");
        Assert.Null(Find("Chopper"));
    }

    [Fact]
    public void CrateSoundsWhenHitAndLeavesRemainsWhenDestroyed()
    {
        Program.Load("Level1");
        DestructibleObject crate = Get<DestructibleObject>("Crate");
        // The crate survives its first hit and shows only the hit sound. The second hit spawns the
        // remains and an explosion at once, and the crate itself is gone one frame later.
        crate.Damage(1);
        Assert.Contains("sound: Sounds/Crate_Hit", Output);
        Assert.Null(Find("CrateRemains(Clone)"));
        crate.Damage(1);
        Assert.NotNull(Find("CrateRemains(Clone)"));
        Assert.NotNull(Find("Explosion(Clone)"));
        Do("wait 0.02");
        Assert.Null(Find("Crate"));
    }
}
