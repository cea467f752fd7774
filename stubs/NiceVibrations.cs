// Stand-in for the MoreMountains NiceVibrations haptics plug-in, written for this project: there is no device, so a
// vibration is logged and counted.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static int vibrations;

        public static void Vibrate() { vibrations++; Debug.Log("[NiceVibrations] Vibrate"); }
        public static void iOSInitializeHaptics() { }
    }
}
