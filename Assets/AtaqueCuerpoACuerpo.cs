/*
 * Handles the player's melee attack. An input callback starts a coroutine that fires the attack
 * animation, restarts the optional hit effect and damages each Enemigo-tagged collider carrying an
 * Enemigo component inside a circle of radius rango. A flag blocks new attacks until a fixed
 * half-second cooldown ends, after which the effect is hidden again. Update copies the current
 * form index from the CambioDeForma singleton every frame, and that index goes with each hit so
 * Enemigo can decide whether the damage applies.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class AtaqueCuerpoACuerpo : MonoBehaviour
{
    [Header("Cuerpo a cuerpo")]
    [SerializeField] private float rango = 1f;
    [SerializeField] private float dañoBase = 4f;

    private const float COOLDOWN = 0.5f;
    /// <summary>
    /// Cleared when an attack starts and set again only at the end of the coroutine, so presses
    /// during the 0.5 s cooldown are ignored.
    /// </summary>
    private bool puedeAtacar = true;

    private Animator anim;

    [Header("Efecto visual (opcional)")]
    [SerializeField] private GameObject efectoGolpe;

    private Animator animEfecto;

    //  Índice de forma del jugador (se actualiza automáticamente desde CambioDeForma)
    [HideInInspector] public int indiceAtacante = 0;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        if (efectoGolpe != null)
        {
            animEfecto = efectoGolpe.GetComponent<Animator>();
            efectoGolpe.SetActive(false);
        }
    }

    public void OnAtacar(InputAction.CallbackContext context)
    {
        if (context.performed && puedeAtacar)
        {
            puedeAtacar = false;
            StartCoroutine(Atacar());
        }
    }

    private IEnumerator Atacar()
    {
        // 🔹 Ejecutar animación de ataque
        anim.SetTrigger("Atacar");

        // 🔹 Mostrar y reiniciar efecto visual
        if (efectoGolpe != null)
        {
            efectoGolpe.SetActive(true);

            if (animEfecto != null)
            {
                // Rebind, a zero-length Update and Play at normalized time 0 together make the
                // effect's animation restart from its first frame on every attack, instead of
                // resuming its previous state.
                animEfecto.Rebind();   // limpia estado previo
                animEfecto.Update(0f);
                animEfecto.Play(0, 0, 0f); // reproducir desde frame 0
            }
        }

        // 🔹 Detectar enemigos dentro del rango
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, rango);
        foreach (Collider2D col in cols)
        {
            if (col.CompareTag("Enemigo"))
            {
                Enemigo e = col.GetComponent<Enemigo>();
                if (e != null)
                {
                    // Enemigo uses indiceAtacante to decide whether this hit subtracts dañoBase,
                    // kills outright or does nothing.
                    e.TomarDaño(dañoBase, indiceAtacante);
                }
            }
        }

        // 🔹 Esperar antes de volver a permitir ataque
        yield return new WaitForSeconds(COOLDOWN);

        // 🔹 Ocultar efecto visual
        if (efectoGolpe != null)
        {
            efectoGolpe.SetActive(false);
        }

        puedeAtacar = true;
    }

    private void Update()
    {
        if (CambioDeForma.instancia != null)
        {
            // If no CambioDeForma instance exists, the last copied index is kept (0 at start).
            indiceAtacante = CambioDeForma.instancia.formaActual; // 0 = normal, 1-3 = formas
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, rango);
    }
}
