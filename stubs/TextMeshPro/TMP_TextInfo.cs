// Stands in for TextMeshPro's TMP_TextInfo, TMP_CharacterInfo and TMP_MeshInfo: the characters a text shows, computed from the text.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public char character;
        public int index;
        public bool isVisible;
        public int vertexIndex;
        public int materialReferenceIndex;
    }

    // The mesh of one material: four vertices a character, all at the origin, as nothing is laid out.
    public struct TMP_MeshInfo
    {
        public Vector3[] vertices;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo;
        public TMP_MeshInfo[] meshInfo;

        // A tag <...> shows nothing, except <sprite ...> (one visible character) and <br> (a line break).
        internal static TMP_TextInfo Parse(string text)
        {
            var chars = new List<TMP_CharacterInfo>();
            text ??= "";
            for (int i = 0; i < text.Length; i++)
            {
                int close = text[i] == '<' ? text.IndexOf('>', i + 1) : -1;
                if (close > i + 1 && text.IndexOf('<', i + 1, close - i - 1) < 0)
                {
                    string tag = text.Substring(i + 1, close - i - 1).Trim().ToLowerInvariant();
                    if (tag.StartsWith("sprite"))
                        chars.Add(new TMP_CharacterInfo { character = '\uFFFC', index = i, isVisible = true });
                    else if (tag == "br")
                        chars.Add(new TMP_CharacterInfo { character = '\n', index = i, isVisible = false });
                    i = close;
                    continue;
                }
                chars.Add(new TMP_CharacterInfo { character = text[i], index = i, isVisible = !char.IsWhiteSpace(text[i]) });
            }
            TMP_CharacterInfo[] info = chars.ToArray();
            for (int c = 0; c < info.Length; c++) info[c].vertexIndex = 4 * c;
            var mesh = new TMP_MeshInfo { vertices = new Vector3[4 * info.Length] };
            return new TMP_TextInfo { characterCount = info.Length, characterInfo = info, meshInfo = new[] { mesh } };
        }
    }
}
