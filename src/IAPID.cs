/*
 * Product identifiers with explicit values: None at 0, Screws 1-4, Coins 5-8, and FullUpgrade1-12
 * at 9-20, so that FullUpgradeN has the value N + 8.
 */
using UnityEngine;

public enum IAPID {

	None = 0,
	Screws1 = 1,
	Screws2 = 2,
	Screws3 = 3,
	Screws4 = 4,
	Coins1 = 5,
	Coins2 = 6,
	Coins3 = 7,
	Coins4 = 8,
	FullUpgrade1 = 9,
	FullUpgrade2 = 10,
	FullUpgrade3 = 11,
	FullUpgrade4 = 12,
	FullUpgrade5 = 13,
	FullUpgrade6 = 14,
	FullUpgrade7 = 15,
	FullUpgrade8 = 16,
	FullUpgrade9 = 17,
	FullUpgrade10 = 18,
	FullUpgrade11 = 19,
	FullUpgrade12 = 20

}
