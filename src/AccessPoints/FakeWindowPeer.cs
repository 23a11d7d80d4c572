using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
  /// <summary>
  ///   Provides a way of working around a peculiarity of WPF with WindowsFormsHost.  It requires a WindowAutomationPeer
  ///   but does not support it.  See this
  ///   [page](https://msdn.microsoft.com/en-us/library/ms753365(v=vs.110).aspx?cs-save-lang=1&cs-lang=csharp#code-snippet-2)
  /// </summary>
  public class FakeWindowPeer : WindowAutomationPeer
  {
    public FakeWindowPeer(Window window) : base(window)
    {
      
    }
    /// <summary>
    /// Returning null reports no child automation peers, so automation does not walk into the
    /// hosted content.
    /// </summary>
    protected override List<AutomationPeer> GetChildrenCore()
    {
      return null;
    }
  }
}
