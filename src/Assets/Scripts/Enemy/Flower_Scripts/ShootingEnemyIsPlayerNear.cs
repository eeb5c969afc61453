/*
 * Tracks whether a Player-tagged collider is inside this trigger, posting PlayerIsNear on entry
 * and PlayerIsFar on exit. The flag checks keep the same notification from being posted twice in a
 * row.
 */
using UnityEngine;

public class ShootingEnemyIsPlayerNear : MonoBehaviour
{
    public bool isPlayerNear = false;

    public virtual void OnTriggerEnter(Collider col) {
        if (col.tag == "Player" && !isPlayerNear) {
            isPlayerNear = true;
            NotificationCenter.DefaultCenter().PostNotification(this, "PlayerIsNear");
        }
    }

    public virtual void OnTriggerExit(Collider col) {
        if (col.tag == "Player" && isPlayerNear) {
            isPlayerNear = false;
            NotificationCenter.DefaultCenter().PostNotification(this, "PlayerIsFar");
        }
    }
}
