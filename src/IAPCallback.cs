/*
 * Callback delegate that receives an IAPID together with a success flag.
 */
using UnityEngine;

public delegate void IAPCallback(IAPID iapID, bool success);
