using UnityEngine;

public class HidPanel : MonoBehaviour {
    public static System.Action ShowPanelEvent;
}
