using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy 1: its head (En1Cabeza) starts CabezaVolando, which kills it for points.
/// </summary>
public class IAEn1 : MonoBehaviour {

	private Animator animator;

	void Awake () {
		animator = GetComponent<Animator> ();
	}

	public IEnumerator CabezaVolando(){
		animator.SetBool ("muerte", true);
		yield return new WaitForSeconds (0.5f);
		Puntuacion.totalPuntos += GlobalStatus.puntuacionEn1;
		Destroy (gameObject);
	}
}
