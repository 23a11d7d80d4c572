#region Using declarations

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

#endregion

namespace ELVIRIA.Windows.Client.UI
{
    public partial class ProgressSpinner : UserControl
    {
        #region Private fields

        private readonly Storyboard SpinnerSB;

        #endregion

        #region Constructors

        public ProgressSpinner()
        {
            InitializeComponent();

            // The storyboard is fetched once. FindResource throws if the key is missing, so the
            // control fails at construction rather than on Start.
            this.SpinnerSB = (Storyboard)FindResource("SpinnerStoryboard");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Start rotating the spinner image around its center.
        /// </summary>
        public void Start()
        {
            SpinnerSB.Begin();
        }

        /// <summary>
        /// Stop rotating the spinner image around its center.
        /// </summary>
        public void Stop()
        {
            // Stop removes the animation so the image returns to its unanimated angle. Pause keeps
            // the current angle, and Resume continues from it.
            SpinnerSB.Stop();
        }

        /// <summary>
        /// Pause the spinner image rotation.
        /// </summary>
        public void Pause()
        {
            SpinnerSB.Pause();
        }

        /// <summary>
        /// Resume the spinner image rotation.
        /// </summary>
        public void Resume()
        {
            SpinnerSB.Resume();
        }

        #endregion
    }
}
