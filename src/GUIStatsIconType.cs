/*
 * Icon kinds for statistics display, numbered explicitly from Unknown at 0 to TimeLeft at 16,
 * covering finished jobs, collected items, tournaments, tricks and time left.
 */
using UnityEngine;

public enum GUIStatsIconType {

    Unknown = 0,

    FinishedTimeTrial = 1,
    FinishedRace = 2,
    FinishedCollect = 3,
    FinishedTrick = 4,
    FinishedNoDeath = 5,
    CollectedChicken = 6,
    CollectedDwarf = 7,
    CollectedScrews = 8,
    TournamentSnail = 9,
    TournamentBird = 10,
    TrickAir = 11,
    TrickFrontFlip = 12,
    TrickBackFlip = 13,
    TrickWheelyFront = 14,
    TrickWheelyBack = 15,
    TimeLeft = 16

}
