using Windows.Storage;

namespace Enough.Storage
{
    /// <summary>
    /// Location for stored data which determines when they will be removed.
    /// </summary>
    public enum StorageLocation
    {
        /// <summary>
        /// Data will remain
        /// </summary>
        Local,
        /// <summary>
        /// Data will bes synchronized between devices
        /// </summary>
        Roaming,
        /// <summary>
        /// Data can be removed at any time, e.g. when the device encounters low memory
        /// </summary>
        Temporary
    }

}
