// Stand-in for the minimap asset's map: it follows m_Target.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
