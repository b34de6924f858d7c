/*
 * On the player entering this trigger, raises the static toggleNaranja event if anything
 * subscribes, then destroys itself.
 */
using UnityEngine;
public class Activar : MonoBehaviour
{
    public delegate void EventoActivarToggle();
    public static event EventoActivarToggle toggleNaranja;
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            if (toggleNaranja != null) toggleNaranja();
            Destroy(gameObject);
        }

    }

}
