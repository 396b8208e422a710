using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace VRPlayer.Tests
{
    /// <summary>
    /// Plays the scene's part for a component: fills its unset inspector fields (public or
    /// [SerializeField]) with new objects of their types, one per type, filled the same way, under
    /// one root that is then activated. A test builds its component on an inactive object, calls
    /// Fill, sets what it checks, then activates it.
    /// </summary>
    public static class SceneParts
    {
        public static T Fill<T>(T component) where T : Component
        {
            var made = new Dictionary<Type, object> { { component.GetType(), component } };
            var root = new GameObject("Scene parts");
            root.SetActive(false);
            FillFields(component, root.transform, made);
            root.SetActive(true);
            return component;
        }

        private static void FillFields(Component component, Transform root, Dictionary<Type, object> made)
        {
            for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool inspector = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (!inspector || field.GetValue(component) is UnityEngine.Object existing && existing != null)
                    {
                        continue;
                    }
                    object part = Make(field.FieldType, root, made);
                    if (part != null)
                    {
                        field.SetValue(component, part);
                    }
                }
            }
        }

        private static object Make(Type type, Transform root, Dictionary<Type, object> made)
        {
            if (made.TryGetValue(type, out object part))
            {
                return part;
            }
            if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract))
            {
                return null;
            }
            var go = new GameObject(type.Name);
            go.transform.SetParent(root, false);
            if (type == typeof(GameObject))
            {
                part = go;
            }
            else
            {
                part = type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
            }
            made[type] = part;
            if (part is MonoBehaviour behaviour)
            {
                FillFields(behaviour, root, made);
            }
            return part;
        }
    }
}
