/*
 * Exercises the player character in Level1: movement, facing and crouching, jumping, which muzzle
 * the aim picks, fire and knife cooldowns, grenade stock, losing a life and reviving, the F10
 * shield, and the collider-shape helpers. Each test drives axes, keys and clicks through
 * GameTest.Do. It then reads back the Animator flags, positions, the GameManager counters and the
 * lines the game printed.
 */
using DamageBoxHelpers;
using UnityEngine;
using Xunit;

public class HeroTests : GameTest
{
    [Fact]
    public void HeroWalksFacesCrouchesAndJumpsOnlyFromTheGround()
    {
        Program.Load("Level1");
        Animator legs = Get<Animator>("Legs");
        // Holding Horizontal at -1 for 0.2 s is expected to leave the hero at x = -1, turned 180°
        // and running.
        Do("axis Horizontal -1", "wait 0.2");
        Assert.Equal(-1, Hero.transform.position.x, 2);
        Assert.Equal(180, Hero.transform.eulerAngles.y, 2);
        Assert.True(legs.GetBool("Run"));
        Do("axis Horizontal 0", "axis Vertical -1", "wait 0.02");
        Assert.True(Player.IsCrouch && legs.GetBool("Sit"));
        // While crouched, the hero's gun is lowered to a local y of -0.65.
        Assert.Equal(-0.65f, Find("BoyGun").transform.localPosition.y, 2);
        Do("axis Vertical 0", "key K", "wait 0.3");
        Assert.True(Hero.transform.position.y > 2 && legs.GetBool("IsJumping"));
        // A second jump by key and by button while in the air must not add lift, so vertical speed
        // stays below 5.
        Do("key K", "click Jump");
        Assert.True(Get<Rigidbody2D>("Hero").velocity.y < 5);
        Do("wait 2");
        // After 2 s the hero is back on the ground at y = 1, and the jumping flag is cleared.
        Assert.Equal(1, Hero.transform.position.y, 2);
        Assert.False(legs.GetBool("IsJumping"));
    }

    [Theory]
    [InlineData(0, 0, GunPosition.LEVEL, 0)]
    [InlineData(1, 1, GunPosition.UP, 45)]
    [InlineData(0, 1, GunPosition.UP_ALONE, 90)]
    public void HeroFiresFromTheMuzzleTheInputPicks(int horizontal, int vertical, GunPosition gun, float angle)
    {
        Program.Load("Level1");
        Do("axis Horizontal " + horizontal, "axis Vertical " + vertical, "key J");
        Assert.Equal((int)gun, Get<Animator>("UpperBody").GetInteger("GunPos"));
        Assert.Equal(angle, Find("HeroBullet(Clone)").transform.eulerAngles.z, 2);
        Assert.NotNull(Find("MuzzleFlash(Clone)"));
        Assert.Contains("sound: Sounds/Fire_Hero", Output);
    }

    [Fact]
    public void ShotsAndKnifeHitsWaitForTheirCooldowns()
    {
        Program.Load("Level1");
        // The second shot in the same step falls inside the cooldown, so only one bullet exists.
        Do("key J", "key J");
        Assert.Single(Object.FindObjectsOfType<BulletMovement>());
        Do("wait 0.3", "key J");
        Assert.Equal(2, Object.FindObjectsOfType<BulletMovement>().Length);
        Teleport(7);
        // Facing left at x = 7 turns the attack into a knife, mirrored by a localScale.x of -1,
        // and no new bullet is fired.
        Do("axis Horizontal -1", "wait 0.02", "axis Horizontal 0", "key J");
        Assert.Equal(-1, Find("HeroKnife(Clone)").transform.localScale.x);
        Assert.Equal(2, Object.FindObjectsOfType<BulletMovement>().Length);
        // The second knife press 0.04 s later is still inside the cooldown, so the crate is hit
        // only once. After 0.3 s a further stab destroys it.
        Do("wait 0.04", "key J", "wait 0.04");
        Assert.Equal(1, Count("sound: Sounds/Crate_Hit"));
        Do("wait 0.3", "key J", "wait 0.04");
        Assert.NotNull(Find("CrateRemains(Clone)"));
    }

    [Fact]
    public void GrenadeIsThrownCountedAndExplodesAfterItsTimer()
    {
        Program.Load("Level1");
        // x = -8 is the spot where the grenade is expected to fly and burst without hitting
        // anything.
        Teleport(-8);
        Do("key L", "wait 0.04");
        Rigidbody2D grenade = Get<Rigidbody2D>("HeroGrenade(Clone)");
        // Throwing takes one grenade from the stock, so 10 becomes 9, and the Bombs label follows.
        Assert.True(grenade.velocity.x > 3 && grenade.velocity.y > 3);
        Assert.Equal(9, GameManager.Instance.Bomb);
        Assert.Equal("9", Get<UILabel>("Bombs").text);
        Do("wait 1.5");
        Assert.Contains("sound: Sounds/Bomb_EX", Output);
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.NotNull(Find("GrenadeBlast(Clone)"));
        // With the stock at 0, the Grenade button throws nothing and the count does not go below
        // zero.
        GameManager.Instance.SetBomb(0);
        Do("click Grenade", "wait 0.02");
        Assert.Null(Find("HeroGrenade(Clone)"));
        Assert.Equal(0, GameManager.Instance.Bomb);
    }

    [Fact]
    public void HeroLosesALifeThenRevivesShieldedWithBombsRefilled()
    {
        Program.Load("Level1");
        GameManager.Instance.SetBomb(2);
        // Death costs one life and moves the hero to the Hidden layer. It also disables every
        // hitbox collider, so he cannot be hit while down.
        Player.Damage(1);
        Assert.False(Player.IsAlive);
        Assert.Equal(4, GameManager.Instance.Life);
        Assert.Equal(LayerMask.NameToLayer("Hidden"), Hero.layer);
        Assert.All(Hero.GetComponentsInChildren<Hitbox>(), h => Assert.False(h.GetComponent<Collider2D>().enabled));
        // While lives remain, the hero revives instead of reaching game over. The bombs set to 2
        // before death are refilled to 10, and the shield is shown.
        Do("wait 4");
        Assert.Equal(10, GameManager.Instance.Bomb);
        Assert.NotNull(Find("Shield"));
        Assert.Null(Find("GameOverPanel"));
        Do("wait 0.6");
        Assert.True(Player.IsAlive);
        Assert.All(Hero.GetComponentsInChildren<Hitbox>(), h => Assert.True(h.GetComponent<Collider2D>().enabled));
        // The shield lasts until roughly 7 s after death. After that, half a point of damage hurts
        // him but does not kill.
        Do("wait 2.5");
        Assert.Null(Find("Shield"));
        Player.Damage(0.5f);
        Assert.True(Player.IsAlive);
    }

    [Fact]
    public void F10TogglesShieldAndInvulnerability()
    {
        Program.Load("Level1");
        // The first F10 turns the shield and invulnerability on, and the second F10 turns them off
        // again.
        Do("key F10");
        Assert.NotNull(Find("Shield"));
        Player.Damage(1);
        Assert.True(Player.IsAlive);
        Do("key F10");
        Assert.Null(Find("Shield"));
        Player.Damage(1);
        Assert.False(Player.IsAlive);
    }

    [Fact]
    public void ColliderShapeChecks()
    {
        Program.Load("Level1");
        Collider2D box = Get<Collider2D>("Hero");
        Assert.True(box.IsBoxCollider() && !box.IsSphereCollider() && !box.IsCapsuleCollider());
        Do("key L");
        Assert.True(Get<Collider2D>("HeroGrenade(Clone)").IsSphereCollider());
        Assert.True(new GameObject("Capsule").AddComponent<CapsuleCollider2D>().IsCapsuleCollider());
        // Calling the extension on a null Collider2D returns false rather than throwing.
        Assert.False(((Collider2D)null).IsBoxCollider());
    }
}
