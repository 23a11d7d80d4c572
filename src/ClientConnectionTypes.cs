/*
 * Enumerates client connection kinds; Unknown is first, so it is the default.
 */
namespace ELVIRIA.Windows.Client.UI
{
    public enum ClientConnectionTypes
    {
        Unknown,
        None,
        Ethernet,
        Existing,
        Wifi
    };
}
