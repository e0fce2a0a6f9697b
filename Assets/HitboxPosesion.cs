/*
 * Unity component holding a public Enemigo reference, so other code can reach the Enemigo tied to
 * this GameObject.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
public class HitboxPosesion : MonoBehaviour
{
    public Enemigo enemigo;

}
