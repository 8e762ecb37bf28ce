/*
 * Once, at Awake, adds the first child exSpriteFont's text to ClickTest.instance.textList unless
 * it is already listed; ClickTest's Awake must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextWork : MonoBehaviour
{
    public static List<string> textList;
    // Use this for initialization
    void Awake()
    {
        exSpriteFont label = GetComponentInChildren<exSpriteFont>();
        string str = label.text;
        print("检测到字符：" + str);
        if (!ClickTest.instance.textList.Contains(str)) ClickTest.instance.textList.Add(str);
    }
	
}
