/*
 * Names three auto-connect choices: enable, disable, or no change.
 */
namespace ELVIRIA.Windows.Client.UI
{
    public enum AutoConnectEnum
    {
        AutoConnectEnable,
        AutoConnectDisable,
        AutoConnectNoChange
    }
}
