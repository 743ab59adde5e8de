/*
 * Passes a haptic type straight to MMVibrationManager.Haptic.
 */
using MoreMountains.NiceVibrations;

//! 振動
public static class UtilityVibrate
{
    //! 振動させる
    public static void Vibrate(HapticTypes type_)
    {
        MMVibrationManager.Haptic(type_);
    }
}
