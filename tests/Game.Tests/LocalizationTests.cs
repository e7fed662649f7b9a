/*
 * Checks language switching. Helpers make a save state with a chosen language, a FontsController
 * with its three fonts, texts carrying StringLocalization, and an options object of which only
 * ChangeLanguage is used. The tests pick languages and check the rewritten texts, the fallbacks
 * when a table lacks a key, the saved language a fresh save state reads back, and which font asset
 * the controller hands out.
 */
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LocalizationTests : EngineTest
    {
        /// <summary>
        /// The text the lookups return for a key with no entry in the table the language reads.
        /// </summary>
        const string Missing = "?!?!?!?!?!?";

        static SaveStateBehaviour MakeSaveState(string language)
        {
            // Cleared so the object made next becomes the instance instead of meeting one left by
            // an earlier test.
            SaveStateBehaviour.instance = null;
            var save = new GameObject("SaveState").AddComponent<SaveStateBehaviour>();
            // Null keeps whatever language the new save state loads, which is how the first test
            // reads back the saved choice.
            if (language != null) save.optionsStateSave.gameOptionsSerializable.countryIdentifier = language;
            return save;
        }

        static FontsController MakeFonts()
        {
            FontsController.instance = null;
            var go = new GameObject("Fonts");
            // Inactive while the fonts are assigned, so they are set before the component wakes.
            go.SetActive(false);
            FontsController fonts = go.AddComponent<FontsController>();
            fonts.beastman = ScriptableObject.CreateInstance<TMP_FontAsset>();
            fonts.beastmanRU = ScriptableObject.CreateInstance<TMP_FontAsset>();
            fonts.beastmanBoldKR = ScriptableObject.CreateInstance<TMP_FontAsset>();
            go.SetActive(true);
            return fonts;
        }

        // A text of a menu panel, with the localization its inspector sets.
        static TextMeshProUGUI LocalizedText(GameObject panel, string key, bool ui, bool dialogs, bool characters, string sprite = null)
        {
            var go = new GameObject(key);
            // Inactive until the key and flags are set, so the first localization pass already has
            // them.
            go.SetActive(false);
            go.transform.SetParent(panel.transform);
            TextMeshProUGUI text = go.AddComponent<TextMeshProUGUI>();
            StringLocalization localization = go.AddComponent<StringLocalization>();
            localization.stringIdentifier = key;
            localization.UI = ui;
            localization.Dialogs = dialogs;
            localization.Characters = characters;
            // With a sprite, the text reads the sprite tag, a space, then the string, as in
            // "<sprite=1> " followed by the English NewGame text.
            localization.addSpriteBefore = sprite != null;
            localization.spriteText = sprite;
            go.SetActive(true);
            return text;
        }

        // The options screen's language buttons call ChangeLanguage with the language's code.
        static void ChooseLanguage(string code)
        {
            var go = new GameObject("Options");
            // The options object never wakes; only ChangeLanguage runs.
            go.SetActive(false);
            go.AddComponent<OptionsController>().ChangeLanguage(code);
        }

        [Fact]
        public void ChoosingALanguageRewritesTheMenuTextsAndIsSavedForTheNextRun()
        {
            MakeSaveState("EN");
            MakeFonts();
            var panel = new GameObject("Panel");
            TextMeshProUGUI newGame = LocalizedText(panel, "MainMenu_NewGame", true, false, false, "<sprite=1>");
            Assert.Equal("<sprite=1> " + GameStrings.UI_EN["MainMenu_NewGame"], newGame.text);

            ChooseLanguage("DE");
            // The existing text is rewritten at once to the German string.
            Assert.Equal("<sprite=1> Neues Spiel", newGame.text);

            // A new save state with no language given reads DE back, and UI lookups then answer in
            // German.
            MakeSaveState(null);
            Assert.Equal("DE", GameStrings.CountryIdentifier());
            Assert.Equal("Spielen", GameStrings.GetUIString("MainMenu_Play"));
        }

        [Fact]
        public void DialogsAndNamesHavePortugueseTablesOnlyAndEveryOtherLanguageReadsTheDefaultOnes()
        {
            MakeSaveState("EN");
            MakeFonts();
            var panel = new GameObject("Panel");
            TextMeshProUGUI line = LocalizedText(panel, "DialogTutorial01_02_V", false, true, false);
            TextMeshProUGUI name = LocalizedText(panel, "FrankName", false, false, true);
            TextMeshProUGUI skip = LocalizedText(panel, "MainMenu_SkipTutorial", true, false, false);
            // The panel is switched off, yet the texts below still change with the language.
            panel.SetActive(false);

            // Portuguese has its own dialog and character tables.
            ChooseLanguage("PT");
            Assert.Equal("Parece uma carta dos tios Frank e Stein.", line.text);
            Assert.Equal("Tio Frank", name.text);

            // French falls back to the English dialog sentence and name, while a UI key that
            // French lacks gives the missing-text marker.
            ChooseLanguage("FR");
            Assert.Equal(DialogStrings.DialogSentencesEN["DialogTutorial01_02_V"], line.text);
            Assert.Equal("Uncle Frank", name.text);
            Assert.Equal(Missing, skip.text);

            ChooseLanguage("IT");
            // Under Italian the same key reads the English text, and an unknown key still gives
            // the marker.
            Assert.Equal(GameStrings.UI_EN["MainMenu_SkipTutorial"], skip.text);
            Assert.Equal(Missing, GameStrings.GetUIString("MainMenu_NoSuchKey"));
        }

        [Fact]
        public void FontsFollowTheLanguageAndOnlyTheFirstFontsControllerIsKept()
        {
            MakeSaveState("FR");
            FontsController fonts = MakeFonts();
            // French uses the plain Beastman font, so no change is needed.
            Assert.Same(fonts.beastman, fonts.ChangeFont(FontName.Beastman));
            Assert.False(fonts.NeedToChangeFont(fonts.beastman, FontName.Beastman));

            ChooseLanguage("RU");
            // Russian swaps in the RU asset, and GetFontName maps the Korean bold asset back to
            // BeastmanBold.
            Assert.Same(fonts.beastmanRU, fonts.ChangeFont(FontName.Beastman));
            Assert.True(fonts.NeedToChangeFont(fonts.beastman, FontName.Beastman));
            Assert.Equal(FontName.BeastmanBold, fonts.GetFontName(fonts.beastmanBoldKR));

            // A second FontsController is destroyed after a frame, and the static keeps the first.
            var second = new GameObject("Fonts").AddComponent<FontsController>();
            EngineLoop.Step();
            Assert.Same(fonts, FontsController.instance);
            Assert.True(second == null);
        }
    }
}
