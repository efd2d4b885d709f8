/*
 * Hands walec over to physics when the car body enters its trigger; LoadOnCheckpoint makes it
 * kinematic again at its start position.
 */
using UnityEngine;

public class WalecStart : MonoBehaviour
{
    public Rigidbody walec;
    Vector3 startPos;

    void Start()
    {
        startPos = walec.position;
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Player"))
        {
            walec.isKinematic = false;
        }
    }


    void LoadOnCheckpoint()
    {
        walec.isKinematic = true;
        walec.position = startPos;
    }
}
