/*
 * Lets the user choose regional access point databases (NA, SA, EMEA, AP, PRC) with check boxes
 * and install them through an IAccessPointUpdater. Each check box gets one member of the updater's
 * installed-components collection as its DataContext, and that whole collection is later handed to
 * StartUpdate. The Add button is enabled only while an enabled box is ticked. Clicking it starts
 * the update, shows AddAcccessPointsProgressDialog modally while it listens to the updater's
 * progress event, reports the outcome, and then reloads the collection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;
using ELVIRIA.Windows.Client.UI.Properties;

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
  /// <summary>Interaction logic for AddAccessPointDatabases.xaml</summary>
  public partial class AddAccessPointDatabases : Window
  {
    #region Private variables
    private readonly ILogger m_logger;
    private readonly IAccessPointUpdater m_updater;
    /// <summary>
    /// Replaced by each UpdateDataContext call, so StartUpdate always receives the collection
    /// currently bound to the check boxes.
    /// </summary>
    private UpdatableComponentCollection m_updatableCollection;
    #endregion

    #region Constructor
    /// <summary>
    ///   Construct a window for adding the access point databases.
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="updater"></param>
    public AddAccessPointDatabases(ILogger logger, IAccessPointUpdater updater)
    {
      this.InitializeComponent();
      this.m_logger = logger;
      this.m_updater = updater;
      this.AddAccessPointDatabaseTitle.Title = Globals.MainWindow.GetString("AddAccessPointDatabaseTitle");
      this.m_groupBox.Header = Globals.MainWindow.GetString("AddAPHeader");
      this.m_AddAPMessage.Text = Globals.MainWindow.GetString("AddAPMessage");

      this.m_updatableCollection = this.m_updater.GetInstalledComponents();
      this.m_naCheckBox.Content = Globals.MainWindow.GetString("NA");
      // All five check boxes share this handler, so any click recomputes the Add button state from
      // every box.
      this.m_naCheckBox.Click += this.HandleCheckBoxSelectionChanged;

      this.m_saCheckBox.Content = Globals.MainWindow.GetString("SA");
      this.m_saCheckBox.Click += this.HandleCheckBoxSelectionChanged;

      this.m_emeaCheckBox.Content = Globals.MainWindow.GetString("EMEA");
      this.m_emeaCheckBox.Click += this.HandleCheckBoxSelectionChanged;
 
      this.m_apCheckBox.Content = Globals.MainWindow.GetString("AP");
      this.m_apCheckBox.Click += this.HandleCheckBoxSelectionChanged;

      this.m_prcCheckBox.Content = Globals.MainWindow.GetString("PRC");
      this.m_prcCheckBox.Click += this.HandleCheckBoxSelectionChanged;

      this.m_buttonAddDatabases.Content = Globals.MainWindow.GetString("AddAPButton");

      // Binds the check boxes and starts with the Add button disabled.
      this.UpdateDataContext();

      this.Loaded += this.HandleAddAccessPointDatabasesLoaded;
    }

    private void HandleAddAccessPointDatabasesLoaded(object sender, RoutedEventArgs e)
    {
      // Posting the check lets Loaded handling return before the modal message box opens over this
      // window.
      Dispatcher.BeginInvoke(new Action(() =>
        {
          if (this.m_updater.AreAllDatabasesInstalled)
          {
            new ELVIRIAMessageBox(this, Properties.Resources.AllAPDatabasesDownloaded, Properties.Resources.DefaultMessageBoxTitle,
              MessageBoxButton.OK, MessageBoxImage.Information) {Owner = this}.ShowDialog();
        }
      }));

    }

    #endregion

    #region Private methods

    /// <summary>
    /// Reloads the collection from the updater and rebinds each check box to its member, so the
    /// boxes reflect what is now installed.
    /// </summary>
    private void UpdateDataContext()
    {
      this.m_updatableCollection = this.m_updater.GetInstalledComponents();
      this.m_naCheckBox.DataContext = this.m_updatableCollection.NA;
      this.m_naCheckBox.InvalidateVisual();

      this.m_saCheckBox.DataContext = this.m_updatableCollection.SA;
      this.m_saCheckBox.InvalidateVisual();

      this.m_emeaCheckBox.DataContext = this.m_updatableCollection.EMEA;
      this.m_emeaCheckBox.InvalidateVisual();

      this.m_apCheckBox.DataContext = this.m_updatableCollection.AP;
      this.m_apCheckBox.InvalidateVisual();

      this.m_prcCheckBox.DataContext = this.m_updatableCollection.PRC;
      this.m_prcCheckBox.InvalidateVisual();

      // The button stays disabled until a check box click recomputes it, even if a box is still
      // ticked after rebinding.
      this.m_buttonAddDatabases.IsEnabled = false;
    }

    private void HandleCheckBoxSelectionChanged(object sender, RoutedEventArgs e)
    {
      // A box counts only if it is enabled and IsChecked is exactly true. For example, a ticked
      // but disabled EMEA box and a null (indeterminate) NA box both leave anyChecked false.
      bool anyChecked = (this.m_naCheckBox.IsEnabled && this.m_naCheckBox.IsChecked == true) ||
                        (this.m_saCheckBox.IsEnabled && this.m_saCheckBox.IsChecked == true) ||
                        (this.m_emeaCheckBox.IsEnabled && this.m_emeaCheckBox.IsChecked == true) ||
                        (this.m_apCheckBox.IsEnabled && this.m_apCheckBox.IsChecked == true) ||
                        (this.m_prcCheckBox.IsEnabled && this.m_prcCheckBox.IsChecked == true);
      this.m_buttonAddDatabases.IsEnabled = anyChecked;
    }

    /// <summary>
    /// Starts the update of the ticked components and shows its progress modally; closing the
    /// progress dialog early cancels the update. The outcome is then told, and the check boxes are
    /// reloaded.
    /// </summary>
    private void ButtonAddDatabases_Click(object sender, RoutedEventArgs e)
    {
      // Progress is posted to the dispatcher, so none arrives before the dialog is shown.
      int numberOfComponents = this.m_updater.StartUpdate(this.m_updatableCollection);
      // With zero components started, no dialog or result message is shown, and only the reload
      // below runs.
      if (numberOfComponents > 0)
      {
        // The dialog calls CancelUpdate from OnClosing only when its Result is still Cancelled,
        // that is, when it is closed before success or failure is reported. Maximum set to the
        // component count lets the bar fill when numberComplete reaches it.
        AddAcccessPointsProgressDialog progressDialog = new AddAcccessPointsProgressDialog(this.m_logger, this.m_updater.CancelUpdate)
          {Owner = this, Maximum = numberOfComponents};
        // Subscribed before ShowDialog blocks, so every progress report during the modal loop
        // reaches the dialog.
        this.m_updater.UpdateProgress += progressDialog.UpdateProgress;
        progressDialog.ShowDialog();
        // Unsubscribed after the dialog closes so later updater events no longer reach it.
        this.m_updater.UpdateProgress -= progressDialog.UpdateProgress;

        // Tells the user how the update ended.
        string message = Properties.Resources.CanceledDBDownload;
        // Cancelled has no case, so it keeps this cancellation message and the Information icon.
        MessageBoxImage icon = MessageBoxImage.Information;
        switch (progressDialog.Result)
        {
          case AddAcccessPointsProgressDialog.DialogResultType.Successful:
            message = Properties.Resources.DownloadComplete;
            break;
          case AddAcccessPointsProgressDialog.DialogResultType.Failed:
            message = Properties.Resources.DatabaseErrorMessage;
            icon = MessageBoxImage.Error;
            break;
        }
        new ELVIRIAMessageBox(this, message, Properties.Resources.DefaultMessageBoxTitle, MessageBoxButton.OK, icon).ShowDialog();
      }
      this.UpdateDataContext();
    }
    #endregion

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
    }

  }
}
