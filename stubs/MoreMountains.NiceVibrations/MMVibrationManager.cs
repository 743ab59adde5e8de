// Stand-in for the NiceVibrations package, the phone's vibration device: Haptic logs the type.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes
    {
        LightImpact,
    }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type_)
        {
            Debug.Log("Haptic: " + type_);
        }
    }
}
