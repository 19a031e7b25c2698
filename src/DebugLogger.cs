/*
 * Writes to the Unity log, but only in builds compiled for the editor.
 */
using UnityEngine;

public static class DebugLogger
{
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Log(object o)
    {
        Debug.Log(o);
    }
}
