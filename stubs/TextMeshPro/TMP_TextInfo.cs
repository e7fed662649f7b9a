// Stands in for TextMeshPro's TMP_TextInfo and TMP_CharacterInfo: the characters a text shows, computed from the text.
using System.Collections.Generic;

namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public char character;
        public int index;
        public bool isVisible;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo;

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
            return new TMP_TextInfo { characterCount = chars.Count, characterInfo = chars.ToArray() };
        }
    }
}
