/*
 * Patrols an enemy between waypoints, pausing waitTime seconds at each, and switches to an attack
 * state while a collider tagged tagPlayer is inside its trigger. In the attack state, Update skips
 * movement, sets caminar to 0 and atacar to 1, and shows objetoAtaque. Leaving the trigger hides
 * objetoAtaque, and patrol resumes toward the same waypoint. Wait advances the index cyclically
 * and turns the object toward the next waypoint by rotating it 180 degrees on Y.
 */
using UnityEngine;
using System.Collections;

public class PatrolAItanque : MonoBehaviour
{
    [Header("Waypoints")]
    [SerializeField] private Transform[] waypoints;
    [SerializeField] private float waitTime = 1f;
    [SerializeField] private float speed = 2f;
    [SerializeField] private float distanciaMinima = 0.05f;

    [Header("Animator")]
    public Animator animator;

    [Header("Detección")]
    public string tagPlayer = "Player";

    [Header("Ataque")]
    public GameObject objetoAtaque;

    private int currentWaypoint;
    private bool isWaiting;
    private bool playerDentro = false;

    void Awake()
    {
        if (objetoAtaque != null)
            objetoAtaque.SetActive(false);

        // animator must be assigned, since Awake uses it without a null check.
        animator.SetFloat("caminar", 0);
        animator.SetFloat("atacar", 0);
    }

    void Update()
    {
        // === ATAQUE ===
        if (playerDentro)
        {
            animator.SetFloat("caminar", 0);
            animator.SetFloat("atacar", 1);

            if (objetoAtaque != null && !objetoAtaque.activeSelf)
                objetoAtaque.SetActive(true);

            return;
        }

        // === NO ATAQUE ===
        animator.SetFloat("atacar", 0);

        if (waypoints.Length == 0)
        {
            animator.SetFloat("caminar", 0);
            return;
        }

        animator.SetFloat("caminar", isWaiting ? 0 : 1);

        // While the Wait coroutine runs, Update returns here so the arrival check below doesn't
        // start a second wait.
        if (isWaiting)
            return;

        transform.position = Vector2.MoveTowards(
            transform.position,
            waypoints[currentWaypoint].position,
            speed * Time.deltaTime
        );

        if (Vector2.Distance(transform.position,
            waypoints[currentWaypoint].position) <= distanciaMinima)
        {
            // Wait sets isWaiting at its first line, which runs within this call, so the next
            // frame's Update already sees it.
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        isWaiting = true;
        yield return new WaitForSeconds(waitTime);

        // With 3 waypoints, the index runs 0, 1, 2, 0. Flip is computed after the increment, so
        // the object faces its new target.
        currentWaypoint++;
        if (currentWaypoint >= waypoints.Length)
            currentWaypoint = 0;

        Flip();
        isWaiting = false;
    }

    void Flip()
    {
        if (transform.position.x > waypoints[currentWaypoint].position.x)
            transform.rotation = Quaternion.Euler(0, 180, 0);
        else
            transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag(tagPlayer)) return;

        Debug.Log("Player detectado → ATAQUE");
        playerDentro = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag(tagPlayer)) return;

        Debug.Log("Player salió → PATRULLA");
        playerDentro = false;

        if (objetoAtaque != null)
            objetoAtaque.SetActive(false);
    }
}
