using UnityEngine.InputSystem;

/// <summary>
/// The player's input actions, as the Input System generates them from the PlayerInput asset. The
/// Default map binds each action to one key.
/// </summary>
public class PlayerInput
{
    public readonly DefaultActions Default = new DefaultActions();

    public class DefaultActions
    {
        public readonly InputAction CambiarForma = new InputAction("CambiarForma", binding: "<Keyboard>/e");

        // Sus eventos performed llegan a AtaqueCuerpoACuerpo.OnAtacar y DisparoJugador.Ondisparar
        public readonly InputAction Atacar = new InputAction("Atacar", binding: "<Keyboard>/j");
        public readonly InputAction disparar = new InputAction("disparar", binding: "<Keyboard>/k");
    }
}
