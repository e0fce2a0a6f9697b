using UnityEngine;

public class TiempoVida : MonoBehaviour
{
    /// <summary>
    /// Lifetime value in the units the owning script counts; zero or negative needs checking by
    /// that script.
    /// </summary>
    public float tiempoVida;
}
