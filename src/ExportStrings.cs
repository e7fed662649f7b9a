/*
 * Writes the English string tables from GameStrings (UI and character entries) and DialogStrings
 * (dialog sentences) to text files under Application.dataPath. Start runs the CSV export when the
 * component starts, and ExportToDocx is a separate public entry point. The CSV export writes a
 * header row, then one row per entry from each of the three dictionaries, in UI, character and
 * dialog order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class ExportStrings : MonoBehaviour
{
    void Start()
    {
        ExportToCSV();
    }

    /// <summary>
    /// Writes only the values, one per line, in UI, character and dialog order. The writer opens
    /// with append set to true, so each call adds to any existing Strings.docx instead of replacing
    /// it.
    /// </summary>
    public static void ExportToDocx()
    {
        TextWriter tw = new StreamWriter(Application.dataPath + "/Strings.docx", true);

        List<string> stringKeys = GameStrings.UI_EN.Values.ToList();
        for (int i = 0; i < stringKeys.Count; i++)
        {
            tw.WriteLine(stringKeys[i]);
        }

        stringKeys = GameStrings.CharactersEN.Values.ToList();
        for (int i = 0; i < stringKeys.Count; i++)
        {
            tw.WriteLine(stringKeys[i]);
        }

        stringKeys = DialogStrings.DialogSentencesEN.Values.ToList();
        for (int i = 0; i < stringKeys.Count; i++)
        {
            tw.WriteLine(stringKeys[i]);
        }

        tw.Close();
    }

    public static void ExportToCSV()
    {
        string csvPath = Application.dataPath + "/Strings.csv";
        // Opening with append false truncates any earlier export, so the file starts with just the
        // header row. The writer is then reopened in append mode for the data rows.
        TextWriter tw = new StreamWriter(csvPath, false);
        tw.WriteLine("Identifier, String");
        tw.Close();

        tw = new StreamWriter(csvPath, true);
        {
            List<string> stringKeys = GameStrings.UI_EN.Keys.ToList();
            for (int i = 0; i < stringKeys.Count; i++)
            {
                string key = stringKeys[i];
                bool quotes = false;

                string value = GameStrings.UI_EN[key];
                // A comma in the value would otherwise split it into an extra column, so such
                // values are wrapped in double quotes.
                if (value.Contains(','))
                {
                    quotes = true;
                }

                if (value.Contains("\r\n"))
                {
                    value = value.Replace("\r\n", "\r\n");
                }

                if (quotes)
                {
                    // Both key and value are wrapped in braces: key Play with value "Go, now"
                    // becomes {Play},"{Go, now}", and a value without a comma becomes {Play},{Go}.
                    tw.WriteLine("{" + key + "}" + ",\"{" + value + "}\"");
                }
                else
                {
                    tw.WriteLine("{" + key + "}" + ",{" + value + "}");
                }
            }
        }

        {
            // Same per-entry logic as the UI block, applied to the character strings.
            List<string> identifiers = GameStrings.CharactersEN.Keys.ToList();
            for (int i = 0; i < identifiers.Count; i++)
            {
                string identifier = identifiers[i];
                bool quotes = false;

                string stringValue = GameStrings.CharactersEN[identifier];
                if (stringValue.Contains(','))
                {
                    quotes = true;
                }

                if (stringValue.Contains("\r\n"))
                {
                    stringValue = stringValue.Replace("\r\n", "\r\n");
                }

                if (quotes)
                {
                    tw.WriteLine("{" + identifier + "}" + ",\"{" + stringValue + "}\"");
                }
                else
                {
                    tw.WriteLine("{" + identifier + "}" + ",{" + stringValue + "}");
                }
            }
        }

        {
            // Dialog sentences come last, so their rows follow all UI and character rows.
            List<string> identifiers = DialogStrings.DialogSentencesEN.Keys.ToList();
            for (int i = 0; i < identifiers.Count; i++)
            {
                string identifier = identifiers[i];
                bool quotes = false;

                string stringValue = DialogStrings.DialogSentencesEN[identifier];
                if (stringValue.Contains(','))
                {
                    quotes = true;
                }

                if (stringValue.Contains("\r\n"))
                {
                    stringValue = stringValue.Replace("\r\n", "\r\n");
                }

                if (quotes)
                {
                    tw.WriteLine("{" + identifier + "}" + ",\"{" + stringValue + "}\"");
                }
                else
                {
                    tw.WriteLine("{" + identifier + "}" + ",{" + stringValue + "}");
                }
            }
        }

        tw.Close();
    }
}
