// Stand-in for the minimap asset's compass: it follows Target.
using UnityEngine;

public class bl_MMCompass : MonoBehaviour
{
    public Transform Target;
}
