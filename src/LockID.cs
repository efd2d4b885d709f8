/*
 * Lock identifiers: None at 0, Car1-10 at 1-10, JobsPack1-7 at 11-17, and Total at 18, which
 * equals the number of members before it.
 */
using UnityEngine;

public enum LockID {

    None = 0,
    Car1 = 1,
    Car2 = 2,
    Car3 = 3,
    Car4 = 4,
    Car5 = 5,
    Car6 = 6,
    Car7 = 7,
    Car8 = 8,
    Car9 = 9,
    Car10 = 10,
    JobsPack1 = 11,
    JobsPack2 = 12,
    JobsPack3 = 13,
    JobsPack4 = 14,
    JobsPack5 = 15,
    JobsPack6 = 16,
    JobsPack7 = 17,
    Total = 18
}
