/*
 * When the player touches this enemy's head, it starts the head-flying coroutine on the AI
 * component two levels up, just once. codEnemigo chooses which AI class is used, 1 or 2; any other
 * value does nothing.
 */
using UnityEngine;

public class En1Cabeza : MonoBehaviour {
		
	GameObject myGParent;
	public int codEnemigo = 1;
	private bool estoyVivo=true;

	void Awake(){
		// The AI component sits on the grandparent, so this object needs both a parent and a
		// grandparent when Awake runs.
		myGParent = transform.parent.gameObject.transform.parent.gameObject;
		
	}

	void OnTriggerEnter2D(Collider2D coll) {
		//Enemigo 1
		if (codEnemigo == 1) {

			//comprobar si la colisión es por la cabeza y el personaje
			if ((coll.CompareTag ("Player")) && estoyVivo)
			{			
				estoyVivo = false;
				Debug.Log("IM in 3");
				StartCoroutine(myGParent.GetComponent<IAEn1>().CabezaVolando());
				
			}
			//Enemigo 2
		}else if(codEnemigo == 2)
				if ((coll.CompareTag ("Player"))  && estoyVivo)
				{			
					estoyVivo = false;
					StartCoroutine(myGParent.GetComponent<IACondenado>().CabezaVolando());			
				}
		
	}
	
}
