/*
 * Enumerates hotspot categories; Unknown is first, so it is the default.
 */
namespace ELVIRIA.Windows.Client.UI
{
    public enum HotspotTypes
    {
        Unknown,
        Encrypted,
        ThirdParty,
        Private,
        Partner,
        ATT
    };
}
