/*
 * Loops an object through the puntos list in order, moving toward each point at velocidad and
 * advancing to the next once within 0.05 units, wrapping back to the first. A Player-tagged
 * collider entering the 3D trigger, or an outside IniciarAtaque call, starts an attack. The patrol
 * pauses, animator1's caminar is set to 0, animator2 gets the Atacar trigger, and colliderAtaque
 * is shown for tiempoAtaque seconds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PuntoAnimado
{
    public Transform punto;
    public string animacion;
}

public class MoverLoopPuntoApunto : MonoBehaviour
{
    [Header("Animaciones")]
    public Animator animator1; // 👈 barco
    public Animator animator2; // 👈 enemigo

    [Header("Patrulla")]
    public List<PuntoAnimado> puntos = new List<PuntoAnimado>();
    public float velocidad = 2f;

    [Header("Ataque")]
    public GameObject colliderAtaque;
    public float tiempoAtaque = 1f;

    private int indiceActual = 0;
    private bool atacando = false;

    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();

        if (colliderAtaque != null)
            colliderAtaque.SetActive(false);
    }

    void Update()
    {
        if (atacando) return;

        // With fewer than two points, nothing moves.
        if (puntos.Count < 2) return;

        Transform objetivo = puntos[indiceActual].punto;

        transform.position = Vector3.MoveTowards(
            transform.position,
            objetivo.position,
            velocidad * Time.deltaTime
        );

        // animación de movimiento
        animator1.SetFloat("caminar", 1);

        if (Vector3.Distance(transform.position, objetivo.position) < 0.05f)
        {
            // With three points, the index runs 0, 1, 2, 0 and so on.
            indiceActual = (indiceActual + 1) % puntos.Count;
        }
    }

    /// <summary>
    /// OnTriggerEnter takes a 3D Collider, so it responds only to 3D physics contacts, not to
    /// Collider2D ones.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // SOLO si el jugador entra en el objeto
        if (!other.CompareTag("Player")) return;

        // el trigger inicia el ataque del enemigo
        IniciarAtaque();
    }

    public void IniciarAtaque()
    {
        // A call during an attack is ignored, so only one AtaqueRutina runs at a time.
        if (atacando) return;
        StartCoroutine(AtaqueRutina());
    }

    IEnumerator AtaqueRutina()
    {
        atacando = true;

        // === PARAR ANIMACIONES QUE TENGA ===
        animator1.SetFloat("caminar", 0);

        // === ANIMACIÓN ATAQUE ===
        animator2.SetTrigger("Atacar");

        // === ACTIVAR COLLIDER ===
        if (colliderAtaque != null)
            colliderAtaque.SetActive(true);

        yield return new WaitForSeconds(tiempoAtaque);

        // === DESACTIVAR COLLIDER ===
        if (colliderAtaque != null)
            colliderAtaque.SetActive(false);

        // fin del ataque
        atacando = false;
    }
}
