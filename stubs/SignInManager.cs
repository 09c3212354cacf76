// Stand-in for the sign-in and leaderboard service (not rebuilt): nobody really signs in; posted
// scores are kept here, the best one shown as the leaderboard.
using UnityEngine;

public class SignInManager : MonoBehaviour
{
	int m_bestScore;

	public void Initialize() { Debug.Log("[SignInManager Initialize]: no sign-in service here"); }
	public void CheckSignIn() { Debug.Log("[SignInManager CheckSignIn]: not signed in"); }
	public void AutoSignIn() { Debug.Log("[SignInManager AutoSignIn]: not signed in"); }

	public void PostScore(int score)
	{
		if(score > m_bestScore)
			m_bestScore = score;
	}

	public void DisplayLeaderboard()
	{
		Debug.Log("[SignInManager DisplayLeaderboard]: best score " + m_bestScore);
	}
}
