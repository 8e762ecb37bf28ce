using UnityEngine;

public class Pedal : MonoBehaviour {
}
