using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Takes the commands out of a dialog sentence. A command is a tag in angle brackets:
/// &lt;pause:0.5&gt; waits half a second, &lt;speed:40&gt; reveals 40 characters a second from there
/// on, &lt;anim:shake&gt; or &lt;anim:wave&gt; starts a text animation and &lt;/anim&gt; ends it.
/// Any other tag stays in the text.
/// </summary>
public static class DialogueUtility
{
    private static readonly Regex CommandRegex = new Regex("<(pause|speed|anim):([^>]*)>|</anim>");

    /// <summary>
    /// Returns the commands in the order they appear, each at the index of the character it
    /// stands before in the text that remains. That text is given back through the out string:
    /// it is the only string that reaches DialogueVertexAnimator.AnimateTextIn, so it carries
    /// what the dialog box reveals. "a&lt;pause:1&gt;b" gives "ab" and a one-second pause at 1.
    /// </summary>
    public static List<DialogueCommand> ProcessInputString(string message, out string processedMessage)
    {
        var commands = new List<DialogueCommand>();
        var text = new StringBuilder();
        int afterLastCommand = 0;

        foreach (Match match in CommandRegex.Matches(message))
        {
            text.Append(message, afterLastCommand, match.Index - afterLastCommand);
            afterLastCommand = match.Index + match.Length;

            string value = match.Groups[2].Value;
            var command = new DialogueCommand { position = text.Length, stringValue = value };

            switch (match.Groups[1].Value)
            {
                case "pause":
                    command.type = DialogueCommandType.Pause;
                    command.floatValue = float.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "speed":
                    command.type = DialogueCommandType.TextSpeedChange;
                    command.floatValue = float.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "anim":
                    command.type = DialogueCommandType.AnimStart;
                    command.textAnimValue = (TextAnimationType)Enum.Parse(typeof(TextAnimationType), value);
                    break;
                default:
                    command.type = DialogueCommandType.AnimEnd;
                    break;
            }

            commands.Add(command);
        }

        text.Append(message, afterLastCommand, message.Length - afterLastCommand);
        processedMessage = text.ToString();
        return commands;
    }
}
