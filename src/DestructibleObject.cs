/*
 * Gives an object health that damage lowers and that stays between zero and maxHealth, and
 * replaces the object with optional leftover and effect prefabs when health reaches zero.
 */
using UnityEngine;

public class DestructibleObject : MonoBehaviour, IHarmable {

	[SerializeField]
	private GameObject remainingObject;
	[SerializeField]
	private GameObject destructEffect;
	[SerializeField]
	private float maxHealth;

	public AudioClip damageClip;

	private float health;
	public void SetHealth (float value) {
		health = Mathf.Clamp (value, 0, maxHealth);
	}

	public void Damage(float damage)
	{
		// Because of the clamp, 15 damage on 10 health lands on zero, and negative damage heals
		// only up to maxHealth.
		SetHealth (GetCurrentHealth () - damage);
		if (GetCurrentHealth () <= 0) {
			Destruct ();
		}
		else {
			CommonSound.PlayEffect (damageClip);
		}
	}

	public float GetMaxHealth()
	{
		return maxHealth;
	}

	public float GetCurrentHealth()
	{
		return health;
	}

	void Start () {
		SetHealth (GetMaxHealth ());
	}
	void Destruct() {
		if (remainingObject) {
			Instantiate (remainingObject, transform.position, transform.rotation);
		}
		if (destructEffect) {
			Instantiate (destructEffect, transform.position, transform.rotation);
		}
		Destroy (gameObject);
	}
}
