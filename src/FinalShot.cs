/*
 * Moves the wskazowka transform up by a given height with constant deceleration a once Shot is
 * called, then disables itself when the speed reaches zero.
 */
using UnityEngine;

public class FinalShot : MonoBehaviour
{
    public Transform wskazowka;
    float h, v, t;
    public float a = 20;
    
    void Awake()
    {
        // The component stays off until Shot sets the speed, so FixedUpdate does not run before
        // then.
        enabled = false;
    }

	void FixedUpdate () 
    {
        if (v > 0)
        {
            v -= Time.fixedDeltaTime * a;
            wskazowka.Translate(Vector3.up * v * Time.fixedDeltaTime);
        }
        else
        {
            enabled = false;
        }
	}

    public void Shot(float height)
    {
        h = height;
        // From h = a·t²/2: with height 40 and a = 20, t = 2 s and v = 40, so the speed drops to
        // zero after about 2 s, having covered about 40 units.
        t = Mathf.Sqrt(2 * h / a);          //maksymalny czas lotu tarczy
        v = a * t;                          //predkosc poczatkowa
        enabled = true;
    }
}
