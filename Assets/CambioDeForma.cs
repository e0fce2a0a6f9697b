/*
 * Lets the player take on another form after defeating an enemy. Enemigo calls
 * DarOportunidadCambio, which opens a window of tiempoParaCambiar seconds holding the pending form
 * index and the enemy's position. Update counts that window down and clears it at zero. Pressing
 * the CambiarForma action during the window replaces this player object with a prefab from
 * formasJugador and glides the new one to the enemy's position. Outside the window, a press
 * returns to form 0 unless already there. Awake reassigns the static instancia, so it points at
 * whichever form object woke most recently.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class CambioDeForma : MonoBehaviour
{
    public static CambioDeForma instancia;

    [Header("Configuración")]
    [SerializeField] private float tiempoParaCambiar = 3f;
    [SerializeField] private float velocidadMovimiento = 10f;

    [Header("Prefabs del jugador")]
    [SerializeField] private GameObject[] formasJugador;

    [HideInInspector] public int formaActual;

    private int indicePendiente = -1;
    private float temporizador = 0f;
    private bool ventanaActiva = false;
    private Vector3 posicionEnemigo;

    private PlayerInput playerInput;
    private InputAction cambiarFormaAction;

    private void Awake()
    {
        instancia = this;

        playerInput = new PlayerInput();
        cambiarFormaAction = playerInput.Default.CambiarForma;
        // Each form object builds its own PlayerInput wrapper. The action is enabled in OnEnable,
        // which Unity calls after Awake, so the null-conditional there only guards the Awake-less
        // case.
        cambiarFormaAction.performed += ctx => OnCambiarForma();
    }

    private void OnEnable()
    {
        cambiarFormaAction?.Enable();
    }

    private void OnDisable()
    {
        cambiarFormaAction?.Disable();
    }

    private void Update()
    {
        if (ventanaActiva)
        {
            temporizador -= Time.deltaTime;
            if (temporizador <= 0f)
            {
                LimpiarIndice();
            }
        }
    }

    private void OnCambiarForma()
    {
        if (indicePendiente != -1)
        {
            // A pending index takes priority over returning to base. For example, after killing an
            // enemy with index 2, a press within the window spawns formasJugador[2].
            CambiarForma(indicePendiente, true);
        }
        else if (formaActual != 0)
        {
            CambiarForma(0, false); // Volver a forma base
        }
    }

    public void DarOportunidadCambio(int indice, Vector3 posEnemigo)
    {
        indicePendiente = indice;
        posicionEnemigo = posEnemigo;
        temporizador = tiempoParaCambiar;
        ventanaActiva = true;
    }

    private void CambiarForma(int indice, bool moverHaciaEnemigo)
    {
        // indice must be a valid index into formasJugador. The new object spawns with this one's
        // position and rotation, and its own Awake makes it the new instancia.
        GameObject nueva = Instantiate(formasJugador[indice], transform.position, transform.rotation);

        CambioDeForma script = nueva.GetComponent<CambioDeForma>();
        if (script != null)
        {
            // formaActual is written here for the new object. AtaqueCuerpoACuerpo and
            // DisparoJugador read it through instancia.
            script.formaActual = indice;
            // The glide is started on the new object's script so it keeps running after this
            // object is destroyed below.
            if (moverHaciaEnemigo)
                script.StartCoroutine(script.MoverHastaPosicion(posicionEnemigo));
        }

        LimpiarIndice();
        Destroy(gameObject);
    }

    private IEnumerator MoverHastaPosicion(Vector3 objetivo)
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        if (rb == null) yield break;

        // Velocity and gravity are cleared so physics doesn't fight the position writes during the
        // glide; gravity is given back once it ends.
        float gravedadOriginal = rb.gravityScale;
        rb.velocity = Vector2.zero;
        rb.gravityScale = 0f;

        // Steps toward the target each frame until within 0.05 units, then snaps exactly onto it
        // and restores gravity.
        while (Vector2.Distance(transform.position, objetivo) > 0.05f)
        {
            transform.position = Vector2.MoveTowards(transform.position, objetivo, velocidadMovimiento * Time.deltaTime);
            yield return null;
        }

        transform.position = objetivo;
        rb.gravityScale = gravedadOriginal;
    }

    private void LimpiarIndice()
    {
        indicePendiente = -1;
        ventanaActiva = false;
        temporizador = 0f;
        posicionEnemigo = Vector3.zero;
    }
}
