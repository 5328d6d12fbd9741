/*
 * Pins the member names of SerializerType and StorageLocation in value order, so renaming,
 * reordering or adding a member fails this test.
 */
using Enough.Storage;

namespace Enough.Tests
{
    public class StorageOptionsTests
    {
        [Fact]
        public void Options_AreTheNamesCallersUse()
        {
            Assert.Equal(new[] { "DataContractJson", "DataContractXml" }, Enum.GetNames<SerializerType>());
            Assert.Equal(new[] { "Local", "Roaming", "Temporary" }, Enum.GetNames<StorageLocation>());
        }
    }
}
