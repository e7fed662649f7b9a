// Stands in for the MyBox extension methods that the game calls.
using UnityEngine;

namespace MyBox
{
    public static class MyExtensions
    {
        public static bool IsNullOrEmpty(this string str) => string.IsNullOrEmpty(str);

        // "#RRGGBB", as a rich-text color tag takes it.
        public static string ToHex(this Color color) => "#" + ColorUtility.ToHtmlStringRGB(color);
    }
}
