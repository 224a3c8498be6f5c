// Host helper: fills a component's empty UI references with fresh placeholder children.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a component's empty public references by reflection: each public instance field whose
/// type, or array element type, is in kinds gets a new child object made under the component,
/// stored directly or as a one-element array. Make returns that object, its transform or a
/// component added to it.
/// </summary>
public static class Ui
{
    static readonly Type[] kinds = { typeof(GameObject), typeof(Transform), typeof(TextMeshProUGUI), typeof(TextMeshPro), typeof(Slider), typeof(Toggle), typeof(Image), typeof(TMP_Dropdown), typeof(SpriteRenderer), typeof(AudioSource), typeof(Animator) };

    public static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (Array.IndexOf(kinds, t) >= 0)
            {
                object v = f.GetValue(c);
                // The second test also catches destroyed Unity objects, which compare equal to
                // null while the reference itself is not null.
                if (v == null || (v is UnityEngine.Object o && o == null))
                {
                    f.SetValue(c, Make(t, f.Name, c.transform));
                }
            }
            else if (t.IsArray && Array.IndexOf(kinds, t.GetElementType()) >= 0)
            {
                Array a = (Array)f.GetValue(c);
                // Arrays that already hold entries are left alone, even if some of those entries
                // are null.
                if (a == null || a.Length == 0)
                {
                    Array n = Array.CreateInstance(t.GetElementType(), 1);
                    n.SetValue(Make(t.GetElementType(), f.Name, c.transform), 0);
                    f.SetValue(c, n);
                }
            }
        }
        return c;
    }

    static object Make(Type t, string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        if (t == typeof(GameObject))
        {
            return go;
        }
        if (t == typeof(Transform))
        {
            return go.transform;
        }
        return go.AddComponent(t);
    }
}
