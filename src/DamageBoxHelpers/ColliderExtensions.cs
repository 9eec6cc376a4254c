/*
 * Extension methods that test a Collider2D's concrete type with an as-cast. IsSphereCollider tests
 * for CircleCollider2D, and each method returns false for other types and for null.
 */
using UnityEngine;

namespace DamageBoxHelpers
{
	public static class ColliderExtensions 
	{
		public static bool IsBoxCollider(this Collider2D col)
		{
			BoxCollider2D box = col as BoxCollider2D;		
			return box != null;
		}

		public static bool IsSphereCollider(this Collider2D col)
		{
			CircleCollider2D sphere = col as CircleCollider2D;		
			return sphere != null;
		}

		public static bool IsCapsuleCollider(this Collider2D col)
		{
			CapsuleCollider2D capsule = col as CapsuleCollider2D;		
			return capsule != null;
		}
	}
}
