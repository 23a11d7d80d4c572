/*
 * Names two security items: Firewall is explicitly zero and AntiMalware is one.
 */
using ELVIRIAWindowsClientCOMAdapterServerLib;

namespace ELVIRIA.Windows.Client.UI
{
    public enum SecurityItems
    {
        Firewall = 0,
        AntiMalware
    }
}
