using System.Runtime.Serialization.Json;
using Windows.Storage;

namespace Enough.Storage
{
    /// <summary>
    /// Wether to use data contract JSON or XML serialization
    /// </summary>
    public enum SerializerType
    {
        /// <summary>
        /// Selects DataContractJsonSerializer; DataContractXml selects DataContractSerializer
        /// instead.
        /// </summary>
        DataContractJson,
        DataContractXml
    }
}
