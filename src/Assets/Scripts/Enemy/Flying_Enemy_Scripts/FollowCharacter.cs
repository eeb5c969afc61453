/*
 * Turns this enemy to face the Player-tagged object every frame while IsVisible has last been
 * called with true; the target transform is looked up once in Start.
 */
using UnityEngine;

public class FollowCharacter : MonoBehaviour
{
    public bool follow = false;

    private Transform enemyTransform;
    private Transform characterTransform;

    private bool visible = false;

    public virtual void Start()
    {
        enemyTransform      = gameObject.transform;
        characterTransform  = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public virtual void Update()
    {
        if(visible)
            enemyTransform.LookAt(characterTransform); // Looks at the character

    }

    public virtual void IsVisible(bool state)
    {
        visible = state;
    }
}
