/*
 * Counts player hits on a wooden hammer trap: the first player trigger contact adds one to the
 * game manager's hitWoodenHammerCount, and later contacts are ignored until a ResetCharacter
 * notification clears the flag.
 */
using UnityEngine;

public class HitWoodenHammer : MonoBehaviour
{
    private GameManager gameManager; //in game manager

    private bool hasTouched;

    public void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
        this.gameManager = (GameManager) GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof (GameManager));
    }

    public void ResetCharacter()
    {
        this.hasTouched = false;
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && !this.hasTouched)
        {
            this.hasTouched = true;
            this.gameManager.hitWoodenHammerCount += 1;
        }
    }
}
