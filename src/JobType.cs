/*
 * Job kinds with explicit values 0 to 7, where None is 0.
 */
using UnityEngine;

public enum JobType {
	
	None = 0,
	TimeTrial = 1,
	Race = 2,
	Collect = 3,
	Trick = 4,
	Trick2 = 5,
	NoDeath = 6,
    Torunament = 7

}
