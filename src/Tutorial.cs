/*
 * Ten tutorial steps numbered 0 to 9, then DONE at 10.
 */
using UnityEngine;

public enum Tutorial {
	
    STEP_01,
    STEP_02,
    STEP_03,
    STEP_04,
    STEP_05,
    STEP_06,
    STEP_07,
    STEP_08,
    STEP_09,
    STEP_10,
    DONE

}
