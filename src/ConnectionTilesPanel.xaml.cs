/*
 * Hosts the connection tiles in one container, keeps its border style in step with the colour
 * scheme and offers operations across all tiles. SetConnectingType marks the tile being connected
 * as selected and every other tile as unavailable, and ResetConnectionTiles clears selection and
 * restores availability from each tile's ConnectionInfo.Status. ResetReferencedFlags and
 * RemoveUnreferencedTiles act as a pair: first every flag is cleared, then, once tiles are marked
 * referenced again, the unmarked ones are removed. Every loop skips children that are not tiles.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for ConnectionTilesPanel.xaml
    /// </summary>
    public partial class ConnectionTilesPanel : UserControl
    {
        public ConnectionTilesPanel()
        {
            InitializeComponent();
        }

        private void ConnectionTilesPanel_Loaded(object sender, RoutedEventArgs e)
        {
            Globals.MainWindow.ColorSchemeChanged += ColorSchemeChange;
            // Passing false means a panel loaded in the normal scheme keeps its markup border
            // style.
            ColorSchemeChange(false);
        }

        private void ConnectionTilesPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            Globals.MainWindow.ColorSchemeChanged -= ColorSchemeChange;
        }

        public void ColorSchemeChange(bool Changed)
        {
            if (SystemParameters.HighContrast)
            {
                // High Contrast Version
                ConnectionTilesPanelBorder.Style = (Style)this.FindResource("MainWinBorderStyleHC");
            }
            else if (Changed)
            {
                // Normal Version
                ConnectionTilesPanelBorder.Style = (Style)this.FindResource("MainWinBorderStyle");
            }
        }

        public void InsertConnectionTile(ConnectionTile tile, int index)
        {
            // The index must lie between 0 and the current child count, or the insert throws.
            ConnectionTilesContainer.Children.Insert(index, tile);
        }

        /// <summary>
        /// Returns the first tile of the given type, or null when none matches.
        /// </summary>
        public ConnectionTile FindConnectionTile(ClientConnectionTypes ConnType)
        {
            foreach (UIElement elem in ConnectionTilesContainer.Children)
            {
                ConnectionTile tile = elem as ConnectionTile;
                if (tile != null && tile.ConnectionType == ConnType)
                {
                    return tile;
                }
            }
            return null;
        }

        public void SetConnectingType(ClientConnectionTypes connType)
        {
            ConnectionTile SelectedTile;
            // None only clears selection; availability stays as it was.
            if (connType == ClientConnectionTypes.None)
            {
                foreach (UIElement elem in ConnectionTilesContainer.Children)
                {
                    ConnectionTile tile = elem as ConnectionTile;
                    if (tile != null)
                    {
                        tile.IsSelected = false;
                    }
                }
                return;
            }
            SelectedTile = FindConnectionTile(connType);
            foreach (UIElement elem in ConnectionTilesContainer.Children)
            {
                ConnectionTile tile = elem as ConnectionTile;
                if (tile != null)
                {
                    // If no tile matches, SelectedTile is null and every tile ends deselected and
                    // unavailable.
                    if (tile == SelectedTile)
                    {
                        // Available is set before selected, so when both values change the chosen
                        // tile ends with its connect buttons disabled.
                        tile.IsAvailable = true;
                        tile.IsSelected = true;
                    }
                    else
                    {
                        // Unavailable is set last, so when it changes the buttons of the other
                        // tiles end disabled.
                        tile.IsSelected = false;
                        tile.IsAvailable = false;
                    }
                }
            }
        }

        public void ResetConnectionTiles()
        {
            foreach (UIElement elem in ConnectionTilesContainer.Children)
            {
                ConnectionTile tile = elem as ConnectionTile;
                if (tile != null)
                {
                    tile.IsSelected = false;
                    // Requires ConnectionInfo to be set on every tile.
                    tile.IsAvailable = tile.ConnectionInfo.Status;
                }
            }
        }

        public void ResetReferencedFlags()
        {
            foreach (UIElement elem in ConnectionTilesContainer.Children)
            {
                ConnectionTile tile = elem as ConnectionTile;
                if (tile != null)
                {
                    tile.ReferencedInLastConnSeq = false;
                }
            }
        }

        public int RemoveUnreferencedTiles()
        {
            int RemovedCount = 0;
            // Walks backwards so RemoveAt never shifts a child not yet visited; with children A,
            // B, C and only B unreferenced, index 2 keeps C and index 1 removes B.
            for (int index=ConnectionTilesContainer.Children.Count-1; index>=0; index--)
            {
                ConnectionTile tile = ConnectionTilesContainer.Children[index] as ConnectionTile;
                if (tile != null && !tile.ReferencedInLastConnSeq)
                {
                    ConnectionTilesContainer.Children.RemoveAt(index);
                    RemovedCount++;
                }
            }
            return RemovedCount;
        }
    }
}
