/*
 * Lets an ObservableCollection suppress collection-change events during bulk edits, then announce
 * all of them at once with a single Reset.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
    [Serializable]
    public class DeferrableObservableCollection<T> : ObservableCollection<T>
    {
        private bool m_areChangesDeferred;

        /// <summary>
        /// While changes are deferred, each event is dropped, not queued.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!m_areChangesDeferred)
            {
                base.OnCollectionChanged(e);
            }
        }

        public void StartDeferChangeNotification()
        {
            m_areChangesDeferred = true;
        }

        public void EndDeferChangeNotification()
        {
            // Calling base directly sends the Reset even though the flag is still set, and it is
            // sent even without a prior start call.
            base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            m_areChangesDeferred = false;
        }
    }
}
