/*
 * On player entry, if EnterBubble has subscribers, plays its sound, then after half a second
 * raises EnterBubble and destroys itself.
 */
using UnityEngine;

public class BurbujaEnter : MonoBehaviour
{

    public delegate void Bubble();
    public static event Bubble EnterBubble;

    private void GoIn()
    {
        EnterBubble();
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.CompareTag("Player") && (EnterBubble != null))
        {
            GetComponent<AudioSource>().Play();
            Invoke("GoIn", 0.5f);
        }
    }

}
