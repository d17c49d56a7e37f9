// Stand-in for the weapon system asset's WeaponController: launching prints the shot.
using UnityEngine;

namespace HWRWeaponSystem
{
    public class WeaponController : MonoBehaviour
    {
        public void LaunchWeapon()
        {
            System.Console.WriteLine("[weapon] " + name + " launches");
        }
    }
}
