/*
 * Where data is stored: on the device or a memory card.
 */
namespace Marathon.Mobile.Utilities
{
    public enum StorageLocation
    {
        Device,
        MemoryCard
    }
}
