/*
 * Exercises three biome-related components in the test engine: the portal popup that lists biomes
 * to travel to, the resource-source spawner, and the weather controller's effects. Each test
 * builds database entries as ScriptableObject instances and plain GameObjects through the
 * MerchantWorld helpers, sets the GameController statics those components read, then activates
 * objects or steps the engine and asserts on what became visible. The popup test uses whole biomes
 * from the Biome helper, while the weather test keeps only the weather entry each one carries.
 */
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using W = Game.Tests.MerchantWorld;

namespace Game.Tests
{
    public class BiomeTests : EngineTest
    {
        /// <summary>
        /// Builds a biome of the given type with a fresh weather entry of its own, so no two biomes
        /// share one weather object.
        /// </summary>
        static BiomeDatabaseEntry Biome(BiomeType type, WeatherType weather)
        {
            var biome = ScriptableObject.CreateInstance<BiomeDatabaseEntry>();
            biome.type = type;
            biome.weather = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            biome.weather.type = weather;
            return biome;
        }

        /// <summary>
        /// The weather title and description share one Text and the picture and frame share one
        /// Image, so the assertions can tell apart only the name and weather texts.
        /// </summary>
        static BiomeSelector Selector(Transform popup)
        {
            var selector = W.Add<BiomeSelector>(popup);
            selector.biomeName = W.Text(selector);
            selector.biomeWeather = W.Text(selector);
            selector.overWeatherTitle = selector.overWeatherDesc = W.Text(selector);
            selector.biomeImage = selector.frame = selector.gameObject.AddComponent<Image>();
            return selector;
        }

        [Fact]
        public void ThePortalPopupOffersTwoOtherBiomesWithTheirWeatherAndStopsTime()
        {
            var db = W.Databases();
            db.biomeDatabase = ScriptableObject.CreateInstance<BiomeDatabase>();
            BiomeDatabaseEntry grove = Biome(BiomeType.HuntsmanGrove, WeatherType.ClearSkies);
            db.biomeDatabase.biomes = new List<BiomeDatabaseEntry>
            {
                grove, Biome(BiomeType.GlowbugForest, WeatherType.Rainstorm), Biome(BiomeType.SilverbaneBay, WeatherType.FoggyPatch)
            };
            // The grove is current, so the assertions expect it to be left out: the two other
            // biomes fill biome1 and biome2 and biome3 stays hidden.
            GameController.currentBiome = grove;
            W.Hud();
            GameController.dialogIsActive = false;
            GameController.playerIsPlayingWithGamepad = false;
            GameController.playerControlRemoved = false;

            // Created inactive and switched on only after its selectors and buttons are set, so
            // whatever it does on enabling finds them wired.
            var popup = W.Add<ChangeBiomePopup>(null, false);
            GameObject popupGo = popup.gameObject;
            popup.biome1 = Selector(popupGo.transform);
            popup.biome2 = Selector(popupGo.transform);
            popup.biome3 = Selector(popupGo.transform);
            popup.buttonAOptionOne = popup.buttonAOptionTwo = popup.buttonAOptionThree = W.Go();
            popupGo.SetActive(true);

            // Sorting makes the check independent of which selector got which biome.
            var shown = new[] { popup.biome1, popup.biome2 }.Select(b => b.biomeName.text + "/" + b.biomeWeather.text).OrderBy(x => x);
            Assert.Equal(new[] { "Glowbug erdő/Esővihar", "Silverbane-öböl/Ködös terület" }, shown);
            Assert.False(popup.biome3.gameObject.activeSelf);
            Assert.Equal(Color.gray, popup.biome1.biomeName.color);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(GameController.playerControlRemoved);

            // Closing must undo both effects of opening: time resumes at scale 1 and control
            // returns.
            popupGo.SetActive(false);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(GameController.playerControlRemoved);
        }

        [Fact]
        public void TheSpawnerScattersItsSourcesAndLeavesResourcesOnExactlyNumWithResources()
        {
            GameObject prefab = EngineLoop.MakePrefab(W.Go());
            W.Go(W.Go(prefab.transform).transform);
            prefab.AddComponent<Animator>();
            prefab.AddComponent<ResourceSource>().maxDrops = 2;

            var area = W.Go();
            // A 10 by 10 box around the origin, so every copy must land with x between -5 and 5.
            area.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
            var spawner = area.AddComponent<ResourceSource_Spawner>();
            spawner.objResourceSource = prefab;
            spawner.numToSpawn = 4;
            // Of four copies only two keep drops; the assertion expects the other two to end with
            // a maxDrops of 0 or less.
            spawner.numWithResources = 2;
            EngineLoop.Step();

            ResourceSource[] sources = area.GetComponentsInChildren<ResourceSource>();
            Assert.Equal(4, sources.Length);
            Assert.Equal(2, sources.Count(s => s.maxDrops > 0));
            Assert.All(sources, s => Assert.InRange(s.transform.position.x, -5f, 5f));
        }

        [Fact]
        public void ANewWeatherSwitchesTheGroveEffectsAndARainyNightBringsThunder()
        {
            var db = W.Databases();
            db.weatherDatabase = ScriptableObject.CreateInstance<WeatherDatabase>();
            WeatherDatabaseEntry[] assets = new[] { WeatherType.ClearSkies, WeatherType.Rainstorm, WeatherType.DryWinds }
                .Select(type => Biome(BiomeType.HuntsmanGrove, type).weather).ToArray();
            // Dry winds is numbered past the count, so one free id is left without an unnumbered asset to take it.
            assets[0].id = 0;
            // Rainstorm's id is left unset; after loading, the assertion expects the set ids 0 and
            // 5 to be kept and the unset one to be given 1.
            assets[2].id = 5;
            foreach (WeatherDatabaseEntry asset in assets)
            {
                Resources.Add("Weather", asset);
            }
            db.weatherDatabase.AddWeatherToDatabaseAndSetIds();
            Assert.Equal(new[] { 0, 1, 5 }, db.weatherDatabase.weather.Select(w => w.id));
            GameController.currentBiome = Biome(BiomeType.HuntsmanGrove, WeatherType.Rainstorm);
            GameController.currentWeather = -1;
            GameController.currentTime = 0;
            var weather = W.Add<WeatherController>();
            WeatherController.instance = weather;
            // Seven inactive effects in field order, so each bool in the arrays below reads
            // leaves, dust, wind lines, rainstorm, thunderstorm, dry wind and forest dust.
            GameObject[] fx = Enumerable.Range(0, 7).Select(_ => W.Go(null, false)).ToArray();
            weather.playerLeaves = fx[0];
            weather.playerDust = fx[1];
            weather.playerWindLines = fx[2];
            weather.playerRainstorm = fx[3];
            weather.thunderstorm = fx[4];
            weather.playerDryWind = fx[5];
            weather.playerDustGlowBugForest = fx[6];

            GameController.ChangeCurrentWeatherWithType(WeatherType.Rainstorm);
            // A rainstorm in the grove lights the first four effects; thunder waits for the night
            // call, and dry wind and forest dust stay off.
            Assert.Equal(new[] { true, true, true, true, false, false, false }, fx.Select(x => x.activeSelf));
            weather.ActivateExtrasAtNight();
            Assert.True(weather.thunderstorm.activeSelf);

            GameController.ChangeCurrentWeatherWithType(WeatherType.DryWinds);
            // Dry winds swaps the rain for dry wind and drops the thunder, while leaves, dust and
            // wind lines stay on.
            Assert.Equal(new[] { true, true, true, false, false, true, false }, fx.Select(x => x.activeSelf));
        }
    }
}
