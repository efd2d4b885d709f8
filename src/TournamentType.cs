/*
 * Tournament kinds with implicit values: Unknown at 0, then Snail and Bird.
 */
using UnityEngine;

public enum TournamentType {

	Unknown,

	Snail,
	Bird

}
