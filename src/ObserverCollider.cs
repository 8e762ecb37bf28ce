using System;
using UnityEngine;

/// <summary>
/// Passes touches on its collider to its observers.
/// </summary>
public class ObserverCollider : MonoBehaviour {
    public event Action<ObserverTouch> TouchDown;
    public event Action<ObserverTouch> TouchUp;

    public void OnTouchDown(ObserverTouch touch) {
        if (TouchDown != null) TouchDown(touch);
    }

    public void OnTouchUp(ObserverTouch touch) {
        if (TouchUp != null) TouchUp(touch);
    }
}
