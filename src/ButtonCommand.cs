using System;
using UnityEngine;

public class ButtonCommand : MonoBehaviour {
    public string button;
    public Action<string> Niu_ButtonDown;
    public Action<string> Niu_ButtonUp;
}
