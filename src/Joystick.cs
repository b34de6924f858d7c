using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick: while dragged, the direction from the stick to the pointer; zero once released.
/// </summary>
public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler {

	private Vector2 estadoJoystick = Vector2.zero;

	public Vector2 GetEstadoJoystick(){
		return estadoJoystick;
	}

	public void OnDrag(PointerEventData eventData){
		estadoJoystick = (eventData.position - (Vector2)transform.position).normalized;
	}

	public void OnPointerUp(PointerEventData eventData){
		estadoJoystick = Vector2.zero;
	}
}
