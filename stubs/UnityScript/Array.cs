// Small working replacement of UnityScript's dynamic array (UnityScript.Lang.Array) and of
// Boo.Lang.Runtime.RuntimeServices, written from their callers in the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    /// <summary>
    /// Only the members below are given; UnityScript's Array also offers Push, Pop, Join, Concat
    /// and Clear.
    /// </summary>
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public Array() { }
        public Array(int length) { for (int i = 0; i < length; i++) items.Add(null); }

        public int length => items.Count;
        public object this[int index] { get => items[index]; set => items[index] = value; }
        public void Add(object value) => items.Add(value);
        public void Unshift(object value) => items.Insert(0, value);
        public object Shift()
        {
            object first = items[0];
            items.RemoveAt(0);
            return first;
        }
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void Sort() => items.Sort(Comparer<object>.Default);
        public void Reverse() => items.Reverse();
        public System.Array ToBuiltin(Type type)
        {
            System.Array a = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
            return a;
        }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool ToBool(object value) => value switch
        {
            null => false,
            bool b => b,
            UnityEngine.Object o => o,
            string s => s.Length > 0,
            IConvertible n => Convert.ToDouble(n) != 0,
            _ => true,
        };

        public static object Coerce(object value, Type toType)
        {
            if (value is UnityScript.Lang.Array a && toType.IsArray) return a.ToBuiltin(toType.GetElementType());
            return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }
    }
}
