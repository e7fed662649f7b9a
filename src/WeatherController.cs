/*
 * Switches the scene's biome and weather visuals by enabling and disabling GameObjects that belong
 * to the main player, the coop player, or both. Each player registers its own effect objects
 * through SetWeatherVariablesFromPlayer, and the shared thunderstorm, fog and locust objects
 * arrive through SetWeatherVariablesFromController; these must be in place before the methods that
 * touch them without null checks. ChangeWeather first clears every effect, then adds the current
 * biome's ambient effects, then the chosen weather's effects. EnterHouse and LeftHouse hide and
 * restore one player's effects, and the night methods toggle god rays and thunder. All of them
 * read GameController.currentBiome (its type and weather) and GameController.currentTime.
 */
using UnityEngine;

public class WeatherController : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the first instance; other scripts reach the controller through it.
    /// </summary>
    public static WeatherController instance;

    /// <summary>
    /// These are filled at runtime: player* and coop* pairs by SetWeatherVariablesFromPlayer,
    /// thunderstorm, fog and plagueOfLocust by SetWeatherVariablesFromController. Unset ones are
    /// skipped wherever a null check guards them, but several methods use the player and coop
    /// objects directly.
    /// </summary>
    [HideInInspector]
    public GameObject playerLeaves;
    [HideInInspector]
    public GameObject playerDust;
    [HideInInspector]
    public GameObject playerWindLines;
    [HideInInspector]
    public GameObject coopLeaves;
    [HideInInspector]
    public GameObject coopDust;
    [HideInInspector]
    public GameObject coopWindLines;
    [HideInInspector]
    public GameObject playerRainstorm;
    [HideInInspector]
    public GameObject coopRainstorm;
    /// <summary>
    /// thunderstorm, fog and plagueOfLocust are single objects rather than per-player pairs, so
    /// switching them affects both players.
    /// </summary>
    [HideInInspector]
    public GameObject thunderstorm;
    [HideInInspector]
    public GameObject playerDryWind;
    [HideInInspector]
    public GameObject coopDryWind;
    [HideInInspector]
    public GameObject fog;
    [HideInInspector]
    public GameObject playerPlague;
    [HideInInspector]
    public GameObject coopPlague;
    [HideInInspector]
    public GameObject plagueOfLocust;
    [HideInInspector]
    public GameObject playerGodRays;
    [HideInInspector]
    public GameObject coopGodRays;
    [HideInInspector]
    public GameObject playerDustGlowBugForest;
    [HideInInspector]
    public GameObject coopDustGlowBugForest;
    [HideInInspector]
    public GameObject playerBloodMoon;
    [HideInInspector]
    public GameObject coopBloodMoon;

    private void Awake() {
        // Keeps the first instance; a later copy destroys its whole GameObject, including any
        // other components on it. instance is never cleared, but once the kept object is destroyed
        // Unity's overloaded == makes it compare equal to null, so a new copy can take over.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the whole effect state from scratch: TurnOffEverything first, so nothing from the
    /// previous biome or weather survives, then the biome step, then the weather step. The order
    /// matters because the weather step switches only its own objects and relies on the reset for
    /// the rest. Example: HuntsmanGrove with a night Rainstorm, then a FoggyPatch entry: the reset
    /// drops rain and thunder, the biome step turns leaves, dust and wind lines back on, and the
    /// weather step turns fog on.
    /// </summary>
    public void ChangeWeather(WeatherDatabaseEntry weather)
    {
        TurnOffEverything();
        // The biome comes from GameController.currentBiome, not from the argument; the weather
        // entry only drives the second switch.
        switch (GameController.currentBiome.type)
        {
            case BiomeType.HuntsmanGrove:
                // HuntsmanGrove() needs playerLeaves, playerDust and playerWindLines set, and the
                // following line needs playerDustGlowBugForest set, as none of them is
                // null-checked.
                HuntsmanGrove();
                playerDustGlowBugForest.SetActive(false);
                if (coopDustGlowBugForest != null)
                {
                    coopDustGlowBugForest.SetActive(false);
                }
                break;
            case BiomeType.MonasteryGraveyard:
                // Only the main player's god rays are enabled for this biome here; the coop copy
                // stays off from the reset.
                if (playerGodRays != null)
                {
                    playerGodRays.SetActive(true);
                }
                break;
            case BiomeType.GlowbugForest:
                // GlowBugForest() needs the main player's glowbug dust, leaves and god rays set,
                // since it uses them without null checks.
                GlowBugForest();
                break;
            case BiomeType.SouthernBarrens:
                break;
            case BiomeType.HuntingGrounds:
                break;
            case BiomeType.SilverbaneBay:
                break;
            case BiomeType.CastleGardens:
                break;
            case BiomeType.SnowscaleTundra:
                break;
            default:
                break;
        }
        // Each case sets the rain, dry wind and fog objects explicitly, so it reads the same with
        // or without the reset above. Any WeatherType value without a case leaves only the biome
        // effects.
        switch (weather.type)
        {
            case WeatherType.ClearSkies:
                // if (obj) uses UnityEngine.Object's bool conversion, which is false both for an
                // unassigned field and for a destroyed object, so unregistered objects are
                // skipped.
                if (playerRainstorm)
                {
                    playerRainstorm.SetActive(false);
                }
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (thunderstorm)
                {
                    thunderstorm.SetActive(false);
                }
                if (playerDryWind)
                {
                    playerDryWind.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                if (fog)
                {
                    fog.SetActive(false);
                }
                break;
            case WeatherType.Rainstorm:
                if (playerRainstorm)
                {
                    playerRainstorm.SetActive(true);
                }
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(true);
                }
                if (playerDryWind)
                {
                    playerDryWind.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                if (fog)
                {
                    fog.SetActive(false);
                }
                // Thunder is added only when currentTime equals TimePeriod.Night at the moment of
                // the change; ActivateExtrasAtNight and DisableExtrasAtNight toggle it for a storm
                // already running.
                if (GameController.currentTime == (int)TimePeriod.Night)
                {
                    ActivateThunderstorm();
                }
                break;
            case WeatherType.DryWinds:
                if (playerRainstorm)
                {
                    playerRainstorm.SetActive(false);
                }
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (thunderstorm)
                {
                    thunderstorm.SetActive(false);
                }
                if (playerDryWind)
                {
                    playerDryWind.SetActive(true);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(true);
                }
                if (fog)
                {
                    fog.SetActive(false);
                }
                break;
            case WeatherType.FoggyPatch:
                if (playerRainstorm)
                {
                    playerRainstorm.SetActive(false);
                }
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (thunderstorm)
                {
                    thunderstorm.SetActive(false);
                }
                if (playerDryWind)
                {
                    playerDryWind.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                // fog is one shared object, so both players see it; there is no per-player fog.
                if (fog)
                {
                    fog.SetActive(true);
                }
                break;
            case WeatherType.PlagueOfLocusts:
                if (playerRainstorm)
                {
                    playerRainstorm.SetActive(false);
                }
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (thunderstorm)
                {
                    thunderstorm.SetActive(false);
                }
                if (playerDryWind)
                {
                    playerDryWind.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                if (fog)
                {
                    fog.SetActive(false);
                }
                break;
            case WeatherType.BloodMoon:
                if (playerRainstorm)
                {
                    playerRainstorm.SetActive(false);
                }
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (thunderstorm)
                {
                    thunderstorm.SetActive(false);
                }
                if (playerDryWind)
                {
                    playerDryWind.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                if (fog)
                {
                    fog.SetActive(false);
                }
                // Blood moon objects are turned off only by TurnOffEverything and EnterHouse, so
                // the reset at the top is what clears them when the weather moves away from
                // BloodMoon.
                if (playerBloodMoon)
                {
                    playerBloodMoon.SetActive(true);
                }
                if (coopBloodMoon)
                {
                    coopBloodMoon.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds the full state from the biome's stored weather, then applies the argument to the
    /// coop player's rain, dry wind and blood moon objects only; the main player and shared objects
    /// keep following currentBiome.weather. The HuntsmanGrove case needs coopDustGlowBugForest set,
    /// as it is not null-checked. Example: biome weather Rainstorm, argument DryWinds:
    /// ChangeWeather turns both rains on, then the switch turns coop rain off and coop dry wind on,
    /// while the main player's rain stays on.
    /// </summary>
    public void CoopSetWeatherOnStart(WeatherDatabaseEntry weather)
    {
        ChangeWeather(GameController.currentBiome.weather);
        switch (GameController.currentBiome.type)
        {
            case BiomeType.HuntsmanGrove:
                HuntsmanGrove();
                coopDustGlowBugForest.SetActive(false);
                break;
            case BiomeType.GlowbugForest:
                GlowBugForest();
                break;
        }
        // The BloodMoon case turns coopBloodMoon on but no case turns it off, so when the biome
        // weather is BloodMoon it stays on whatever the argument is.
        switch (weather.type)
        {
            case WeatherType.ClearSkies:
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                break;
            case WeatherType.Rainstorm:
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(true);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                break;
            case WeatherType.DryWinds:
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(true);
                }
                break;
            case WeatherType.FoggyPatch:
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                break;
            case WeatherType.PlagueOfLocusts:
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                break;
            case WeatherType.BloodMoon:
                if (coopRainstorm)
                {
                    coopRainstorm.SetActive(false);
                }
                if (coopDryWind)
                {
                    coopDryWind.SetActive(false);
                }
                if (coopBloodMoon)
                {
                    coopBloodMoon.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// isCoop picks which set of fields receives the objects; the other set is left as it was, so
    /// each player registers separately and a second call with the same flag replaces the earlier
    /// objects. thunderstorm, fog and plagueOfLocust are not set here.
    /// </summary>
    public void SetWeatherVariablesFromPlayer(bool isCoop, GameObject leaves, GameObject dust, GameObject windLines, GameObject rainstorm, GameObject dryWind, GameObject fog, GameObject plague, GameObject godRays, GameObject dustGlowBugForest, GameObject bloodMoon)
    {
        if (isCoop)
        {
            coopLeaves = leaves;
            coopDust = dust;
            coopWindLines = windLines;
            coopRainstorm = rainstorm;
            coopDryWind = dryWind;
            coopPlague = plague;
            coopGodRays = godRays;
            coopDustGlowBugForest = dustGlowBugForest;
            coopBloodMoon = bloodMoon;
        }
        else
        {
            playerLeaves = leaves;
            playerDust = dust;
            playerWindLines = windLines;
            playerRainstorm = rainstorm;
            playerDryWind = dryWind;
            playerPlague = plague;
            playerGodRays = godRays;
            playerDustGlowBugForest = dustGlowBugForest;
            playerBloodMoon = bloodMoon;
        }
    }

    /// <summary>
    /// Registers the three shared objects used for both players; until this runs, the thunder and
    /// fog steps are skipped by their null checks.
    /// </summary>
    public void SetWeatherVariablesFromController(GameObject thunders, GameObject fogGo, GameObject plague)
    {
        thunderstorm = thunders;
        fog = fogGo;
        plagueOfLocust = plague;
    }

    /// <summary>
    /// Turns off only the main player's god rays, leaving coopGodRays as is, and starts the
    /// thunderstorm when the biome's current weather is Rainstorm.
    /// </summary>
    public void ActivateExtrasAtNight() {
        if (playerGodRays != null)
        {
            playerGodRays.SetActive(false);
        }
        switch (GameController.currentBiome.type)
        {
            case BiomeType.HuntsmanGrove:
                break;
            case BiomeType.MonasteryGraveyard:
                break;
            case BiomeType.GlowbugForest:
                break;
            case BiomeType.SouthernBarrens:
                break;
            case BiomeType.HuntingGrounds:
                break;
            case BiomeType.SilverbaneBay:
                break;
            case BiomeType.CastleGardens:
                break;
            case BiomeType.SnowscaleTundra:
                break;
            default:
                break;
        }
        switch (GameController.currentBiome.weather.type)
        {
            case WeatherType.ClearSkies:
                break;
            case WeatherType.Rainstorm:
                ActivateThunderstorm();
                break;
            case WeatherType.DryWinds:
                break;
            case WeatherType.FoggyPatch:
                break;
            case WeatherType.PlagueOfLocusts:
                break;
            case WeatherType.BloodMoon:
                break;
        }
    }

    /// <summary>
    /// Net effect on the main player's god rays: on in MonasteryGraveyard and off in every other
    /// biome, because they are first switched off and then back on only for that biome. Stops the
    /// thunderstorm when the current weather is Rainstorm; coopGodRays is not touched.
    /// </summary>
    public void DisableExtrasAtNight()
    {
        if (playerGodRays != null)
        {
            playerGodRays.SetActive(false);
        }
        switch (GameController.currentBiome.type)
        {
            case BiomeType.MonasteryGraveyard:
                if (playerGodRays != null)
                {
                    playerGodRays.SetActive(true);
                }
                break;
            case BiomeType.HuntsmanGrove:
                break;
            case BiomeType.GlowbugForest:
                break;
            case BiomeType.SouthernBarrens:
                break;
            case BiomeType.HuntingGrounds:
                break;
            case BiomeType.SilverbaneBay:
                break;
            case BiomeType.CastleGardens:
                break;
            case BiomeType.SnowscaleTundra:
                break;
            default:
                break;
        }
        switch (GameController.currentBiome.weather.type)
        {
            case WeatherType.ClearSkies:
                break;
            case WeatherType.Rainstorm:
                DisableThunderstorm();
                break;
            case WeatherType.DryWinds:
                break;
            case WeatherType.FoggyPatch:
                break;
            case WeatherType.PlagueOfLocusts:
                break;
            case WeatherType.BloodMoon:
                break;
        }
    }

    /// <summary>
    /// Private; used by ChangeWeather for a night Rainstorm and by ActivateExtrasAtNight.
    /// </summary>
    void ActivateThunderstorm()
    {
        if (thunderstorm)
        {
            thunderstorm.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing when no thunderstorm object is registered.
    /// </summary>
    public void DisableThunderstorm() {
        if (thunderstorm)
        {
            thunderstorm.SetActive(false);
        }
    }
    void ActivatePlague()
    {

    }

    void DisablePlague() {
    }

    /// <summary>
    /// Hides one player's outdoor effects, chosen by playerController.isCoopPlayer. Leaves, dust,
    /// wind lines and glowbug dust are switched off in every biome without null checks, so that
    /// player's objects must be registered; god rays go off only in MonasteryGraveyard, then the
    /// rain, dry wind or blood moon object matching the current weather. The shared fog and
    /// thunderstorm are not touched, so they keep the state ChangeWeather gave them, and the other
    /// player's objects are unchanged.
    /// </summary>
    public void EnterHouse(Player.PlayerController playerController)
    {
        if (playerController.isCoopPlayer)
        {
            coopLeaves.SetActive(false);
            coopDust.SetActive(false);
            coopWindLines.SetActive(false);
            coopDustGlowBugForest.SetActive(false);
            switch (GameController.currentBiome.type)
            {
                case BiomeType.MonasteryGraveyard:
                    if (coopGodRays != null)
                    {
                        coopGodRays.SetActive(false);
                    }
                    break;
                case BiomeType.HuntsmanGrove:
                    break;
                case BiomeType.GlowbugForest:
                    break;
                case BiomeType.SouthernBarrens:
                    break;
                case BiomeType.HuntingGrounds:
                    break;
                case BiomeType.SilverbaneBay:
                    break;
                case BiomeType.CastleGardens:
                    break;
                case BiomeType.SnowscaleTundra:
                    break;
                default:
                    break;
            }
            // Only the per-player object matching the current weather is switched off;
            // FoggyPatch's fog is shared and stays as it is.
            switch (GameController.currentBiome.weather.type)
            {
                case WeatherType.ClearSkies:
                    if (coopRainstorm)
                    {
                        coopRainstorm.SetActive(false);
                    }
                    break;
                case WeatherType.Rainstorm:
                    if (coopRainstorm)
                    {
                        coopRainstorm.SetActive(false);
                    }
                    break;
                case WeatherType.DryWinds:
                    if (coopDryWind)
                    {
                        coopDryWind.SetActive(false);
                    }
                    break;
                case WeatherType.FoggyPatch:
                    break;
                case WeatherType.PlagueOfLocusts:
                    break;
                case WeatherType.BloodMoon:
                    if (coopBloodMoon)
                    {
                        coopBloodMoon.SetActive(false);
                    }
                    break;
            }
        }
        else
        {
            playerLeaves.SetActive(false);
            playerDust.SetActive(false);
            playerWindLines.SetActive(false);
            playerDustGlowBugForest.SetActive(false);
            switch (GameController.currentBiome.type)
            {
                case BiomeType.MonasteryGraveyard:
                    if (playerGodRays != null)
                    {
                        playerGodRays.SetActive(false);
                    }
                    break;
                case BiomeType.HuntsmanGrove:
                    break;
                case BiomeType.GlowbugForest:
                    break;
                case BiomeType.SouthernBarrens:
                    break;
                case BiomeType.HuntingGrounds:
                    break;
                case BiomeType.SilverbaneBay:
                    break;
                case BiomeType.CastleGardens:
                    break;
                case BiomeType.SnowscaleTundra:
                    break;
                default:
                    break;
            }
            // Unlike the coop branch, the rain and dry wind objects are used without null checks
            // here, so the main player's must be registered.
            switch (GameController.currentBiome.weather.type)
            {
                case WeatherType.ClearSkies:
                    playerRainstorm.SetActive(false);
                    break;
                case WeatherType.Rainstorm:
                    playerRainstorm.SetActive(false);
                    break;
                case WeatherType.DryWinds:
                    playerDryWind.SetActive(false);
                    break;
                case WeatherType.FoggyPatch:
                    break;
                case WeatherType.PlagueOfLocusts:
                    break;
                case WeatherType.BloodMoon:
                    if (playerBloodMoon)
                    {
                        playerBloodMoon.SetActive(false);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Restores one player's outdoor effects from currentBiome and its weather. Leaves, dust and
    /// wind lines come back only in HuntsmanGrove; MonasteryGraveyard restores god rays only when
    /// currentTime is 0, and GlowbugForest restores the glowbug dust. Biomes without a case, and
    /// the FoggyPatch and PlagueOfLocusts weathers, restore nothing.
    /// </summary>
    public void LeftHouse(Player.PlayerController playerController)
    {
        if (playerController.isCoopPlayer)
        {
            switch (GameController.currentBiome.type)
            {
                case BiomeType.HuntsmanGrove:
                    coopLeaves.SetActive(true);
                    coopDust.SetActive(true);
                    coopWindLines.SetActive(true);
                    break;
                case BiomeType.MonasteryGraveyard:
                    coopLeaves.SetActive(false);
                    coopDust.SetActive(false);
                    coopWindLines.SetActive(false);
                    if (coopGodRays != null)
                    {
                        // At any other currentTime the coop god rays stay off after leaving the
                        // house.
                        if (GameController.currentTime == 0)
                        {
                            coopGodRays.SetActive(true);
                        }
                    }
                    break;
                case BiomeType.GlowbugForest:
                    coopLeaves.SetActive(false);
                    coopDust.SetActive(false);
                    coopWindLines.SetActive(false);
                    if (coopDustGlowBugForest)
                    {
                        coopDustGlowBugForest.SetActive(true);
                    }
                    break;
                case BiomeType.SouthernBarrens:
                    break;
                case BiomeType.HuntingGrounds:
                    break;
                case BiomeType.SilverbaneBay:
                    break;
                case BiomeType.CastleGardens:
                    break;
                case BiomeType.SnowscaleTundra:
                    break;
                default:
                    break;
            }
            switch (GameController.currentBiome.weather.type)
            {
                case WeatherType.ClearSkies:
                    if (coopRainstorm)
                    {
                        coopRainstorm.SetActive(false);
                    }
                    break;
                case WeatherType.Rainstorm:
                    if (coopRainstorm)
                    {
                        coopRainstorm.SetActive(true);
                    }
                    break;
                case WeatherType.DryWinds:
                    if (coopDryWind)
                    {
                        coopDryWind.SetActive(true);
                    }
                    break;
                case WeatherType.FoggyPatch:
                    break;
                case WeatherType.PlagueOfLocusts:
                    break;
                case WeatherType.BloodMoon:
                    if (coopBloodMoon)
                    {
                        coopBloodMoon.SetActive(true);
                    }
                    break;
            }
        }
        else
        {
            switch (GameController.currentBiome.type)
            {
                case BiomeType.HuntsmanGrove:
                    // HuntsmanGrove() also turns on the coop player's leaves, dust and wind lines
                    // when they are registered, whatever the coop player's state.
                    HuntsmanGrove();
                    break;
                case BiomeType.MonasteryGraveyard:
                    playerLeaves.SetActive(false);
                    playerDust.SetActive(false);
                    playerWindLines.SetActive(false);
                    if (playerGodRays != null)
                    {
                        if (GameController.currentTime == 0)
                        {
                            playerGodRays.SetActive(true);
                        }
                    }
                    break;
                case BiomeType.GlowbugForest:
                    playerLeaves.SetActive(false);
                    playerDust.SetActive(false);
                    playerWindLines.SetActive(false);
                    // Not null-checked, unlike the coop branch, so the main player's glowbug dust
                    // must be registered.
                    playerDustGlowBugForest.SetActive(true);
                    break;
                case BiomeType.SouthernBarrens:
                    break;
                case BiomeType.HuntingGrounds:
                    break;
                case BiomeType.SilverbaneBay:
                    break;
                case BiomeType.CastleGardens:
                    break;
                case BiomeType.SnowscaleTundra:
                    break;
                default:
                    break;
            }
            // There is no ClearSkies case here, so the main player's rain is not touched, whereas
            // the coop branch switches coop rain off.
            switch (GameController.currentBiome.weather.type)
            {
                case WeatherType.Rainstorm:
                    playerRainstorm.SetActive(true);
                    break;
                case WeatherType.DryWinds:
                    playerDryWind.SetActive(true);
                    break;
                case WeatherType.BloodMoon:
                    if (playerBloodMoon)
                    {
                        playerBloodMoon.SetActive(true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Only MonasteryGraveyard does anything: it turns the main player's god rays on whatever the
    /// time, unlike LeftHouse, which checks currentTime.
    /// </summary>
    public void TurnOnVFXWithCoop()
    {
        switch (GameController.currentBiome.type)
        {
            case BiomeType.HuntsmanGrove:
                break;
            case BiomeType.MonasteryGraveyard:
                if (playerGodRays != null)
                {
                    playerGodRays.SetActive(true);
                }
                break;
            case BiomeType.GlowbugForest:
                break;
            case BiomeType.SouthernBarrens:
                break;
            case BiomeType.HuntingGrounds:
                break;
            case BiomeType.SilverbaneBay:
                break;
            case BiomeType.CastleGardens:
                break;
            case BiomeType.SnowscaleTundra:
                break;
        }
    }

    public void TurnOffVFXWithCoop()
    {
        switch (GameController.currentBiome.type)
        {
            case BiomeType.HuntsmanGrove:
                break;
            case BiomeType.MonasteryGraveyard:
                break;
            case BiomeType.GlowbugForest:
                break;
            case BiomeType.SouthernBarrens:
                break;
            case BiomeType.HuntingGrounds:
                break;
            case BiomeType.SilverbaneBay:
                break;
            case BiomeType.CastleGardens:
                break;
            case BiomeType.SnowscaleTundra:
                break;
        }
    }

    /// <summary>
    /// Sets the glowbug biome's ambient state for both players: glowbug dust on, leaves off, and
    /// the main player's god rays off. The main player's three objects are used without null
    /// checks; the coop ones are optional.
    /// </summary>
    void GlowBugForest()
    {
        playerDustGlowBugForest.SetActive(true);
        if (coopDustGlowBugForest != null)
        {
            coopDustGlowBugForest.SetActive(true);
        }
        playerLeaves.SetActive(false);
        if (coopLeaves != null)
        {
            coopLeaves.SetActive(false);
        }
        playerGodRays.SetActive(false);
    }

    /// <summary>
    /// Turns leaves, dust and wind lines on for the main player, whose objects must be registered,
    /// and for the coop player when its objects exist. Called by ChangeWeather,
    /// CoopSetWeatherOnStart and LeftHouse's main-player branch.
    /// </summary>
    void HuntsmanGrove()
    {
        playerLeaves.SetActive(true);
        playerDust.SetActive(true);
        playerWindLines.SetActive(true);
        if (coopLeaves)
        {
            coopLeaves.SetActive(true);
        }
        if (coopDust)
        {
            coopDust.SetActive(true);
        }
        if (coopWindLines)
        {
            coopWindLines.SetActive(true);
        }
    }

    /// <summary>
    /// Sets every per-player and shared effect object to off, skipping unregistered ones, so
    /// ChangeWeather can rebuild from a known state. The bool tests and the != null tests are
    /// equivalent here, since UnityEngine.Object overloads both to treat destroyed objects as null.
    /// The plague objects are not switched here.
    /// </summary>
    private void TurnOffEverything()
    {
        if (playerLeaves)
        {
            playerLeaves.SetActive(false);
        }
        if (playerDust)
        {
            playerDust.SetActive(false);
        }
        if (playerWindLines)
        {
            playerWindLines.SetActive(false);
        }
        if (coopLeaves)
        {
            coopLeaves.SetActive(false);
        }
        if (coopDust)
        {
            coopDust.SetActive(false);
        }
        if (coopWindLines)
        {
            coopWindLines.SetActive(false);
        }
        if (playerRainstorm)
        {
            playerRainstorm.SetActive(false);
        }
        if (coopRainstorm)
        {
            coopRainstorm.SetActive(false);
        }
        if (thunderstorm)
        {
            thunderstorm.SetActive(false);
        }
        if (playerDryWind)
        {
            playerDryWind.SetActive(false);
        }
        if (coopDryWind)
        {
            coopDryWind.SetActive(false);
        }
        if (fog)
        {
            fog.SetActive(false);
        }
        if (playerGodRays != null)
        {
            playerGodRays.SetActive(false);
        }
        if (coopGodRays != null)
        {
            coopGodRays.SetActive(false);
        }
        if (playerDustGlowBugForest != null)
        {
            playerDustGlowBugForest.SetActive(false);
        }
        if (coopDustGlowBugForest != null)
        {
            coopDustGlowBugForest.SetActive(false);
        }
        if (playerBloodMoon)
        {
            playerBloodMoon.SetActive(false);
        }
        if (coopBloodMoon)
        {
            coopBloodMoon.SetActive(false);
        }
    }
}
