/*
 * Explodes a grenade after timer seconds, or earlier when it collides with a Hitbox from another
 * team. An explosion plays a sound and spawns the effect prefab. It then either spawns a separate
 * damage object or directly damages each Hitbox found in a circle, and finally destroys the
 * grenade.
 */
using UnityEngine;

public class ExplodeGrenade : MonoBehaviour {
	[SerializeField]
	public int TeamID = 2;
	[SerializeField]
	private float timer = 3;
	[SerializeField]
	private GameObject explosionPrefab;
	[SerializeField]
	private GameObject damageObject;
    [SerializeField]
    private bool castDamageInRadius;
    [SerializeField]
    private float radius;
    [SerializeField]
    private float damage;
    [SerializeField]
    private LayerMask castDamageLayerMask;

    private bool exploded = false;

	void Start()
	{
		Invoke ("Explode", timer);
	}
	void Explode()
	{
		// The flag keeps a timed call and a collision from both exploding the grenade.
		if (!exploded) {
			CommonSound.PlayEffect ("Bomb_EX");
			exploded = true;
			Instantiate (explosionPrefab, transform.position, Quaternion.identity);
            if (!castDamageInRadius) {
                Instantiate (damageObject, transform.position, Quaternion.identity);
            } else {
                CastDamageInRadius ();
            }
			Destroy (this.gameObject);
		}
	}

    void CastDamageInRadius () {
        Collider2D[] colls = Physics2D.OverlapCircleAll (transform.position, radius, castDamageLayerMask);
        foreach (Collider2D col in colls) {
            // Colliders on the mask that have no Hitbox are skipped.
            Hitbox box = col.transform.GetComponent<Hitbox> ();
            if (box != null) {
                box.Damage (damage);
            }
        }
    }

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.GetComponent<Hitbox> () != null && other.gameObject.GetComponent<Hitbox> ().TeamID != TeamID) {
			Explode ();
		}
	}
}
