/*
 * Looks up an Android app's published version through a market query service. When the response
 * has a non-null version entry, it stores that version along with a market link built from the app
 * id.
 */
namespace Welnora.Core.AppData
{
    public class GooglePlayAppData : DistributedAppData
    {
        public GooglePlayAppData(string appId)
            : base(string.Format("https://androidquery.appspot.com/api/market?app={0}", appId))
        {
            AppId = appId;
        }

        protected override bool ParseAppData(System.Collections.Generic.IDictionary<string, object> data)
        {
            if (data != null && data.ContainsKey("version"))
            {
                if(data == null || !data.ContainsKey("version") || data["version"] == null)
                    return false;
                // Any value type is accepted here; ToString turns, for example, a numeric version
                // into its text form.
                Version = data["version"].ToString();
                TrackUrl = "market://details?id=" + AppId;
                return true;
            }
            else
                return false;
        }
    }
}
