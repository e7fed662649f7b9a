/*
 * Maps each font style in FontName to a TextMeshPro font asset for the current language code. The
 * inspector fields hold one base asset plus RU, CH and KR variants for each style. Awake builds
 * one dictionary per style keyed by language code, with EN, PT, BR, FR, ES, IT and DE sharing the
 * base asset. ChangeFont and NeedToChangeFont look up the requested style's dictionary with
 * GameStrings.CountryIdentifier(), and GetFontName maps an asset back to its style, giving the
 * FontName those two methods take. One instance survives scene loads through the static instance
 * field, and the dictionaries exist only after its Awake has run.
 */
using TMPro;
using MyBox;
using UnityEngine;
using System.Collections.Generic;

public class FontsController : MonoBehaviour
{
    /// <summary>
    /// MyBox's Separator draws a header above the group in the inspector. Each group holds the base
    /// asset for the Latin-script codes and one asset each for RU, CH and KR; an unassigned field
    /// becomes a null entry in the matching dictionary.
    /// </summary>
    [Separator("Beastman")]
    public TMP_FontAsset beastman;
    public TMP_FontAsset beastmanRU;
    public TMP_FontAsset beastmanCH;
    public TMP_FontAsset beastmanKR;

    [Separator("Beastman Bold")]
    public TMP_FontAsset beastmanBold;
    public TMP_FontAsset beastmanBoldRU;
    public TMP_FontAsset beastmanBoldCH;
    public TMP_FontAsset beastmanBoldKR;

    [Separator("Beastman Outline")]
    public TMP_FontAsset beastmanOutline;
    public TMP_FontAsset beastmanOutlineRU;
    public TMP_FontAsset beastmanOutlineCH;
    public TMP_FontAsset beastmanOutlineKR;

    [Separator("Beastman Outline Thinner")]
    public TMP_FontAsset beastmanOutlineThinner;
    public TMP_FontAsset beastmanOutlineThinnerRU;
    public TMP_FontAsset beastmanOutlineThinnerCH;
    public TMP_FontAsset beastmanOutlineThinnerKR;

    [Separator("Beastman Outline White")]
    public TMP_FontAsset beastmanOutlineWhite;
    public TMP_FontAsset beastmanOutlineWhiteRU;
    public TMP_FontAsset beastmanOutlineWhiteCH;
    public TMP_FontAsset beastmanOutlineWhiteKR;

    [Separator("Beastman Outline White Thinner")]
    public TMP_FontAsset beastmanOutlineWhiteThinner;
    public TMP_FontAsset beastmanOutlineWhiteThinnerRU;
    public TMP_FontAsset beastmanOutlineWhiteThinnerCH;
    public TMP_FontAsset beastmanOutlineWhiteThinnerKR;

    [Separator("Beastman Shadow")]
    public TMP_FontAsset beastmanShadow;
    public TMP_FontAsset beastmanShadowRU;
    public TMP_FontAsset beastmanShadowCH;
    public TMP_FontAsset beastmanShadowKR;

    [Separator("Mountains Of Christmas")]
    public TMP_FontAsset mountainsOfChristmas;
    /// <summary>
    /// These three fields are named mountainOf..., without the s; they are the assets Awake stores
    /// under RU, CH and KR for the MountainsOfChristmas style.
    /// </summary>
    public TMP_FontAsset mountainOfChristmasRU;
    public TMP_FontAsset mountainOfChristmasCH;
    public TMP_FontAsset mountainOfChristmasKR;

    [Separator("Whimsy Outline")]
    public TMP_FontAsset whimsyOutline;
    public TMP_FontAsset whimsyOutlineRU;
    public TMP_FontAsset whimsyOutlineCH;
    public TMP_FontAsset whimsyOutlineKR;

    /// <summary>
    /// Set by the first FontsController to run Awake. Later copies destroy their own GameObject, so
    /// other code reaches the dictionaries through this field.
    /// </summary>
    public static FontsController instance;

    /// <summary>
    /// After Awake, each table has exactly ten keys: EN, PT, BR, FR, ES, IT, DE, RU, CH and KR. Any
    /// other code from CountryIdentifier makes the indexers in ChangeFont and NeedToChangeFont
    /// throw KeyNotFoundException.
    /// </summary>
    public Dictionary<string, TMP_FontAsset> beastmanFonts;
    public Dictionary<string, TMP_FontAsset> beastmanBoldFonts;
    public Dictionary<string, TMP_FontAsset> beastmanOutlineFonts;
    public Dictionary<string, TMP_FontAsset> beastmanOutlineThinnerFonts;
    public Dictionary<string, TMP_FontAsset> beastmanOutlineWhiteFonts;
    public Dictionary<string, TMP_FontAsset> beastmanOutlineWhiteThinnerFonts;
    public Dictionary<string, TMP_FontAsset> beastmanShadowFonts;
    public Dictionary<string, TMP_FontAsset> mountainsOfChristmasFonts;
    public Dictionary<string, TMP_FontAsset> whimsyOutlineFonts;

    void Awake()
    {
        // When a later scene brings another FontsController, the newcomer destroys its whole
        // GameObject and returns before building anything, so the surviving instance keeps its
        // tables.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        // Keeps this object across scene loads, so the instance field keeps pointing at a live
        // object.
        DontDestroyOnLoad(this.gameObject);
        instance = this;

        // Dictionary.Add throws on a duplicate key, so each language code can appear only once per
        // table. The brace block only groups the adds.
        beastmanFonts = new Dictionary<string, TMP_FontAsset>();
        {
            // Seven keys share the same asset. NeedToChangeFont therefore returns false when the
            // language moves from EN to FR with the Beastman style, because beastman is compared
            // with beastman.
            beastmanFonts.Add("EN", this.beastman);
            beastmanFonts.Add("PT", this.beastman);
            beastmanFonts.Add("BR", this.beastman);
            beastmanFonts.Add("FR", this.beastman);
            beastmanFonts.Add("ES", this.beastman);
            beastmanFonts.Add("IT", this.beastman);
            beastmanFonts.Add("DE", this.beastman);
            beastmanFonts.Add("RU", this.beastmanRU);
            beastmanFonts.Add("CH", this.beastmanCH);
            beastmanFonts.Add("KR", this.beastmanKR);
        }

        // Same pattern for bold: RU, CH and KR get their own assets, and the other seven codes
        // share beastmanBold.
        beastmanBoldFonts = new Dictionary<string, TMP_FontAsset>();
        {
            beastmanBoldFonts.Add("EN", this.beastmanBold);
            beastmanBoldFonts.Add("PT", this.beastmanBold);
            beastmanBoldFonts.Add("BR", this.beastmanBold);
            beastmanBoldFonts.Add("FR", this.beastmanBold);
            beastmanBoldFonts.Add("ES", this.beastmanBold);
            beastmanBoldFonts.Add("IT", this.beastmanBold);
            beastmanBoldFonts.Add("DE", this.beastmanBold);
            beastmanBoldFonts.Add("RU", this.beastmanBoldRU);
            beastmanBoldFonts.Add("CH", this.beastmanBoldCH);
            beastmanBoldFonts.Add("KR", this.beastmanBoldKR);
        }

        beastmanOutlineFonts = new Dictionary<string, TMP_FontAsset>();
        {
            beastmanOutlineFonts.Add("EN", this.beastmanOutline);
            beastmanOutlineFonts.Add("PT", this.beastmanOutline);
            beastmanOutlineFonts.Add("BR", this.beastmanOutline);
            beastmanOutlineFonts.Add("FR", this.beastmanOutline);
            beastmanOutlineFonts.Add("ES", this.beastmanOutline);
            beastmanOutlineFonts.Add("IT", this.beastmanOutline);
            beastmanOutlineFonts.Add("DE", this.beastmanOutline);
            beastmanOutlineFonts.Add("RU", this.beastmanOutlineRU);
            beastmanOutlineFonts.Add("CH", this.beastmanOutlineCH);
            beastmanOutlineFonts.Add("KR", this.beastmanOutlineKR);
        }

        beastmanOutlineThinnerFonts = new Dictionary<string, TMP_FontAsset>();
        {
            beastmanOutlineThinnerFonts.Add("EN", this.beastmanOutlineThinner);
            beastmanOutlineThinnerFonts.Add("PT", this.beastmanOutlineThinner);
            beastmanOutlineThinnerFonts.Add("BR", this.beastmanOutlineThinner);
            beastmanOutlineThinnerFonts.Add("FR", this.beastmanOutlineThinner);
            beastmanOutlineThinnerFonts.Add("ES", this.beastmanOutlineThinner);
            beastmanOutlineThinnerFonts.Add("IT", this.beastmanOutlineThinner);
            beastmanOutlineThinnerFonts.Add("DE", this.beastmanOutlineThinner);
            beastmanOutlineThinnerFonts.Add("RU", this.beastmanOutlineThinnerRU);
            beastmanOutlineThinnerFonts.Add("CH", this.beastmanOutlineThinnerCH);
            beastmanOutlineThinnerFonts.Add("KR", this.beastmanOutlineThinnerKR);
        }

        beastmanOutlineWhiteFonts = new Dictionary<string, TMP_FontAsset>();
        {
            beastmanOutlineWhiteFonts.Add("EN", this.beastmanOutlineWhite);
            beastmanOutlineWhiteFonts.Add("PT", this.beastmanOutlineWhite);
            beastmanOutlineWhiteFonts.Add("BR", this.beastmanOutlineWhite);
            beastmanOutlineWhiteFonts.Add("FR", this.beastmanOutlineWhite);
            beastmanOutlineWhiteFonts.Add("ES", this.beastmanOutlineWhite);
            beastmanOutlineWhiteFonts.Add("IT", this.beastmanOutlineWhite);
            beastmanOutlineWhiteFonts.Add("DE", this.beastmanOutlineWhite);
            beastmanOutlineWhiteFonts.Add("RU", this.beastmanOutlineWhiteRU);
            beastmanOutlineWhiteFonts.Add("CH", this.beastmanOutlineWhiteCH);
            beastmanOutlineWhiteFonts.Add("KR", this.beastmanOutlineWhiteKR);
        }

        beastmanOutlineWhiteThinnerFonts = new Dictionary<string, TMP_FontAsset>();
        {
            beastmanOutlineWhiteThinnerFonts.Add("EN", this.beastmanOutlineWhiteThinner);
            beastmanOutlineWhiteThinnerFonts.Add("PT", this.beastmanOutlineWhiteThinner);
            beastmanOutlineWhiteThinnerFonts.Add("BR", this.beastmanOutlineWhiteThinner);
            beastmanOutlineWhiteThinnerFonts.Add("FR", this.beastmanOutlineWhiteThinner);
            beastmanOutlineWhiteThinnerFonts.Add("ES", this.beastmanOutlineWhiteThinner);
            beastmanOutlineWhiteThinnerFonts.Add("IT", this.beastmanOutlineWhiteThinner);
            beastmanOutlineWhiteThinnerFonts.Add("DE", this.beastmanOutlineWhiteThinner);
            beastmanOutlineWhiteThinnerFonts.Add("RU", this.beastmanOutlineWhiteThinnerRU);
            beastmanOutlineWhiteThinnerFonts.Add("CH", this.beastmanOutlineWhiteThinnerCH);
            beastmanOutlineWhiteThinnerFonts.Add("KR", this.beastmanOutlineWhiteThinnerKR);
        }

        beastmanShadowFonts = new Dictionary<string, TMP_FontAsset>();
        {
            beastmanShadowFonts.Add("EN", this.beastmanShadow);
            beastmanShadowFonts.Add("PT", this.beastmanShadow);
            beastmanShadowFonts.Add("BR", this.beastmanShadow);
            beastmanShadowFonts.Add("FR", this.beastmanShadow);
            beastmanShadowFonts.Add("ES", this.beastmanShadow);
            beastmanShadowFonts.Add("IT", this.beastmanShadow);
            beastmanShadowFonts.Add("DE", this.beastmanShadow);
            beastmanShadowFonts.Add("RU", this.beastmanShadowRU);
            beastmanShadowFonts.Add("CH", this.beastmanShadowCH);
            beastmanShadowFonts.Add("KR", this.beastmanShadowKR);
        }

        mountainsOfChristmasFonts = new Dictionary<string, TMP_FontAsset>();
        {
            mountainsOfChristmasFonts.Add("EN", this.mountainsOfChristmas);
            mountainsOfChristmasFonts.Add("PT", this.mountainsOfChristmas);
            mountainsOfChristmasFonts.Add("BR", this.mountainsOfChristmas);
            mountainsOfChristmasFonts.Add("FR", this.mountainsOfChristmas);
            mountainsOfChristmasFonts.Add("ES", this.mountainsOfChristmas);
            mountainsOfChristmasFonts.Add("IT", this.mountainsOfChristmas);
            mountainsOfChristmasFonts.Add("DE", this.mountainsOfChristmas);
            mountainsOfChristmasFonts.Add("RU", this.mountainOfChristmasRU);
            mountainsOfChristmasFonts.Add("CH", this.mountainOfChristmasCH);
            mountainsOfChristmasFonts.Add("KR", this.mountainOfChristmasKR);
        }

        whimsyOutlineFonts = new Dictionary<string, TMP_FontAsset>();
        {
            whimsyOutlineFonts.Add("EN", this.whimsyOutline);
            whimsyOutlineFonts.Add("PT", this.whimsyOutline);
            whimsyOutlineFonts.Add("BR", this.whimsyOutline);
            whimsyOutlineFonts.Add("FR", this.whimsyOutline);
            whimsyOutlineFonts.Add("ES", this.whimsyOutline);
            whimsyOutlineFonts.Add("IT", this.whimsyOutline);
            whimsyOutlineFonts.Add("DE", this.whimsyOutline);
            whimsyOutlineFonts.Add("RU", this.whimsyOutlineRU);
            whimsyOutlineFonts.Add("CH", this.whimsyOutlineCH);
            whimsyOutlineFonts.Add("KR", this.whimsyOutlineKR);
        }
    }

    /// <summary>
    /// Returns the requested style's asset for the current language. For example, BeastmanBold
    /// gives beastmanBoldRU when CountryIdentifier() returns "RU" and gives beastmanBold for "IT".
    /// The method only returns the asset; assigning it to text is up to the caller.
    /// </summary>
    public TMP_FontAsset ChangeFont(FontName fontName)
    {
        // The language code is read on every call, so a language change applies on the next call
        // without rebuilding the tables.
        string countryIdentifier = GameStrings.CountryIdentifier();
        switch (fontName)
        {
            case FontName.Beastman:
                return beastmanFonts[countryIdentifier];
            case FontName.BeastmanBold:
                return beastmanBoldFonts[countryIdentifier];
            case FontName.BeastmanOutline:
                return beastmanOutlineFonts[countryIdentifier];
            case FontName.BeastmanOutlineThinner:
                return beastmanOutlineThinnerFonts[countryIdentifier];
            case FontName.BeastmanOutlineWhite:
                return beastmanOutlineWhiteFonts[countryIdentifier];
            case FontName.BeastmanOutlineWhiteThinner:
                return beastmanOutlineWhiteThinnerFonts[countryIdentifier];
            case FontName.BeastmanShadow:
                return beastmanShadowFonts[countryIdentifier];
            case FontName.MountainsOfChristmas:
                return mountainsOfChristmasFonts[countryIdentifier];
            case FontName.WhimsyOutline:
                return whimsyOutlineFonts[countryIdentifier];
        }

        // Reached only by a FontName value that has no case above. It returns the base beastman
        // asset whatever the language.
        return beastman;
    }

    /// <summary>
    /// Returns false only when currentFont already equals the style's asset for the current
    /// language. Any mismatch returns true, and so does a FontName with no case. For example, text
    /// using beastmanKR with style Beastman while the code is "CH" is compared with beastmanCH, so
    /// the result is true.
    /// </summary>
    public bool NeedToChangeFont(TMP_FontAsset currentFont, FontName fontName)
    {
        string countryIdentifier = GameStrings.CountryIdentifier();
        switch (fontName)
        {
            case FontName.Beastman:
                // The comparison uses UnityEngine.Object's == operator, which compares object
                // identity rather than font contents.
                if (beastmanFonts[countryIdentifier] == currentFont)
                {
                    return false;
                }
                // A mismatch breaks out of the switch and reaches the final return true.
                break;
            case FontName.BeastmanBold:
                if (beastmanBoldFonts[countryIdentifier] == currentFont)
                {
                    return false;
                }
                break;
            case FontName.BeastmanOutline:
                if (beastmanOutlineFonts[countryIdentifier] == currentFont)
                {
                    return false;
                }
                break;
            case FontName.BeastmanOutlineThinner:
                if (beastmanOutlineThinnerFonts[countryIdentifier] == currentFont)
                {
                    return false;
                }
                break;
            case FontName.BeastmanOutlineWhite:
                if (beastmanOutlineWhiteFonts[countryIdentifier] == currentFont)
                {
                    return false;
                }
                break;
            case FontName.BeastmanOutlineWhiteThinner:
                if (beastmanOutlineWhiteThinnerFonts[countryIdentifier] == currentFont)
                {
                    return false;
                }
                break;
            case FontName.BeastmanShadow:
                if (beastmanShadowFonts[countryIdentifier] == currentFont)
                {
                    return false;
                }
                break;
            case FontName.MountainsOfChristmas:
                if (mountainsOfChristmasFonts[countryIdentifier] == currentFont)
                {
                    return false;
                }
                break;
            case FontName.WhimsyOutline:
                if (whimsyOutlineFonts[countryIdentifier] == currentFont)
                {
                    return false;
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// Checks the style tables in a fixed order and returns the first style whose values contain
    /// currentFont. If one asset were assigned to two styles in the inspector, the style tested
    /// earlier in this chain wins.
    /// </summary>
    public FontName GetFontName(TMP_FontAsset currentFont)
    {
        if (beastmanFonts.ContainsValue(currentFont))
        {
            return FontName.Beastman;
        }
        else if (beastmanBoldFonts.ContainsValue(currentFont))
        {
            return FontName.BeastmanBold;
        }
        else if (beastmanOutlineFonts.ContainsValue(currentFont))
        {
            return FontName.BeastmanOutline;
        }
        else if (beastmanOutlineThinnerFonts.ContainsValue(currentFont))
        {
            return FontName.BeastmanOutlineThinner;
        }
        else if (beastmanOutlineWhiteFonts.ContainsValue(currentFont))
        {
            return FontName.BeastmanOutlineWhite;
        }
        else if (beastmanOutlineWhiteThinnerFonts.ContainsValue(currentFont))
        {
            return FontName.BeastmanOutlineWhiteThinner;
        }
        else if (beastmanShadowFonts.ContainsValue(currentFont))
        {
            return FontName.BeastmanShadow;
        }
        else if (mountainsOfChristmasFonts.ContainsValue(currentFont))
        {
            return FontName.MountainsOfChristmas;
        }
        else if (whimsyOutlineFonts.ContainsValue(currentFont))
        {
            return FontName.WhimsyOutline;
        }

        // An asset found in no table falls back to Beastman, the same result as a real Beastman
        // match, so callers cannot tell the two cases apart.
        return FontName.Beastman;
    }
}
