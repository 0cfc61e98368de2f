/*
 * Keeps camel-cased property names but writes dictionary keys exactly as given. It does this by
 * replacing the key resolver on each dictionary contract that the base resolver builds.
 */
using System;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Utilities;
using Newtonsoft.Json.Linq;

namespace Newtonsoft.Json.Serialization
{
    public class SLTCamelCasePropertyNamesExceptDictionaryKeysContractResolver : CamelCasePropertyNamesContractResolver
    {
        protected override JsonDictionaryContract CreateDictionaryContract(Type objectType)
        {
            JsonDictionaryContract contract = base.CreateDictionaryContract(objectType);
            // This identity resolver takes the place of the camel-casing the base class would
            // otherwise apply to dictionary keys.
            contract.DictionaryKeyResolver = (propertyName) =>
            {
                return propertyName;
            };
            return contract;
        }
    }
}
