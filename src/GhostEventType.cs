/*
 * Ghost event kinds with implicit values from NONE at 0; many members pair with a matching _STOP
 * member, such as ACC and ACC_STOP.
 */
using UnityEngine;

public enum GhostEventType {
	NONE,
	ACC,
	ACC_STOP,
	JETPACK,
	JETPACK_STOP,
	JUMP,
	FLY,
	FLY_STOP,
	ROCKET,
	ROCKET_STOP,
	NITRO,
	NITRO_STOP,
	GRASS,
	GRASS_STOP,
	SAND,
	SAND_STOP,
	REBIRTH,
	TELEPORT,
	CRYSTAL,
	CRYSTAL_STOP,
	GHOST_EVENT_TYPE,
	GAMEPLAY_FINISHED,
	FRONT_FLIP,
	BACK_FLIP
}
