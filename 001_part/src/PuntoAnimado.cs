using System;
using UnityEngine;

[Serializable]
public class PuntoAnimado
{
    /// <summary>
    /// Paired with the animation name so a point and the clip played there travel together.
    /// </summary>
    public Transform punto;
    public string animacion;
}
