/*
 * Queries the iTunes lookup service for an app id and takes the track URL and version from the
 * first entry of the results array. Each of these counts as a failed parse: a resultCount of zero
 * or less, a missing or empty results list, or a first entry missing either key. A missing
 * resultCount by itself is allowed.
 */
using Welnora.Core.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Welnora.Core.AppData
{
    public class ITunesAppData : DistributedAppData
    {
        public ITunesAppData(string appId)
            : base(string.Format("http://itunes.apple.com/lookup?id={0}", appId))
        {
        }

        protected override bool ParseAppData(IDictionary<string, object> data)
        {
            IEnumerable<object> resultsJson = null;

            if (data.ContainsKey("resultCount"))
            {
                // int.Parse throws on non-numeric text; the base callback catches that exception
                // and reports a load failure.
                var resultsCount = int.Parse(data["resultCount"].ToString());
                if (resultsCount <= 0)
                    return false;
            }

            if (data.ContainsKey("results"))
            {
                // If the value is not an IEnumerable of objects, the cast throws, and the base
                // callback turns that into a load failure.
                resultsJson = (IEnumerable<object>)data["results"];
                if (resultsJson == null || !resultsJson.Any())
                    return false;

                var firstResultJson = resultsJson.First().ToDictionaryOrNull();
                if (firstResultJson != null && firstResultJson.ContainsKey("trackViewUrl") && firstResultJson.ContainsKey("version"))
                {
                    TrackUrl = firstResultJson["trackViewUrl"].ToString();
                    Version = firstResultJson["version"].ToString();
                    return true;
                }
            }

            return false;
        }
    }
}
