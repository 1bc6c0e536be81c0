/*
 * Adds a list extension that returns a random element; Unity's integer Random.Range excludes its
 * upper bound.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL_Prototype
{
    public static class Utils
    {
        public static T GetRandomElement<T>(this List<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }
    }
}
