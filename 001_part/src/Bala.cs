using UnityEngine;

public class Bala : MonoBehaviour
{
    /// <summary>
    /// Defaults to 255 so a bullet fired by no player carries a sentinel index that matches no
    /// player slot.
    /// </summary>
    [HideInInspector] public int indiceAtacante = 255;
}
