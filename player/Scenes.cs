// The host's part: the scene data that Scenes.txt would need a line per item for (sounds, themes,
// the skin pairs and items, pools and resources), built in code from the game's own enums.
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Welnora.Pool;
using Welnora.Pool.Rush;
using Welnora.Rush;
using Welnora.Rush.Gameplay;
using Welnora.Rush.Skin;

namespace Player
{
    public static partial class Scenes
    {
        const int ThemesCount = 16;

        /// <summary>Pairs whose names do not spell their two SkinIds.</summary>
        static readonly Dictionary<string, SkinId> PairPartNames = new Dictionary<string, SkinId>
        {
            { "Hat", SkinId.MagicHat }, { "Lama", SkinId.DalaiLama }, { "Chick", SkinId.Chicken },
            { "Erdogan_Putin/Putin", SkinId.Putin2 }, { "Tsipras_Merkel/Merkel", SkinId.Merkel2 }, { "Trudeau_Queen/Queen", SkinId.Queen2 },
        };

        static void SetField(object target, string name, object value) => FieldOf(target.GetType(), name).SetValue(target, value);

        static void AudioEntries(GameObject go) =>
            SetField(go.GetComponent<AudioPlayer>(), "_audioEntrys", Enum.GetValues(typeof(GameSound)).Cast<GameSound>()
                .Select(s => new AudioEntry { name = s, clip = AudioClip.Create(s.ToString(), 44100, 1, 44100, false) }).ToList());

        static void Themes(GameObject go) =>
            SetField(go.GetComponent<Welnora.Rush.Managers.ThemeManager>(), "_themes", Enumerable.Range(0, ThemesCount)
                .Select(i => new ThemeSettings { themeName = "Theme" + i, backgroundColor = Color.black, tutorialFadeLimit = 0.6f }).ToList());

        static void SkinPairList(GameObject go)
        {
            var pairs = new List<SkinPair>();
            foreach (SkinPairID id in Enum.GetValues(typeof(SkinPairID)))
            {
                var pair = Create(go, id.ToString()).AddComponent<SkinPair>();
                var names = id.ToString().Split('_');
                SetField(pair, "_firstSkinId", SkinIdOf(id, names[0]));
                SetField(pair, "_secontSkinId", SkinIdOf(id, names[1]));
                pair.Id = id;
                pair.isEnabled = true;
                pair.order = (int)id;
                pairs.Add(pair);
            }
            SetField(go.GetComponent<SkinPairs>(), "_skinPairs", pairs);
        }

        static SkinId SkinIdOf(SkinPairID pair, string name) =>
            PairPartNames.TryGetValue(pair + "/" + name, out var id) || PairPartNames.TryGetValue(name, out id) ? id : (SkinId)Enum.Parse(typeof(SkinId), name);

        /// <summary>The pools and their prefabs: one tile, obstacle and pipe per theme, named as ThemeManager names them.</summary>
        static void Pools(GameObject go)
        {
            var themed = Enumerable.Range(0, ThemesCount);
            Pool(go, PoolNames.Default);
            Pool(go, PoolNames.Tile, themed.Select(i => "TileLight" + i).Append("BonusTile").Select(Tile).ToArray());
            Pool(go, PoolNames.Gem, GemPrefab("Gem"), GemPrefab("GemBonus"));
            Pool(go, PoolNames.Obstacle, themed.Select(i => Prefab("Obstacle" + i, GONames.ObstacleViewTop, GONames.ObstacleViewBottom)).ToArray());
            Pool(go, PoolNames.Slider, Prefab("Slider", GONames.View));
            Pool(go, PoolNames.Pipe, themed.Select(i => "Pipe" + i).Append("PipeBonus").Select(n => Prefab(n, GONames.View)).ToArray());
        }

        static void Pool(GameObject parent, string name, params Transform[] prefabs)
        {
            var pool = Create(parent, name).AddComponent<SpawnPool>();
            pool.poolName = name;
            pool.prefabs = prefabs.ToList();
        }

        static Transform Prefab(string name, params string[] renderers)
        {
            using (EngineHost.AssetScope())
            {
                var root = new GameObject(name);
                foreach (var child in renderers) Create(root, child).AddComponent<SpriteRenderer>().sprite = Placeholder(name + "/" + child);
                return root.transform;
            }
        }

        static Transform Tile(string name)
        {
            var tile = Prefab(name, GONames.View);
            using (EngineHost.AssetScope())
            {
                tile.tag = GOTags.Tile;
                var view = tile.gameObject.AddComponent<TileView>();
                view.lightSprite = Placeholder(name + "/Light");
                view.darkSprite = Placeholder(name + "/Dark");
                tile.gameObject.AddComponent<PoolableTile>().poolName = PoolNames.Tile;
            }
            return tile;
        }

        static Transform GemPrefab(string name)
        {
            var gem = Prefab(name, GONames.View, "Point");
            using (EngineHost.AssetScope())
            {
                gem.gameObject.AddComponent<View>();
                gem.gameObject.AddComponent<Animator>();
                gem.gameObject.AddComponent<Gem>().point = gem.Find("Point").GetComponent<SpriteRenderer>();
            }
            return gem;
        }

        static void LanguageItems(GameObject content)
        {
            foreach (Language language in Enum.GetValues(typeof(Language)))
            {
                if (language == Language.Auto || language == Language.Default) continue;
                var item = Create(content, language.ToString()).AddComponent<LanguageItemUI>();
                item.language = language;
                item.englishName = language.ToString();
                Create(item.gameObject, "Button").AddComponent<UnityEngine.UI.Button>();
                Create(item.gameObject, "Button/Name").AddComponent<UnityEngine.UI.Text>().text = item.englishName;
                Create(item.gameObject, "Button/SelectedBorder").SetActive(false);
            }
        }

        /// <summary>Assets loaded by path: skins, UI sprites, splash images.</summary>
        static void Resources(GameObject unused)
        {
            using (EngineHost.AssetScope())
            {
                var skins = new GameObject("SkinItemsSD");
                var items = new List<SkinItem>();
                foreach (SkinId id in Enum.GetValues(typeof(SkinId)))
                {
                    var item = Create(skins, id.ToString()).AddComponent<SkinItem>();
                    item.skinId = id;
                    item.faceLeftSprite = Placeholder(id + " faces left");
                    item.faceRightSprite = Placeholder(id + " faces right");
                    items.Add(item);
                }
                SetField(skins.AddComponent<SkinItems>(), "_skinItems", items);
                EngineHost.RegisterResource("Skins/SkinItemsSD", skins);

                var uiResources = new GameObject("UIResourcesSD");
                var manager = uiResources.AddComponent<UIResourceManager>();
                foreach (var f in typeof(UIResourceManager).GetFields())
                {
                    if (f.FieldType == typeof(Sprite)) f.SetValue(manager, Placeholder(f.Name));
                    if (f.FieldType == typeof(List<Sprite>)) f.SetValue(manager, Enumerable.Range(0, ThemesCount).Select(i => Placeholder(f.Name + i.ToString("00"))).ToList());
                }
                EngineHost.RegisterResource("UI/UIResourcesSD", uiResources);
            }
            foreach (var splash in new[] { "Default@2x~ipad", "Default-568@2x", "Default_iphone6plus" })
                EngineHost.RegisterResource("SplashScreens/" + splash, Placeholder(splash));
        }
    }
}
