/*
 * Passes damage from DamageBox hits to the IHarmable on the parent group transform, and stops a
 * group of sibling hitboxes from reporting the same moment twice. When one hitbox passes damage
 * on, it mutes every other hitbox in the group; a coroutine then unmutes the whole group after the
 * next fixed update. Damage is dropped while the first Renderer found under the group is not
 * visible to any camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hitbox : MonoBehaviour
{
    [SerializeField,Tooltip("Drag the hitbox owner here")]
    private Transform parentHitBoxGroup; //Someone who can be damaged

    [SerializeField]
    public int TeamID = 2;
    
    private Hitbox[] hitboxesInGroup;
    private IHarmable owner;
    private PlayerController ownerController;
    
    private bool shouldSendDamageMessageToOwner = true;

    public Transform GetParentGroup()
    {
        return parentHitBoxGroup;
    }

    /// <summary>
    /// The group lookups run once here, so hitboxes added to the group later are not in
    /// hitboxesInGroup.
    /// </summary>
    private void Awake()
    {
        if (parentHitBoxGroup != null)
        {
            owner = parentHitBoxGroup.GetComponent<IHarmable>();
            hitboxesInGroup = parentHitBoxGroup.GetComponentsInChildren<Hitbox>();
        }
    }

    public void Damage( float damage)
    {
        if( shouldSendDamageMessageToOwner == false)
            return;
        if( GetParentGroup().GetComponentInChildren<Renderer>().isVisible == false)
            return;
        
        foreach (Hitbox hitbox in hitboxesInGroup)
        {
            if (hitbox != this)
                hitbox.PreventSendingDamageMessageToOwner();
        }
        
        if (owner != null)
        {
            owner.Damage(damage);
        }
        // Runs on this hitbox, so all hitboxes in the group accept damage again only after the
        // next physics step.
        StartCoroutine(ResetSendingDamageMessageState());
    }

    private System.Collections.IEnumerator ResetSendingDamageMessageState()
    {
        yield return new WaitForFixedUpdate();
        foreach (Hitbox hitbox in hitboxesInGroup)
        {
            hitbox.AllowSendingDamageMessageToOwner();
        }
    }

    private void PreventSendingDamageMessageToOwner()
    {
        shouldSendDamageMessageToOwner = false;
    }

    private void AllowSendingDamageMessageToOwner()
    {
        shouldSendDamageMessageToOwner = true;
    }

    private void OnDestroy()
    {
        Destroy(GetComponent<Rigidbody>());
        Destroy(GetComponent<Collider>());
    }
}
