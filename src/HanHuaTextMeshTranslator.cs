/*
 * Each frame copies the exSpriteFont text into this object's TextMesh, swapping four fixed English
 * prompts for Chinese and passing other text through unchanged; the source font is disabled at
 * Start.
 */
using UnityEngine;

public class HanHuaTextMeshTranslator : MonoBehaviour {
    exSpriteFont en;
    TextMesh cn;
    // Use this for initialization
    void Start () {
        // Also checks this object before its parents.
        en = GetComponentInParent<exSpriteFont>();
        cn = GetComponent<TextMesh>();
        en.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        cn.text = TranslateText(en.text);
    }
    public string TranslateText(string en)
    {
        switch (en)
        {
            case "GO!":
                return "出发!";
            case "WAIT!":
                return "等等!";
            case "STOP!":
                return "停下!";
            case "TURN AROUND!":
                return "转过来!";
            default:
                return en;
        }
    }
    /// <summary>
    /// Returns true for an empty string.
    /// </summary>
    public static bool IsAllChar(string text)
    {
        foreach (char c in text.ToCharArray())
        {
            if (!System.Char.IsLetter(c))
                return false;
        }
        return true;
    }
}
