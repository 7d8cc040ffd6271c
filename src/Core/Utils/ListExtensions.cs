/*
 * Shuffles a list in place, walking from the back, and picks a random element; Unity's integer
 * Range excludes its upper bound.
 */
using System.Collections.Generic;

namespace Core.Utils
{
    /// <summary>
    /// Random picks on lists, drawn from UnityEngine.Random.
    /// </summary>
    public static class ListExtensions
    {
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                // The bound i + 1 lets j equal i, so an element can stay where it is.
                int j = UnityEngine.Random.Range(0, i + 1);
                T temp = list[i];
                list[i] = list[j];
                list[j] = temp;
            }
        }

        public static T GetRandom<T>(this IList<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
