using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Reveals a sentence in the dialog box one character at a time, playing the typing clip for each
/// character that is not blank, and applies the sentence's commands: pauses, speed changes, and
/// the shake and wave animations, which move the characters' vertices every frame.
/// </summary>
public class DialogueVertexAnimator
{
    public bool textAnimating = false;

    private readonly TMP_Text textBox;
    private readonly AudioSourceGroup audioSourceGroup;

    private const float CHARACTERS_PER_SECOND = 50f;
    private const float SHAKE_AMOUNT = 1.5f;
    private const float WAVE_HEIGHT = 4f;
    private const float WAVE_SPEED = 8f;
    private const float WAVE_SPACING = 0.5f;

    public DialogueVertexAnimator(TMP_Text _textBox, AudioSourceGroup _audioSourceGroup)
    {
        textBox = _textBox;
        audioSourceGroup = _audioSourceGroup;
    }

    /// <summary>
    /// Times are real time, so the text keeps typing while the game is paused. The reveal ends
    /// when every character is shown or SkipToEndOfCurrentMessage is called; onFinish runs then.
    /// A sentence with animations keeps animating until the caller stops the coroutine.
    /// </summary>
    public IEnumerator AnimateTextIn(List<DialogueCommand> commands, string processedMessage, AudioClip voiceSound, Action onFinish)
    {
        textAnimating = true;
        float secondsPerCharacter = 1f / CHARACTERS_PER_SECOND;
        float timeOfNextCharacter = Time.unscaledTime;
        int nextCommand = 0;
        int visibleCharacters = 0;
        bool finished = false;
        TextAnimInfo[] textAnimInfo = SeparateOutTextAnimInfo(commands, processedMessage.Length);

        textBox.text = processedMessage;
        textBox.maxVisibleCharacters = 0;

        while (true)
        {
            while (textAnimating && Time.unscaledTime >= timeOfNextCharacter)
            {
                // The commands placed before the next character run first; a pause pushes that
                // character back, so the time is checked again.
                bool paused = false;
                while (nextCommand < commands.Count && commands[nextCommand].position <= visibleCharacters)
                {
                    DialogueCommand command = commands[nextCommand++];
                    if (command.type == DialogueCommandType.Pause)
                    {
                        timeOfNextCharacter += command.floatValue;
                        paused = true;
                        break;
                    }
                    if (command.type == DialogueCommandType.TextSpeedChange)
                    {
                        secondsPerCharacter = 1f / command.floatValue;
                    }
                }
                if (paused) continue;

                if (visibleCharacters >= processedMessage.Length)
                {
                    textAnimating = false;
                    break;
                }

                char character = processedMessage[visibleCharacters];
                visibleCharacters++;
                textBox.maxVisibleCharacters = visibleCharacters;
                if (!char.IsWhiteSpace(character))
                {
                    audioSourceGroup.PlayFromNextSource(voiceSound);
                }
                timeOfNextCharacter += secondsPerCharacter;
            }

            if (!textAnimating && !finished)
            {
                finished = true;
                textBox.maxVisibleCharacters = processedMessage.Length;
                onFinish?.Invoke();
            }

            if (textAnimInfo.Length > 0)
            {
                AnimateVertices(textAnimInfo);
            }
            else if (finished)
            {
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Shows the rest of the sentence at once; AnimateTextIn finishes on its next step.
    /// </summary>
    public void SkipToEndOfCurrentMessage()
    {
        textAnimating = false;
    }

    /// <summary>
    /// Pairs each AnimStart with the AnimEnd after it; one left open runs to the end of the text.
    /// </summary>
    private static TextAnimInfo[] SeparateOutTextAnimInfo(List<DialogueCommand> commands, int textLength)
    {
        var textAnimInfo = new List<TextAnimInfo>();
        int start = -1;
        TextAnimationType type = TextAnimationType.none;

        foreach (DialogueCommand command in commands)
        {
            if (command.type == DialogueCommandType.AnimStart)
            {
                start = command.position;
                type = command.textAnimValue;
            }
            else if (command.type == DialogueCommandType.AnimEnd && start >= 0)
            {
                textAnimInfo.Add(new TextAnimInfo { startIndex = start, endIndex = command.position, type = type });
                start = -1;
            }
        }

        if (start >= 0)
        {
            textAnimInfo.Add(new TextAnimInfo { startIndex = start, endIndex = textLength, type = type });
        }

        return textAnimInfo.ToArray();
    }

    /// <summary>
    /// The mesh is rebuilt from the text first, so the offsets of the last frame do not add up.
    /// </summary>
    private void AnimateVertices(TextAnimInfo[] textAnimInfo)
    {
        textBox.ForceMeshUpdate();
        TMP_TextInfo textInfo = textBox.textInfo;

        foreach (TextAnimInfo info in textAnimInfo)
        {
            for (int i = info.startIndex; i < info.endIndex && i < textInfo.characterCount; i++)
            {
                TMP_CharacterInfo characterInfo = textInfo.characterInfo[i];
                if (!characterInfo.isVisible) continue;

                Vector3 offset = Vector3.zero;
                if (info.type == TextAnimationType.shake)
                {
                    offset = new Vector3(Random.Range(-SHAKE_AMOUNT, SHAKE_AMOUNT), Random.Range(-SHAKE_AMOUNT, SHAKE_AMOUNT), 0);
                }
                else if (info.type == TextAnimationType.wave)
                {
                    offset = new Vector3(0, Mathf.Sin(Time.unscaledTime * WAVE_SPEED + i * WAVE_SPACING) * WAVE_HEIGHT, 0);
                }

                Vector3[] vertices = textInfo.meshInfo[characterInfo.materialReferenceIndex].vertices;
                for (int v = 0; v < 4; v++)
                {
                    vertices[characterInfo.vertexIndex + v] += offset;
                }
            }
        }

        textBox.UpdateVertexData();
    }
}
