/*
 * Unity component storing an AudioClip, an integer valor and a GameManager reference as public
 * fields, with no methods of its own.
 */
using UnityEngine;
using TMPro;

public class coin : MonoBehaviour
{
    public AudioClip coinSFX;
    public int valor;
    public GameManager gameManager;
}
