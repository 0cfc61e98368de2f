namespace Welnora.Rush.Managers
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Welnora.Rush.Utils;

    using Newtonsoft.Json;
    using Saltr.UnitySdk.ApiCall;
    using Saltr.UnitySdk.Domain.InternalModel;
    using Saltr.UnitySdk.Domain.Model;
    using Saltr.UnitySdk.Network;

    using UnityEngine;

    /// <summary>
    /// The game's Saltr client: the app data from the copy bundled under Resources/Saltr, then from
    /// the server; the heroes settings, the experiments, the level collections, and each level's
    /// content, bundled or downloaded.
    /// </summary>
    public class RushSaltr
    {
        private const string ClientKey = "rush";
        private const string AppDataPath = "Saltr/AppData";
        private const string HeroesFeatureToken = "Heroes";
        private const string LevelsToken = "Levels";

        public List<SLTLevel> GameLevels { get; private set; }
        public List<SLTLevel> BonusLevels { get; private set; }

        public void Init()
        {
            ApplyAppData(Resources.Load<TextAsset>(AppDataPath).text);
        }

        /// <summary>
        /// Asks the server for the app data; the callback tells whether it came and was applied.
        /// </summary>
        public void Sync(Action<bool> callback)
        {
            var apiCall = new SLTApiCallGetAppData(ClientKey, SystemInfo.deviceUniqueIdentifier);
            apiCall.Execute(result => callback(result.Error == null && ApplyAppData(result.Text)));
        }

        /// <summary>
        /// A bundled content is set at once; else it is downloaded from the level's address and set
        /// when it comes, so Content stays null until then. Each load regenerates the boards.
        /// </summary>
        public void LoadLevelContent(SLTLevel level)
        {
            var bundled = Resources.Load<TextAsset>("Saltr" + Path.ChangeExtension(new Uri(level.Url).AbsolutePath, null));
            if (bundled != null)
            {
                level.Content = SLTInternalLevelContent.Deserialize(bundled.text).RegenerateBoards();
                return;
            }
            SLTDownloadManager.Instance.AddDownload(level.Url, result =>
            {
                if (result.Error == null)
                {
                    level.Content = SLTInternalLevelContent.Deserialize(result.Text).RegenerateBoards();
                }
            }, 0f, SLTDownloadResultType.Text);
        }

        private bool ApplyAppData(string json)
        {
            var appData = JsonConvert.DeserializeObject<SLTResponse<SLTAppData>>(json).Response[0];
            if (!appData.Success)
            {
                return false;
            }
            foreach (var feature in appData.Features)
            {
                switch (feature.Token)
                {
                    case HeroesFeatureToken:
                        GameSettings.Heroes = feature.Properties;
                        break;
                    case MainLevelProvider.LevelCollectionFeatureToken:
                        GameLevels = ToLevels(feature);
                        break;
                    case BonusLevelProvider.BonusLevelCollectionFeatureToken:
                        BonusLevels = ToLevels(feature);
                        break;
                }
            }
            RushAnalytics.Instance.Experiments = appData.Experiments;
            return true;
        }

        private static List<SLTLevel> ToLevels(SLTInternalFeature feature)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, List<SLTLevel>>>(feature.PropertiesJson)[LevelsToken];
        }
    }
}
