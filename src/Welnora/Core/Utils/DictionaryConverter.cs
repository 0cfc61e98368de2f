using Newtonsoft.Json.Converters;

namespace Welnora.Core.Utils.Newtonsoft.Json.Converters {
    /// <summary>
    /// Reads JSON objects and arrays into Dictionary&lt;string, object&gt; and List&lt;object&gt;, as the
    /// Saltr library's converter does.
    /// </summary>
    public class DictionaryConverter : SLTNestedDictionaryConverter {
    }
}
