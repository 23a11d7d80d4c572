/*
 * Builds a fixed read-only list of the five regional database components, each marked installed
 * when the given collection holds its type, with named properties indexing into that fixed order.
 * Each component's selection starts equal to its installed state and raises PropertyChanged only
 * on a real change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints
{
    /// <summary>
    /// The five regional databases in the order NA, SA, EMEA, AP, PRC.
    /// </summary>
    public class UpdatableComponentCollection : ReadOnlyCollection<UpdatableComponent>
    {
        /// <summary>
        /// CoreDB and None never appear here even if installed contains them; installed must not be
        /// null, since Contains is called on it for every type.
        /// </summary>
        public UpdatableComponentCollection(ICollection<UpdateComponentType> installed)
            : base(new[] { UpdateComponentType.NA, UpdateComponentType.SA, UpdateComponentType.EMEA, UpdateComponentType.AP, UpdateComponentType.PRC }
                   .Select(type => new UpdatableComponent(type, installed.Contains(type))).ToList())
        {
        }

        /// <summary>
        /// Indices 0 to 4 follow the array order in the constructor, so reordering that array
        /// silently changes what these properties return.
        /// </summary>
        public UpdatableComponent NA { get { return this[0]; } }
        public UpdatableComponent SA { get { return this[1]; } }
        public UpdatableComponent EMEA { get { return this[2]; } }
        public UpdatableComponent AP { get { return this[3]; } }
        public UpdatableComponent PRC { get { return this[4]; } }
    }

    /// <summary>
    /// One regional database as shown by a check box. An installed component starts ticked.
    /// </summary>
    public class UpdatableComponent : INotifyPropertyChanged
    {
        private bool m_isSelected;

        public UpdatableComponent(UpdateComponentType type, bool isInstalled)
        {
            Type = type;
            IsInstalled = isInstalled;
            m_isSelected = isInstalled;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public UpdateComponentType Type { get; }

        public bool IsInstalled { get; }

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                if (m_isSelected == value)
                {
                    return;
                }
                m_isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
