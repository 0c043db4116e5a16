/*
 * Shows a button captioned with inputURL that opens the on-screen URL keyboard prefilled with that
 * text, labels the same text below it, and appends "a" on each A press.
 */
using System;
using UnityEngine;

[Serializable]
public class NewBehaviourScript11 : MonoBehaviour
{
    public NewBehaviourScript11()
    {
        inputURL = "http://www.unity3d.com";
        inputURL2 = string.Empty;
    }

    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(0, 300, 200, 32), inputURL))
            keyboard = TouchScreenKeyboard.Open(inputURL, TouchScreenKeyboardType.URL);
        GUI.Label(new Rect(0, 370, 40, 20), inputURL);
    }

    public string inputURL;
    public string inputURL2;
    private TouchScreenKeyboard keyboard;

    public virtual void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so each press adds exactly one
        // character.
        if (Input.GetKeyDown(KeyCode.A)) inputURL += "a";
    }
}
