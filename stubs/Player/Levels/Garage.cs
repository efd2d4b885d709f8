// Stand-in for the scene file of the level menu_garaz: the garage, where cars are picked, unlocked, upgraded and designed.
using System.Collections.Generic;
using UnityEngine;

namespace PlayerHost
{
	static class GarageLevel
	{
		/// <summary>
		/// GUIShop and CarsScroll share one object; the car stands on the platform, which the
		/// scroll also turns, and the nitro prop slides in on the upgrade screen. The camera comes
		/// after GUIShop, whose Start sets its target.
		/// </summary>
		[Level("menu_garaz", 4)]
		static void Build()
		{
			Game.AddGameManager();
			Game.AddGUI();

			GameObject garage = new GameObject("Garage");
			GUIShop shop = garage.AddComponent<GUIShop>();
			List<string> presets = new List<string> { "shop_toolbar", "select_car", "repair_refill", "car_design" };
			// The part icons of each car.
			foreach (CarInfo car in Game.Data.carsInfo)
			{
				presets.Add("car_0" + car.carNumber);
			}
			shop.presets = presets.ToArray();

			CarsScroll scroll = garage.AddComponent<CarsScroll>();
			Transform platform = new GameObject("CarPlatform").transform;
			scroll.carsPositionTransform = platform;
			scroll.transformToRotate = platform;
			GameObject nitro = new GameObject("Nitro");
			nitro.transform.position = new Vector3(0f, 1f, 3f);
			nitro.AddComponent<MeshRenderer>();
			scroll.nitro = nitro.transform;

			Game.AddCamera();
		}
	}
}
