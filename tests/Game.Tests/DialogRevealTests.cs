using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DialogRevealTests : EngineTest
    {
        TextMeshProUGUI box;
        AudioSourceGroup audio;
        AudioClip clip;
        DialogueVertexAnimator animator;

        void MakeDialogBox()
        {
            box = new GameObject("SentenceText").AddComponent<TextMeshProUGUI>();
            audio = new GameObject("TypingSounds").AddComponent<AudioSourceGroup>();
            audio.typingSources = new[] { audio.gameObject.AddComponent<AudioSource>(), audio.gameObject.AddComponent<AudioSource>() };
            clip = new AudioClip { length = 0.5f };
            animator = new DialogueVertexAnimator(box, audio);
        }

        [Fact]
        public void ASentenceIsRevealedCharacterByCharacterWithItsPauseThenInFull()
        {
            MakeDialogBox();
            bool finished = false;
            List<DialogueCommand> commands = DialogueUtility.ProcessInputString("Hi<pause:1> you", out string text);

            audio.StartCoroutine(animator.AnimateTextIn(commands, text, clip, () => finished = true));

            Assert.Equal("Hi you", box.text);
            Assert.Equal(1, box.maxVisibleCharacters);
            Assert.True(audio.typingSources[0].isPlaying);
            Assert.True(animator.textAnimating);

            EngineLoop.Run(0.5f);
            Assert.Equal(2, box.maxVisibleCharacters);

            EngineLoop.Run(1f);
            Assert.Equal(6, box.maxVisibleCharacters);
            Assert.False(animator.textAnimating);
            Assert.True(finished);
        }

        [Fact]
        public void SkippingShowsTheWholeSentenceAndTheWaveKeepsMovingItsCharacters()
        {
            MakeDialogBox();
            List<DialogueCommand> commands = DialogueUtility.ProcessInputString("<speed:2>Hi <anim:wave>you</anim>", out string text);
            audio.StartCoroutine(animator.AnimateTextIn(commands, text, clip, null));
            EngineLoop.Step();
            Assert.Equal(1, box.maxVisibleCharacters);

            animator.SkipToEndOfCurrentMessage();
            EngineLoop.Step();
            Assert.Equal(6, box.maxVisibleCharacters);
            Assert.False(animator.textAnimating);

            TMP_TextInfo textInfo = box.textInfo;
            Vector3[] vertices = textInfo.meshInfo[0].vertices;
            float hY = vertices[textInfo.characterInfo[0].vertexIndex].y;
            float yY = vertices[textInfo.characterInfo[3].vertexIndex].y;
            Assert.NotEqual(hY, yY);
        }
    }
}
