/*
 * Looks up a named camera path on the first CameraIntro found in the scene and unpacks its
 * waypoints into three parallel arrays of positions, look targets and move times. Returns false
 * and leaves the arrays unchanged when no CameraIntro exists or no path matches the id.
 */
using UnityEngine;

public class CameraIntro : MonoBehaviour 
{
    public CameraPath[] paths = new CameraPath[0];

    public static bool GetPath (string pathID, ref Vector3[] positions, ref Vector3[] targets, ref float[] moveTimes)
    {
        CameraIntro intro = FindObjectOfType (typeof (CameraIntro)) as CameraIntro;
        if (intro == null)
            return false;
        
        CameraPath path = null;
        foreach (CameraPath p in intro.paths) {
            // The first path with a matching id wins, and later duplicates are ignored.
            if (p.id == pathID) {
                path = p;
                break;
            }
        }
        if (path == null)
            return false;
        
        positions = new Vector3[path.waypoints.Length];
        targets = new Vector3[path.waypoints.Length];
        moveTimes = new float [path.waypoints.Length];
        int i = 0;
        foreach (CameraWaypoint waypoint in path.waypoints) {
            positions[i] = waypoint.Position;
            targets[i] = waypoint.Target;
            moveTimes[i++] = waypoint.MoveTime;
        }
        
        return true;
    }
}
