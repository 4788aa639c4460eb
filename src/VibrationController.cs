/*
 * Component that starts and stops iOS haptics through NiceVibrations and offers one Shake call. It
 * exposes itself as a static instance.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;
public class VibrationController : MonoBehaviour
{
    
    public static VibrationController instance { get; private set;}
    public void Awake()
    {
        // Each Awake overwrites this, so with several copies the last one to wake is the one
        // reached.
        instance = this;
        MMVibrationManager.iOSInitializeHaptics();
    }
    
    protected void OnDestroy()
    {
        // when the manager gets destroyed
        MMVibrationManager.iOSReleaseHaptics();
    }
    public void Shake()
    {
        MMVibrationManager.Vibrate();
    }

   
}
