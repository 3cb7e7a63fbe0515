/*
 * Static helpers that report whether the device has a network connection and whether the first
 * touch on screen lies outside UI elements.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DravodexUtils
{
    public static bool IsInternetReachable()
    {
        return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
    }

    public static bool isNotTouchedOverGUI()
    {
        // Stays false when there are no touches, so "no touch" and "touch over UI" give the same
        // answer. Only the first touch is checked.
        bool notTouchedOverGUI = false;
        if (Input.touches.Length > 0)
        {
            Touch touch = Input.touches[0];
            notTouchedOverGUI = !EventSystem.current.IsPointerOverGameObject(touch.fingerId);
        }

        return notTouchedOverGUI;
    }


}
