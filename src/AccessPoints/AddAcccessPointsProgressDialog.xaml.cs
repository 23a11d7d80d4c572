using System;
using System.Collections.Generic;
using System.ComponentModel;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;
using ELVIRIA.Windows.Client.UI.Properties;

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
  /// <summary>
  ///   Interaction logic for AddAcccessPointsProgressDialog.xaml
  /// </summary>
  public partial class AddAcccessPointsProgressDialog
  {
    #region Private variables
    /// <summary>
    /// Logger kept for the lifetime of the dialog; not read by any method shown here.
    /// </summary>
    private readonly ILogger m_logger;
    /// <summary>
    /// Set once closing has run so late progress callbacks are ignored instead of touching a closed
    /// window.
    /// </summary>
    private bool m_isClosed;
    private readonly Dictionary<UpdateComponentType, string> m_typeToResourceKeyMap = new Dictionary<UpdateComponentType, string>();
    private readonly Action m_cancelAction;
    #endregion
    #region Public properties
    public int Maximum
    {
      set { m_progressBar.Maximum = value; }
    }

    public DialogResultType Result { get; private set; }
  #endregion
    #region Constructor
    /// <summary>
    ///   Construct an AddaccessPointsProgressDialog.
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="cancelAction"></param>
    public AddAcccessPointsProgressDialog(ILogger logger, Action cancelAction)
    {
      InitializeComponent();
      m_logger = logger;
      // Starts as Cancelled so that closing the window before a success or failure report runs the
      // cancel action.
      Result = DialogResultType.Cancelled;

      m_cancelAction = cancelAction;

      APDatabaseDownloadingTitle.Title = Globals.MainWindow.GetString("APDatabaseDownloadingTitle");

      m_typeToResourceKeyMap[UpdateComponentType.AP] = "AP";
      m_typeToResourceKeyMap[UpdateComponentType.CoreDB] = "CoreDB";
      m_typeToResourceKeyMap[UpdateComponentType.EMEA] = "EMEA";
      m_typeToResourceKeyMap[UpdateComponentType.NA] = "NA";
      m_typeToResourceKeyMap[UpdateComponentType.PRC] = "PRC";
      m_typeToResourceKeyMap[UpdateComponentType.SA] = "SA";
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Progress step: a failure closes with Failed, None as the next component closes with
    /// Successful, anything else shows that component's name.
    /// </summary>
    public void UpdateProgress(bool successful, UpdateComponentType nextComponent, int numberComplete)
    {
      if (m_isClosed)
        return;
      if (!successful)
      {
        // Result is set before DialogResult, which closes the window, so OnClosing sees Failed and
        // does not run the cancel action.
        Result = DialogResultType.Failed;
        DialogResult = false;
        Close();
      }
      else
      {
        m_progressBar.Value = numberComplete;

        // When the next component to process is nothing, then we know we are done.
        if (nextComponent == UpdateComponentType.None)
        {
          // Result is set before DialogResult, which closes the window, so the cancel action does
          // not run.
          Result = DialogResultType.Successful;
          DialogResult = true;
          Dispatcher.BeginInvoke(new Action(Close));
        }
        else
        {
          string downloadingMessage = Properties.Resources.DownloadingDatabase;
          // The map has no entry for None or any type not added in the constructor, so such a
          // value here throws KeyNotFoundException.
          string databaseNameMessage = ELVIRIAResUtils.GetResString(m_typeToResourceKeyMap[nextComponent]);
          m_textBlock.Text = string.Format(downloadingMessage, databaseNameMessage);
        }
      }
    }
    #endregion
    #region Private Methods
    /// <summary>
    /// Any close while Result is still Cancelled, such as the user closing the window, runs the
    /// cancel action exactly once before the base handling.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
      if (Result == DialogResultType.Cancelled)
      {
        m_cancelAction();
      }
      base.OnClosing(e);
      // Set after the base call, so progress updates are ignored from here on.
      m_isClosed = true;
    }
    #endregion
    #region Enums
    public enum DialogResultType
    {
      Successful,
      Failed,
      Cancelled
    } ;
  #endregion
  }
}
