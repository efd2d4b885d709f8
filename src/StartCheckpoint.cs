/*
 * Sets GameState.checkpoint to this object's y and z with x forced to zero, on Awake and whenever
 * RestartCheckpoint is called.
 */
using UnityEngine;



public class StartCheckpoint : MonoBehaviour
{
    void Awake()
    {
        RestartCheckpoint();
    }

    public void RestartCheckpoint()
    {
        GameState.checkpoint = new Vector3(0, transform.position.y, transform.position.z);
    }
}
