/*
 * Cycles three random menu cars through a spawn point. Each car waits parked in kolejka and is
 * released after a random delay of up to three seconds. When a Player-tagged car reaches this
 * trigger, it is parked at the spawn again, requeued, and the next car is released.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuTrucks : MonoBehaviour 
{
	public Transform spawnPoint;

	private Queue<GameObject> kolejka = new Queue<GameObject>(); 

	// Use this for initialization
	void Start () 
	{
		InitializeCars ();
		StartCoroutine (StartCar());
	}

	private void InitializeCars()
	{
		for(int i = 0; i < 3; ++i)
		{
			GameObject go = CarSetup.CreateRandomMenuGhost(this.spawnPoint.position, this.spawnPoint.rotation);
			this.SetActive(go, false);
			this.kolejka.Enqueue(go);
		}
	}

	IEnumerator StartCar()
	{
		yield return new WaitForSeconds(Random.Range(0f, 3f));
		GameObject car = kolejka.Dequeue ();
		this.SetActive (car, true);
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Player"))
		{
			this.SetActive(col.gameObject, false);
			col.transform.position = this.spawnPoint.position;
			col.transform.rotation = this.spawnPoint.rotation;
			this.kolejka.Enqueue(col.gameObject);
			StartCoroutine(StartCar());
		}
	}

	/// <summary>
	/// Parks a car by making all its rigidbodies kinematic and all its colliders triggers, so it
	/// neither moves under physics nor collides; passing true reverses both.
	/// </summary>
	void SetActive(GameObject go, bool active)
	{
		Rigidbody[] rigidbodies = go.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody r in rigidbodies)
		{
			r.isKinematic = !active;
		}
		Collider[] colliders = go.GetComponentsInChildren<Collider>();
		foreach(Collider c in colliders)
		{
			c.isTrigger = !active;
		}
	}
}
