// Stand-in for the waypoint mover asset's splineMove: no path is followed; Stop prints the halt.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public void Stop()
        {
            System.Console.WriteLine("[mover] " + name + " stops");
        }
    }
}
