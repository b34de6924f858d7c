/*
 * Static wrappers over Unity's Social API: sign in, report a score to a board, mark an achievement
 * at 100 percent progress, and open the built-in leaderboard and achievement views. The three
 * reports only log whether they succeeded.
 */
using UnityEngine;

/// <summary>
/// Sign-in, leaderboard and achievements, through Unity's Social API.
/// </summary>
public class ManageGoogleServices : MonoBehaviour {

	public static void IniciarSesion(){
		Social.localUser.Authenticate ((bool exito) => {
			Debug.Log ("Inicio de sesion: " + exito);
		});
	}

	public static void AddScoreToLeaderboard(string idLeaderboard, int puntos){
		Social.ReportScore (puntos, idLeaderboard, (bool exito) => {
			Debug.Log ("Puntuacion enviada: " + exito);
		});
	}

	public static void UnlockAchievement(string idLogro){
		Social.ReportProgress (idLogro, 100.0f, (bool exito) => {
			Debug.Log ("Logro desbloqueado: " + exito);
		});
	}

	public static void ShowAchievementsUI(){
		Social.ShowAchievementsUI ();
	}

	public static void ShowLeaderboardsUI(){
		Social.ShowLeaderboardUI ();
	}
}
