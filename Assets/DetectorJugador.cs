/*
 * Switches an enemy between patrolling and shooting based on whether a Player-tagged collider is
 * inside this trigger. Entering disables PatrolAItanque and enables ShootAI; leaving does the
 * reverse. Awake starts in patrol mode, and each frame the animator floats caminar and ataque are
 * set as opposites of the same flag.
 */
using UnityEngine;

public class DetectorJugador : MonoBehaviour
{
    [Header("Scripts del enemigo (PADRE)")]
    public PatrolAItanque patrolAI;     // Script de patrulla
    public ShootAI shootAI;       // Script de disparo

    [Header("Animator")]
    public Animator animator;

    private bool playerDentro = false;

    void Awake()
    {
        // Estado inicial siempre patrulla
        ActivarPatrulla();
    }

    void Update()
    {
        // Seguridad por si no hay animator
        if (animator == null) return;

        // Movimiento de patrulla
        animator.SetFloat("caminar", playerDentro ? 0f : 1f);

        // Animación de ataque
        animator.SetFloat("ataque", playerDentro ? 1f : 0f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player"))
            return;

        Debug.Log("Player detectado → ATAQUE");

        playerDentro = true;
        ActivarDisparo();
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag("Player"))
            return;

        Debug.Log("Player salió → PATRULLA");

        playerDentro = false;
        ActivarPatrulla();
    }

    void ActivarDisparo()
    {
        if (patrolAI != null)
            patrolAI.enabled = false;

        // Enabling ShootAI runs its OnEnable, which starts its firing loop. Disabling it in
        // ActivarPatrulla stops that loop.
        if (shootAI != null)
            shootAI.enabled = true;
    }

    void ActivarPatrulla()
    {
        if (shootAI != null)
            shootAI.enabled = false;

        if (patrolAI != null)
            patrolAI.enabled = true;
    }
}
