// Stand-in for ex2D's sprite-font label (outside code): only the text that the game's scripts read.
using UnityEngine;

public class exSpriteFont : MonoBehaviour {
	public string text;
}
