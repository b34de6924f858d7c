using UnityEngine;
using UnityEngine.UI;

public class BotonSaltar : MonoBehaviour
{

    private Button btn;

    // Use this for initialization
    void Start()
    {
        btn = this.gameObject.GetComponent<Button>();
    }

    /// <summary>
    /// Always true, whatever the button's state.
    /// </summary>
    public bool GetSaltando()
    {
        return true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
