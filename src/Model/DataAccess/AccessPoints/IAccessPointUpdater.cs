using System;

namespace ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints
{
    /// <summary>
    /// Installs the regional access-point databases.
    /// </summary>
    public interface IAccessPointUpdater
    {
        /// <summary>The five regional databases, each marked installed or not.</summary>
        UpdatableComponentCollection GetInstalledComponents();

        /// <summary>True when all five regional databases are installed.</summary>
        bool AreAllDatabasesInstalled { get; }

        /// <summary>
        /// Starts installing the ticked components that are not installed. Returns the number of
        /// steps the update reports (CoreDB counts as one when it is missing), 0 when nothing was started.
        /// </summary>
        int StartUpdate(UpdatableComponentCollection components);

        void CancelUpdate();

        /// <summary>
        /// Success of the last step, the component now downloading (None when all are done) and
        /// the number complete; raised on the UI thread.
        /// </summary>
        event Action<bool, UpdateComponentType, int> UpdateProgress;
    }
}
