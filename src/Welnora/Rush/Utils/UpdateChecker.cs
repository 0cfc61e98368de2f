/*
 * Reports whether a newer app version exists. Check loads app data for the configured app id. On
 * success, the loaded version and the running version are turned into numbers and compared, and
 * CheckCompleteEvent is raised with true only when the loaded version is higher. A failed load
 * raises false. UpdateCheckerConfig.Instance must be set before construction and before the load
 * completes.
 */
using System;
using Welnora.Core.AppData;

namespace Welnora.Rush.Utils
{
    public class UpdateChecker
    {
        private DistributedAppData _appData;

        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check.
        /// </summary>
        public event Action<bool> CheckCompleteEvent = delegate { };

        public UpdateChecker()
        {
            _appData = CreateAppData();
            if (_appData != null)
            {
                _appData.AppDataLoadSucceed += OnAppDataLoadSucceed;
                _appData.AppDataLoadFailed += OnAppDataLoadFailed;
            }
        }

        public string TrackUrl
        {
            // Read from the loaded app data, so it is meaningful only after a successful load.
            get { return _appData.TrackUrl; }
        }

        public void Check()
        {
            _appData.Load();
        }

        private void OnAppDataLoadSucceed()
        {
            int verCurrent = Tools.ConvertVersionToNumber(UpdateCheckerConfig.Instance.Version);
            int verFromFile = Tools.ConvertVersionToNumber(_appData.Version);
            // Compared as numbers, so "1.10" (1100000) beats "1.9" (1090000).
            CheckCompleteEvent(verFromFile > verCurrent);
        }

        private void OnAppDataLoadFailed()
        {
            CheckCompleteEvent(false);
        }

        private DistributedAppData CreateAppData()
        {
            return new GooglePlayAppData(UpdateCheckerConfig.Instance.appId);
        }
    }
}
