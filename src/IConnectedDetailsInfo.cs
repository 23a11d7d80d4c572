/*
 * Contract taking connection data through UpdateDetails, where updateall defaults to false, plus
 * UpdateUI.
 */
using ELVIRIAWindowsClientCOMAdapterServerLib;

namespace ELVIRIA.Windows.Client.UI
{
    public interface IConnectedDetailsInfo
    {
        void UpdateDetails(IConnection connectionData, bool updateall = false);
        void UpdateUI();
    }
}
