/*
 * Fires the player's bullet from an input callback. Ondisparar ignores input while Time.timeScale
 * is 0 or during the cooldown. DisparoCooldown blocks further shots, fires once and allows
 * shooting again after cooldownDisparo seconds. Disparar spawns the bala prefab at
 * controladorDisparo and stamps the spawned Bala with the current form index from CambioDeForma,
 * or with 0 when no instance exists.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using System.Collections;

public class DisparoJugador : MonoBehaviour
{
    private AudioSource audioSource;
    private Animator animator;

    [SerializeField] private Transform controladorDisparo;
    [SerializeField] private GameObject bala;

    [Header("Cooldown Disparo")]
    [SerializeField] private float cooldownDisparo = 0.5f; // Tiempo entre disparos
    private bool puedeDisparar = true;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
    }

    private void Disparar()
    {
        // If the component is disabled when the coroutine reaches this call, nothing is spawned,
        // but the cooldown still runs.
        if (!enabled) return;

        if (animator != null)
        {
            animator.SetTrigger("Shoot");
        }

        Bala proyectil = Instantiate(bala, controladorDisparo.position, controladorDisparo.rotation).GetComponent<Bala>();

        // ✅ Asigna el índice de forma (0 = normal, 1-3 = formas)
        if (proyectil != null)
        {
            proyectil.indiceAtacante = (CambioDeForma.instancia != null) ? CambioDeForma.instancia.formaActual : 0;
        }
    }

    public void Ondisparar(InputAction.CallbackContext context)
    {
        // 🔄 Pausa global desactiva disparo
        if (Time.timeScale == 0f) return;

        // ✅ Solo permitir si hay cooldown listo
        if (context.performed && puedeDisparar)
        {
            StartCoroutine(DisparoCooldown());
        }
    }

    private IEnumerator DisparoCooldown()
    {
        puedeDisparar = false; // ❌ bloqueamos disparos
        Disparar();            // 🔫 se hace el disparo real

        // WaitForSeconds uses scaled time, so a pause with timeScale 0 also holds the cooldown.
        yield return new WaitForSeconds(cooldownDisparo);

        puedeDisparar = true; // ✅ volvemos a permitir disparar
    }
}
