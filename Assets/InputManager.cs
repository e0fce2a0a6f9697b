/*
 * Exposes one static PlayerInput field that belongs to the class rather than to any instance, so
 * any script can read or assign it.
 */
using UnityEngine;
using UnityEngine.InputSystem;
public class InputManager : MonoBehaviour 
{
   public static PlayerInput Input;
}
