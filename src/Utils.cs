using System;
using UnityEngine;

public static class Utils
{
    public static T FirstAncestorOfType<T>(GameObject gameObject) where T : class
    {
        for (var transform = gameObject.transform; transform != null; transform = transform.parent)
        {
            var component = transform.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }

    public static void turnAToB(Transform a, Vector3 b, float t)
    {
        a.rotation = Quaternion.Lerp(a.rotation, Quaternion.LookRotation(b - a.position), t);
    }

    public static DateTime createDateTime(float seconds)
    {
        return DateTime.MinValue.AddSeconds(seconds);
    }
}
