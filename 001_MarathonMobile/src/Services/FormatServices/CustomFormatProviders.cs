/*
 * Hands out a byte format provider, newly created on every read.
 */
namespace Marathon.Mobile.Services.FormatServices
{
    public static class CustomFormatProviders
    {
        public static ByteFormatProvider Byte => new ByteFormatProvider();
    }
}
