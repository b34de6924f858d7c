using UnityEngine;

/// <summary>
/// Score shared by every scene, shown on this object's text each frame.
/// </summary>
public class Puntuacion : MonoBehaviour {

	public static int totalPuntos = 0;

	private TextMesh texto;

	void Awake () {
		texto = GetComponent<TextMesh> ();
	}

	void Update () {
		texto.text = totalPuntos.ToString ();
	}
}
