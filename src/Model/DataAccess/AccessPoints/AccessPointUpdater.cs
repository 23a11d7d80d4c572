/*
 * Puts the engine facade's access-point database calls behind IAccessPointUpdater. The constructor
 * relays the facade's progress event to UpdateProgress, so callers subscribe here and not to the
 * engine. StartUpdate checks the ticked components against what the engine reports as installed,
 * starts the update, and predicts how many progress steps will follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELVIRIA.Windows.Client.Infrastructure.NetClientDLL;

namespace ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints
{
    /// <summary>
    /// The access-point database updater over the engine facade, whose progress events already
    /// arrive on the UI thread.
    /// </summary>
    public class AccessPointUpdater : IAccessPointUpdater
    {
        private readonly INetClientDLL m_netClientDLL;

        public AccessPointUpdater(INetClientDLL netClientDLL)
        {
            m_netClientDLL = netClientDLL;
            m_netClientDLL.AccessPointDatabaseUpdateProgress += (successful, nextComponent, numberComplete) =>
                UpdateProgress?.Invoke(successful, nextComponent, numberComplete);
        }

        public event Action<bool, UpdateComponentType, int> UpdateProgress;

        public bool AreAllDatabasesInstalled
        {
            // The engine is asked again on each read, so the answer follows installs made since
            // the last read.
            get { return GetInstalledComponents().All(component => component.IsInstalled); }
        }

        public UpdatableComponentCollection GetInstalledComponents()
        {
            return new UpdatableComponentCollection(m_netClientDLL.GetInstalledAccessPointDatabases());
        }

        public int StartUpdate(UpdatableComponentCollection components)
        {
            IList<UpdateComponentType> installed = m_netClientDLL.GetInstalledAccessPointDatabases();
            // Only ticked components that are not yet installed are sent; for example, three
            // ticked with one already installed sends two.
            List<UpdateComponentType> requested = components.Where(component => component.IsSelected && !installed.Contains(component.Type))
                                                            .Select(component => component.Type).ToList();
            // A return of 0 means either that nothing was left to install or that the engine
            // refused to start, and the caller cannot tell which. If it starts with two requested
            // and CoreDB missing, the result is 3.
            if (requested.Count == 0 || m_netClientDLL.StartAccessPointDatabaseUpdate(requested) != ReturnType.Success)
            {
                return 0;
            }
            // The engine installs CoreDB first when it is missing and reports it as a step.
            return installed.Contains(UpdateComponentType.CoreDB) ? requested.Count : requested.Count + 1;
        }

        public void CancelUpdate()
        {
            m_netClientDLL.CancelAccessPointDatabaseUpdate();
        }
    }
}
