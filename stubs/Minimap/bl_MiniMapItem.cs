// Stand-in for the minimap asset's map marker of an object.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>Removes the marker from the map.</summary>
    public void DestroyItem(bool inmediate)
    {
        System.Console.WriteLine("[minimap] " + name + " marker removed");
        Destroy(this);
    }
}
