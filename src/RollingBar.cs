/*
 * Arranges a set of prefab instances around a pivot child and turns that pivot about its vertical
 * axis like a carousel, one item per 64-degree step. Init builds the ring and must run before any
 * other call. Rotate follows drag input within the angle limits, while Grab picks a step and
 * FixedUpdate eases the pivot onto it. GetIndex maps the pivot angle back to an item.
 */
using UnityEngine;

public class RollingBar:MonoBehaviour
{
    int maxRot;
    int prefs;
    /// <summary>
    /// Drag distance per degree of turn; this is integer division, so a 1000-pixel-wide screen
    /// gives 15.
    /// </summary>
    float xMove = Screen.width / 64;
    Transform[] tran;
    public bool grab = false;
    int destRot = 0;
    bool rightRot = false;
    Transform circle;
    int actualPosition = 0;

    public void Init(Transform[] prefabs, Vector3 startPos, Vector3 startRot)
    {
        tran = new Transform[prefabs.Length];
        GameObject g = new GameObject("roller center");
        circle = g.transform;
        circle.parent = transform;
        circle.localPosition = Vector3.zero;
        circle.localEulerAngles = Vector3.zero;
        tran[0] = (Instantiate(prefabs[0]) as Transform);
        tran[0].parent = g.transform;
        tran[0].localPosition = startPos;
        tran[0].localEulerAngles = startRot;
        Vector3 pos = tran[0].position;
        // The first item's world position is kept while the pivot turns to 20 degrees, so that
        // item sits at step 0.
        circle.localEulerAngles = new Vector3(0, 20, 0);
        tran[0].position = pos;
        prefs = prefabs.Length;
        for (int i = 1; i < prefs; i++)
        {
            // Each further item is placed at the same world spot after another 64-degree turn, so
            // pivot angle 20 + 64 * i brings item i there.
            circle.Rotate(new Vector3(0, 64, 0));
            tran[i] = (Instantiate(prefabs[i]) as Transform);
            tran[i].parent = g.transform;
            tran[i].localEulerAngles = new Vector3(startRot.x, startRot.y - 64 * i, startRot.z);
            tran[i].position = pos;
        }
        foreach (Transform x in tran)
        {
            x.gameObject.AddComponent<MenuRotation>();
        }
        // With three prefabs the pivot ends at 148 degrees, giving an upper limit of 158.
        maxRot = (int)circle.localEulerAngles.y + 10;
        SetActive(false);
    }
    public void SetActive(bool active) { circle.gameObject.SetActiveRecursively(active); }
    public void Rotate(float move)
    {
        move /= xMove;
        float pos = circle.localEulerAngles.y;
        float tempPos = pos + move;
        if (tempPos < 10) tempPos = 10;
        if (tempPos > maxRot) tempPos = maxRot;
        circle.localEulerAngles = new Vector3(0, tempPos, 0);
    }
    public void Grab(int index)
    {
        // A jump of more than one step, or a target outside 10..maxRot, keeps the current item.
        if (Mathf.Abs(index - GetIndex()) > 1) index = GetIndex();
        int dest = index * 64 + 20;
        if (dest > maxRot || dest < 10) { index = GetIndex(); dest = index * 64 + 20; }
        actualPosition = index;
        grab = true;
        destRot = dest;
        if (circle.localEulerAngles.y > destRot) rightRot = true;
        else rightRot = false;
    }
    void FixedUpdate()
    {
        if (grab && !rightRot) if (circle.localEulerAngles.y + 1 < destRot)
            {
                // Within 4 degrees the pivot snaps to the target instead of turning 120 degrees
                // per second.
                if ((float)destRot - circle.localEulerAngles.y < 4)
                {
                    circle.localEulerAngles = new Vector3(0, (float)destRot, 0);
                    return;
                }
                circle.Rotate(0, 120 * Time.fixedDeltaTime, 0);
                return;
            }
        if (grab && rightRot) if (circle.localEulerAngles.y - 1 > destRot)
            {
                if (circle.localEulerAngles.y - (float)destRot < 4)
                {
                    circle.localEulerAngles = new Vector3(0, (float)destRot, 0);
                    return;
                }
                circle.Rotate(0, -120 * Time.fixedDeltaTime, 0);
                return;
            }
        // Reached only within 1 degree of the target.
        if (grab) grab = false;
    }
    /// <summary>
    /// Truncating (y + 10) / 64 gives each item the range around its step angle; y = 84 gives 1.
    /// </summary>
    public int GetIndex() { if (grab) return actualPosition; else return (int)((circle.localEulerAngles.y + 10) / 64); }
    public int GetCount() { return tran.Length; }
    public Transform GetTran() { return tran[GetIndex()]; }
}
