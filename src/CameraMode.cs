using UnityEngine;

/// <summary>
/// An index into CameraControl.camMode; 13 and 14 are taken by the camera itself.
/// </summary>
public enum CameraMode {

	Default = 1, MenuAncle, ShopSelectCamera, ShopUpgradeCamera, ShopArgadeCamera, StatsDialog, Stop, Expose

}
