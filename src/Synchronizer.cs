/*
 * Survives scene loads. Its FriendStart RPC marks a friend game and stores five received counts in
 * GameState.ghostAddsCounter.
 */
using UnityEngine;

public class Synchronizer : MonoBehaviour 
{
	void Start()
	{
		DontDestroyOnLoad (this);
	}

	[RPC]
	public void FriendStart(int front, int middle, int back, int wheels, int mat)
	{
		GameState.friend = true;

		GameState.ghostAddsCounter [0] = front;
		GameState.ghostAddsCounter [1] = middle;
		GameState.ghostAddsCounter [2] = back;
		GameState.ghostAddsCounter [3] = wheels;
		GameState.ghostAddsCounter [4] = mat;
	}

}
