using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BiomeTests : EngineTest
    {
        static BiomeDatabaseEntry Biome(BiomeType type, WeatherType weather)
        {
            var biome = ScriptableObject.CreateInstance<BiomeDatabaseEntry>();
            biome.type = type;
            biome.weather = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            biome.weather.type = weather;
            return biome;
        }

        static BiomeSelector Selector(Transform popup)
        {
            var go = new GameObject("Biome");
            go.transform.SetParent(popup);
            var selector = go.AddComponent<BiomeSelector>();
            selector.biomeName = MerchantWorld.Text(go.transform);
            selector.biomeWeather = MerchantWorld.Text(go.transform);
            selector.overWeatherTitle = MerchantWorld.Text(go.transform);
            selector.overWeatherDesc = MerchantWorld.Text(go.transform);
            selector.biomeImage = go.AddComponent<Image>();
            selector.frame = MerchantWorld.Text(go.transform).gameObject.AddComponent<Image>();
            return selector;
        }

        [Fact]
        public void ThePortalPopupOffersTwoOtherBiomesWithTheirWeatherAndStopsTime()
        {
            MerchantWorld.Save();
            DatabasesController db = MerchantWorld.Databases();
            db.biomeDatabase = ScriptableObject.CreateInstance<BiomeDatabase>();
            BiomeDatabaseEntry grove = Biome(BiomeType.HuntsmanGrove, WeatherType.ClearSkies);
            db.biomeDatabase.biomes = new List<BiomeDatabaseEntry>
            {
                grove, Biome(BiomeType.GlowbugForest, WeatherType.Rainstorm), Biome(BiomeType.SilverbaneBay, WeatherType.FoggyPatch)
            };
            GameController.currentBiome = grove;
            GameController.player = MerchantWorld.Player();
            GameController.HUD_Controller_Player = MerchantWorld.Hud(GameController.player);
            GameController.dialogIsActive = false;
            GameController.playerIsPlayingWithGamepad = false;
            GameController.playerControlRemoved = false;

            GameObject popupGo = MerchantWorld.Inactive("ChangeBiomePopup");
            var popup = popupGo.AddComponent<ChangeBiomePopup>();
            popup.biome1 = Selector(popupGo.transform);
            popup.biome2 = Selector(popupGo.transform);
            popup.biome3 = Selector(popupGo.transform);
            popup.buttonAOptionOne = popup.buttonAOptionTwo = popup.buttonAOptionThree = new GameObject("ButtonA");
            popupGo.SetActive(true);

            var shown = new[] { popup.biome1, popup.biome2 }.Select(b => b.biomeName.text + "/" + b.biomeWeather.text).OrderBy(x => x);
            Assert.Equal(new[] { "Glowbug erdő/Esővihar", "Silverbane-öböl/Ködös terület" }, shown);
            Assert.False(popup.biome3.gameObject.activeSelf);
            Assert.Equal(Color.gray, popup.biome1.biomeName.color);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(GameController.playerControlRemoved);

            popupGo.SetActive(false);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(GameController.playerControlRemoved);
        }

        [Fact]
        public void TheSpawnerScattersItsSourcesAndLeavesResourcesOnExactlyNumWithResources()
        {
            GameObject prefab = EngineLoop.MakePrefab(new GameObject("Bush"));
            var child = new GameObject("Sprite");
            child.transform.SetParent(prefab.transform);
            new GameObject("Leaves").transform.SetParent(child.transform);
            prefab.AddComponent<Animator>();
            prefab.AddComponent<ResourceSource>().maxDrops = 2;

            var area = new GameObject("Area");
            area.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
            var spawner = area.AddComponent<ResourceSource_Spawner>();
            spawner.objResourceSource = prefab;
            spawner.numToSpawn = 4;
            spawner.numWithResources = 2;
            EngineLoop.Step();

            ResourceSource[] sources = area.GetComponentsInChildren<ResourceSource>();
            Assert.Equal(4, sources.Length);
            Assert.Equal(2, sources.Count(s => s.maxDrops > 0));
            Assert.All(sources, s => Assert.InRange(s.transform.position.x, -5f, 5f));
        }
    }
}
