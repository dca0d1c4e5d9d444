/*
 * Converts between Haxe runtime values and .NET collections, using haxe.root.Reflect to read and
 * set fields on Haxe dynamic objects. ToDictionary turns an object's fields into a dictionary and
 * uses ToList to unpack the field-name array. DicToDynObj goes the other way, and the ToString
 * overload formats a dictionary for display.
 */
using Rambo.Models;
using System.Collections.Generic;
using System;
using UnityEngine;
using haxe.lang;

namespace Test.StateTools
{
    public static class HaxeHelper
    {
        public static List<T> ToList<T>(haxe.root.Array array)
        {
            var result = new List<T>();
            for (var i = 0; i < array.length; ++i)
            {
                var element = array[i];
                // Strings are cast directly; any other T needs a public constructor that takes one
                // element, since Activator builds each item from it.
                if (typeof(T) == typeof(string))
                {
                    result.Add((T)element);
                }
                else
                {
                    result.Add((T)Activator.CreateInstance(typeof(T), new object[] { element }));
                }
            }
            return result;
        }

        public static DynamicObject DicToDynObj<T2>(this Dictionary<string, T2> input)
        {
            var result = new DynamicObject();
            foreach (var entry in input)
            {
                global::haxe.root.Reflect.setField(result, entry.Key, entry.Value);
            }
            return result;
        }

        public static Dictionary<string, TVal> ToDictionary<TVal>(this object input, Func<object, TVal> converter = null)
        {
            var fields = ToList<string>(haxe.root.Reflect.fields(input));
            var result = new Dictionary<string, TVal>();
            foreach (var name in fields)
            {
                if (converter != null)
                {
                    result[name] = converter(haxe.root.Reflect.field(input, name));
                }
                else
                {
                    // Without a converter, each field value is cast to TVal, which throws
                    // InvalidCastException when the stored type differs.
                    result[name] = (TVal)haxe.root.Reflect.field(input, name);
                }
            }

            return result;
        }

        public static string ToString<TKey, TVal>(this Dictionary<TKey, TVal> dic)
        {
            string result = string.Empty;
            foreach (var entry in dic)
            {
                // Each pair becomes [key: value] followed by a comma and a space, so a non-empty
                // result ends with ", " and an empty dictionary gives an empty string.
                result += string.Format("[{0}: {1}], ", entry.Key, entry.Value);
            }
            return result;
        }
    }
}
