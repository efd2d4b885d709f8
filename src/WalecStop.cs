/*
 * Freezes walec as kinematic when an object tagged Walec or Walec_dobry enters.
 */
using UnityEngine;

public class WalecStop : MonoBehaviour {
    public Rigidbody walec;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Walec") || col.CompareTag("Walec_dobry"))
        {
            walec.isKinematic = true;
        }
    }
}
