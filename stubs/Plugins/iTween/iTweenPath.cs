// Stand-in for the iTween plugin's iTweenPath: a named path of nodes drawn on a scene object;
// enabled paths are found by name (any case) with GetPath.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable()
    {
        paths[pathName.ToLower()] = this;
    }

    void OnDisable()
    {
        iTweenPath found;
        if (paths.TryGetValue(pathName.ToLower(), out found) && found == this)
        {
            paths.Remove(pathName.ToLower());
        }
    }

    /// <summary>
    /// A copy of the nodes of the path with that name, or null when there is none.
    /// </summary>
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath found;
        if (paths.TryGetValue(requestedName.ToLower(), out found))
        {
            return found.nodes.ToArray();
        }
        Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
        return null;
    }
}
