/*
 * Records low frame rates to a per-scene text file in an FPS folder under persistentDataPath.
 * Update stores each frame's instantaneous rate. A coroutine first appends a "start" marker, then
 * every 1.5 seconds averages and clears those samples. When the average is below 45 it appends a
 * line, adding the car's z position while a gameplay exists.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LiczFps : MonoBehaviour
{
	private List<float> fpsy;

	private void Start()
	{
		this.fpsy = new List<float>();
		Application.targetFrameRate = 60;
		base.StartCoroutine(this.Licz());
	}

	private IEnumerator Licz()
	{
		string path = Application.persistentDataPath + "/FPS/";
		string filename = path + Application.loadedLevelName + ".txt";
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		if (!File.Exists(filename))
		{
			using (StreamWriter sw = File.CreateText(filename))
			{
				sw.WriteLine("start");
			}
		}
		else
		{
			using (StreamWriter sw2 = File.AppendText(filename))
			{
				sw2.WriteLine("start");
			}
		}
		for (;;)
		{
			yield return new WaitForSeconds(1.5f);
			float[] fpsArray = this.fpsy.ToArray();
			this.fpsy.Clear();
			float tmp = 0f;
			int i = 0;
			while (i < fpsArray.Length)
			{
				tmp += fpsArray[i];
				i++;
			}
			// If no frames arrived during the wait, this is 0/0, which gives NaN; NaN is not below
			// 45, so nothing is written.
			tmp /= (float)fpsArray.Length;
			if (tmp < 45f)
			{
				string text = "FPS : " + (int)tmp;
				if (GameManager.Gameplay != null)
				{
					text = text + " Car.z = " + GameManager.Car.transform.position.z;
				}
				using (StreamWriter sw3 = File.AppendText(filename))
				{
					sw3.WriteLine(text);
				}
			}
		}
	}

	private void Update()
	{
		// At 60 fps, deltaTime is about 0.0167, which gives a sample of 60.
		this.fpsy.Add(1f / Time.deltaTime);
	}
}
