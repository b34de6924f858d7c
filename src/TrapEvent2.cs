using UnityEngine;

/// <summary>
/// Hands the trap of level 1.2 (EveNv1_2.onTrap2) on as finTrap2 while enabled.
/// </summary>
public class TrapEvent2 : MonoBehaviour {

	public delegate void EventoTrap2();
	public static event EventoTrap2 finTrap2;

	void OnEnable () {
		EveNv1_2.onTrap2 += FinTrap2;
	}

	void OnDisable () {
		EveNv1_2.onTrap2 -= FinTrap2;
	}

	void FinTrap2(){
		if (finTrap2 != null)
			finTrap2 ();
	}
}
