/*
 * Profile flags numbered implicitly from 0; Total equals the flag count, five.
 */
using UnityEngine;

public enum ProfileFlags {
    TutorialNitroShown,
    TutorialJumpShown,
    TutorialFlyShown,
    TutorialJetpackShown,
    NitroInfoShown,
    Total
}
