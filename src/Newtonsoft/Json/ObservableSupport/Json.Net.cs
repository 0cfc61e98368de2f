using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Utilities;
using System.Security;
using System.Text;
using System.ComponentModel;
using System.Collections.Specialized;

namespace Newtonsoft.Json.ObservableSupport
{
    /// <summary>
    /// Declared in the library's own namespace, so a type that implements only the framework
    /// interface of the same name does not satisfy this one.
    /// </summary>
    public interface INotifyCollectionChanged
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }

    public interface INotifyPropertyChanging
    {
        event PropertyChangingEventHandler PropertyChanging;
    }

    /// <summary>
    /// Values are pinned explicitly, so reordering the members does not change their numbers.
    /// </summary>
    public enum NotifyCollectionChangedAction
    {
        Add = 0,
        Remove = 1,
        Replace = 2,
        Move = 3,
        Reset = 4
    }

    public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
    /// <summary>
    /// Fires before a property changes, while the old value can still be read.
    /// </summary>
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}

namespace Newtonsoft.Json.Schema
{
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}

namespace Newtonsoft.Json.Converters
{
    internal interface IXmlNode { }

    /// <summary>
    /// Represents an XML declaration.
    /// </summary>
    internal interface IXmlDeclaration : IXmlNode
    {
        /// <summary>
        /// Gets the XML declaration version.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets or sets the XML declaration encoding.
        /// </summary>
        string Encoding { get; set; }

        /// <summary>
        /// Gets or sets the XML declaration standalone.
        /// </summary>
        string Standalone { get; set; }
    }

    /// <summary>
    /// Represents an XML element.
    /// </summary>
    internal interface IXmlElement : IXmlNode
    {
        /// <summary>
        /// The attribute is passed as a generic node, so callers must pass an attribute node.
        /// </summary>
        void SetAttributeNode(IXmlNode attribute);

        /// <summary>
        /// Looks up the prefix bound to the given namespace URI in this element's scope.
        /// </summary>
        string GetPrefixOfNamespace(string namespaceURI);
    }

    /// <summary>
    /// Specifies how dates are formatted when writing JSON text.
    /// </summary>
    public enum JsonDateTimeSerializationMode
    {
        /// <summary>
        /// Local and Utc convert the value first. Unspecified drops the kind. RoundtripKind keeps
        /// the value's DateTimeKind unchanged.
        /// </summary>
        Local,
        Utc,
        Unspecified,
        RoundtripKind
    }
}

namespace Newtonsoft.Json.Linq
{
    /// <summary>
    /// Represents a collection of <see cref="JToken"/> objects.
    /// </summary>
    /// <typeparam name="T">The type of token</typeparam>
    public interface IJEnumerable<out T> : IEnumerable, IEnumerable<T> where T : JToken
    {
        /// <summary>
        /// Indexing by key applies the key to every token in the sequence and returns one flattened
        /// sequence of the results.
        /// </summary>
        IJEnumerable<JToken> this[object key] { get; }
    }
}

namespace Newtonsoft.Json.Serialization
{
    /// <summary>
    /// Used by <see cref="JsonSerializer"/> to resolves a <see cref="JsonContract"/> for a given <see cref="Type"/>.
    /// </summary>
    public interface IContractResolver
    {
        /// <summary>
        /// Resolves the contract for a given type.
        /// </summary>
        /// <param name="type">The type to resolve a contract for.</param>
        /// <returns>The contract for a given type.</returns>
        JsonContract ResolveContract(Type type);
    }

    /// <summary>
    /// Exposes the class a metadata type attribute points at, so its member attributes can be read.
    /// </summary>
    internal interface IMetadataTypeAttribute
    {
        Type MetadataClassType { get; }
    }

    /// <summary>
    /// Provides methods to get and set values.
    /// </summary>
    public interface IValueProvider
    {
        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="target">The target to set the value on.</param>
        /// <param name="value">The value to set on the target.</param>
        void SetValue(object target, object value);

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="target">The target to get the value from.</param>
        /// <returns>The value.</returns>
        object GetValue(object target);
    }

    /// <summary>
    /// Arguments are positional and must match the parameter order of the constructor being called.
    /// </summary>
    public delegate object ObjectConstructor<T>(params object[] args);
}

namespace Newtonsoft.Json.Utilities
{
    /// <summary>
    /// Exposes the wrapped instance, so code can get the original object back from the wrapper.
    /// </summary>
    internal interface IWrappedCollection : IList
    {
        object UnderlyingCollection { get; }
    }

    internal interface IWrappedDictionary : IDictionary
    {
        object UnderlyingDictionary { get; }
    }

    internal interface IWrappedList : IList
    {
        object UnderlyingList { get; }
    }

    internal delegate T Creator<T>();

    /// <summary>
    /// Takes no arguments and returns an untyped object.
    /// </summary>
    public delegate object D1();

    /// <summary>
    /// The target is passed separately from the argument array, so static and instance calls share
    /// one shape.
    /// </summary>
    internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}
