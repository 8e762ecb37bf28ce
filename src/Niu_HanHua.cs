/*
 * Scans active descendants that have an enabled exSpriteFont. Each text that TryTranslate
 * recognises gets a child copy of the first TextMesh template with the translated text, and the
 * original font is disabled. Runs at Start and again whenever the static HanHuaEvent is invoked;
 * OnDestroy removes the handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class Niu_HanHua : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every instance, so one invocation rescans all of them.
    /// </summary>
    public static System.Action HanHuaEvent;
    public List<GameObject> Niu_TextMesh;

    private void OnDestroy()
    {
        HanHuaEvent -= TextWork2;
    }

    void Start()
    {
        TextWork2();
        HanHuaEvent += TextWork2;
    }
    public void TextWork2()
    {
        int count = 0;
        int HanHuaCount = 0;
        print("遍历场景物体");
        Transform[] transforms = GetComponentsInChildren<Transform>();
        foreach (Transform t in transforms)
        {
            // Fonts disabled by an earlier pass fail this test, so rescans do not translate them
            // twice.
            if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<exSpriteFont>() && t.gameObject.GetComponent<exSpriteFont>().enabled)
            {
                string str = t.gameObject.GetComponent<exSpriteFont>().text;
                // The template list must hold at least one element.
                GameObject go = Niu_TextMesh[0];
                count++;
                // Letters only, so "DRIVE" passes while "GO!" fails on '!'.
                if (IsAllChar(str))
                {
                    // Skips objects whose first child's name contains the marker text.
                    if (t.GetComponentsInChildren<Transform>(true).Length > 1 && t.GetChild(0).name.Contains("未汉化")) continue;
                    if (TryTranslate(ref str, ref go))
                    {
                        HanHuaCount++;
                        Debug.LogError("找到未汉化对象并已汉化：" + t.gameObject.name + "\n译文：" + str + "\n原文：" + t.gameObject.GetComponent<exSpriteFont>().text);
                        GameObject go2 = Instantiate(go, t.gameObject.transform);
                        go2.name = "New Text";
                        go2.GetComponent<TextMesh>().text = str;
                        t.gameObject.GetComponent<exSpriteFont>().enabled = false;
                        go2.transform.SetParent(t.gameObject.transform);
                    }
                }
            }
        }
        // The first number counts every candidate, including skipped and unmatched ones.
        Debug.LogError("遍历结束，共找到 " + count + " 个未汉化对象，\n已动态汉化" + HanHuaCount + "个，剩余" + (count - HanHuaCount) + "个未汉化。");
    }
    public static bool IsAllChar(string text)
    {
        foreach (char c in text.ToCharArray())
        {
            if (!System.Char.IsLetter(c))
                return false;
        }
        return true;
    }
    /// <summary>
    /// Only "DRIVE" is recognised; it sets the text and picks the first template.
    /// </summary>
    bool TryTranslate(ref string str, ref GameObject template)
    {
        switch (str)
        {
            case "DRIVE":
                str = "驾驶";
                template = Niu_TextMesh[0];
                return true;
            default:
                return false;
        }
    }
}
