using UnityEngine;

/// <summary>
/// A fight zone of the level: when the hero enters it, the camera locks on lockPoint and the spawner starts.
/// The spawner calls EndAction once its last enemy is gone; the level's last zone then wins the level.
/// </summary>
public class TriggerEvent : MonoBehaviour
{
    [SerializeField]
    private Transform lockPoint;

    [SerializeField]
    private ObjectSpawner spawner;

    [SerializeField]
    private bool lastZone;

    private bool triggered = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (triggered || other.GetComponent<PlayerController>() == null)
        {
            return;
        }
        triggered = true;
        FindObjectOfType<CameraController>().TurnLockOn(lockPoint);
        spawner.StartSpawn();
    }

    public void EndAction()
    {
        FindObjectOfType<CameraController>().TurnOffLock();
        if (lastZone)
        {
            GameHUD.Instance.Win();
        }
    }
}
