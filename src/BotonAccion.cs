using UnityEngine;
using UnityEngine.UI;

public class BotonAccion : MonoBehaviour
{

    private Button btn;

    // Use this for initialization
    void Start()
    {
        // Caches the Button on this object; null if there is none.
        btn = this.gameObject.GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
