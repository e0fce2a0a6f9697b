using UnityEngine;

public class DetectorJugador : MonoBehaviour
{
    /// <summary>
    /// References point to scripts on the enemy parent, since this detector sits on a child object.
    /// </summary>
    [Header("Scripts del enemigo (PADRE)")]
    public PatrolAI patrolAI;
    public ShootAI shootAI;

    [Header("Animator")]
    public Animator animator;
}
