/*
 * Deals damage through 2D collisions. Each contact, on enter and on every physics step it stays,
 * is sorted into terrain or a Hitbox of another team. Terrain contact explodes the object when
 * destroyByTerrain is set. A hostile Hitbox receives the damage value, and when
 * destroyAfterCastingDamage is set the object then explodes. The exploded flag, cleared in
 * OnEnable, stops an object from striking or exploding again once it has exploded.
 */
using UnityEngine;

public class DamageBox : MonoBehaviour
{

    [SerializeField]
    private GameObject objSpawnOnDestroy;

    [SerializeField]
    private float damage = 0;

    [SerializeField]
    private Collider2D damageVolume = null;

    [SerializeField]
    public int TeamID = 2;

    [SerializeField]
    private bool destroyAfterCastingDamage = true;

    [SerializeField]
    private bool destroyByTerrain = true;
    
    private bool exploded = false;

    public void OnEnable()
    {
        // Reset so that an object disabled and enabled again can hit once more.
        exploded = false;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if( exploded)
            return;
        
        // Falls back to the object's own position when the collision reports no contact points.
        Vector3 collisionPoint = transform.position;
        if( collision.contacts != null && collision.contacts.Length > 0)
        {
            collisionPoint = collision.contacts[0].point;
        }
        
        // With destroyByTerrain off, a Ground contact falls through to the Hitbox check instead.
        if( collision.gameObject.tag == "Ground" && destroyByTerrain)
        {
            Explode( collisionPoint);
        }
        else if( collision.gameObject.GetComponent<Hitbox>() != null)
        {
            // A Hitbox with the same TeamID is ignored, so an object never damages its own side.
            if( TeamID == collision.gameObject.GetComponent<Hitbox>().TeamID)
                return;
            
            if( !exploded)
            {
                CastDamage( collision.gameObject.GetComponent<Hitbox>(), collisionPoint, damage);
            }
        }

    }

    /// <summary>
    /// Same rules as OnCollisionEnter2D, run on each physics step while touching, so a box that
    /// survives its hits keeps damaging a target it rests against.
    /// </summary>
    private void OnCollisionStay2D( Collision2D collision)
    {
        if( exploded)
            return;
        
        Vector3 collisionPoint = transform.position;
        if( collision.contacts != null && collision.contacts.Length > 0)
        {
            collisionPoint = collision.contacts[0].point;
        }
        
        if( collision.gameObject.tag == "Ground" && destroyByTerrain)
        {
            Explode( collisionPoint);
        }
        else if( collision.gameObject.GetComponent<Hitbox>() != null)
        {
            if( TeamID == collision.gameObject.GetComponent<Hitbox>().TeamID)
                return;
            if( !exploded)
            {
                CastDamage( collision.gameObject.GetComponent<Hitbox>(), collisionPoint, damage);
            }
        }
    }

    private void CastDamage( Hitbox other, Vector3 collisionPoint, float damage)
    {
        other.Damage(damage);    
        if( destroyAfterCastingDamage)
            Explode(collisionPoint);
    }
    
    private void Explode( Vector3 explodePosition)
    {
        // Needed because Explode is reached from the terrain path and from CastDamage, in both
        // collision handlers.
        if( exploded)
            return;
        
        exploded = true;
        
        if( objSpawnOnDestroy != null)
            Instantiate( objSpawnOnDestroy, explodePosition, transform.rotation);
        Destroy(gameObject);
    }
}
