// Stand-in for NGUI, the UI library, which can't be had here: the members the project calls.
// A label prints its new text, so that the screen can be read from the output.
using System;
using UnityEngine;

public static class NGUITools
{
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            SetLayer(go.transform.GetChild(i).gameObject, layer);
        }
    }

    public static void RemoveComponent<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component != null)
        {
            UnityEngine.Object.DestroyImmediate(component);
        }
    }
}

public class UITexture : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
    private string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set
        {
            if (value != mText)
            {
                mText = value;
                Console.WriteLine("[" + gameObject.name + "] " + value);
            }
        }
    }
}
