/*
 * Pushes a new egg downward, turns off collisions between layers 10 and 11 for one second, and
 * destroys the egg after ten seconds.
 */
using UnityEngine;

public class HuevoNuevo : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        //Lanzar hacia abajo
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector3(0, -1, 0), ForceMode2D.Impulse);

    }

    void Start()
    {
        
        // Global layer setting, so it affects every object on these layers.
        Physics2D.IgnoreLayerCollision(10, 11, true);
        Invoke("HuevosTangibles",1);
        Invoke("DestruirHuevo", 10);
    }

    void DestruirHuevo()
    {
        Destroy(gameObject);
    }

    void HuevosTangibles()
    {
        Physics2D.IgnoreLayerCollision(10, 11, false);
    }
}
