/*
 * Unity component that stores three public AudioClip references, flash, saltar and escalar, and
 * declares no behaviour of its own.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.InputSystem;

public class MovimientoJugador10 : MonoBehaviour
{
    public AudioClip flash;
    public AudioClip saltar;
    public AudioClip escalar;
}
