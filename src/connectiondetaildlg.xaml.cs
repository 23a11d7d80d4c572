/*
 * Builds a modal dialog whose grid lists message rows, each with an icon in column 0 and wrapping
 * text in column 1, plus an optional label/value table. Every constructor runs Init first, which
 * creates the row lists and loads the XAML, and only then adds rows. AddRow appends one Image to
 * IconList and one TextBlock to MessageList. The index it returns is then used by the SetIcon,
 * SetMessage and AddToMessage overloads. Pairs collected by AddGridMessage become a nested grid
 * only when the instance ShowDlg runs, and the same pairs feed the Ctrl+C clipboard copy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace ELVIRIA.Windows.Client.UI
{
	/// <summary>
	/// Interaction logic for ConnectionDetailDlg.xaml
	/// </summary>
	public partial class ConnectionDetailDlg : Window
	{
		/// <summary>
		/// Row controls in the order AddRow created them; the overloads without a row argument all
		/// target index 0.
		/// </summary>
		List<Image> IconList;
		List<TextBlock> MessageList;
		/// <summary>
		/// Label/value pairs for the details table and clipboard text; Dictionary.Add throws
		/// ArgumentException if a label is added twice.
		/// </summary>
		Dictionary<string, string> DetailsMessage;

		/// <summary>
		/// ConnectionDetailDlg
		/// </summary>
		public ConnectionDetailDlg(Window Parent)
		{
			// Init must come first because AddRow uses the lists and DetailsGrid that Init
			// creates.
			Init();
			Owner = Parent;
			// Creates row 0, which the single-row SetIcon and SetMessage overloads rely on.
			this.AddRow();
		}// ConnectionDetailDlg - constructor


		/// <summary>
		/// ConnectionDetailDlg
		/// </summary>
		public ConnectionDetailDlg(Window Parent, string Title, string IconName) :
			this(Parent)
		{
			// Chaining to this(Parent) guarantees row 0 exists before the icon is set.
			SetTitle(Title);
			SetIcon(IconName);
		}// ConnectionDetailDlg - constructor


		/// <summary>
		/// ConnectionDetailDlg
		/// </summary>
		public ConnectionDetailDlg(Window Parent, string Title, string IconName, string Message) :
			this(Parent)
		{
			SetTitle(Title);
			SetIcon(IconName);
			SetMessage(Message);
		}// ConnectionDetailDlg - constructor


		/// <summary>
		/// ConnectionDetailDlg
		/// </summary>
		public ConnectionDetailDlg(Window Parent, int NumInitialRows)
		{
			// This constructor does not chain, so it repeats Init and Owner; with NumInitialRows
			// of 0 or less no row is added, and the row-0 overloads would then throw
			// ArgumentOutOfRangeException on the empty lists.
			Init();
			Owner = Parent;
			for (int n = 0; n < NumInitialRows; n++)
				this.AddRow();
		}// ConnectionDetailDlg - constructor


		/// <summary>
		/// ConnectionDetailDlg
		/// </summary>
		public ConnectionDetailDlg(Window Parent, int NumInitialRows, string Title) :
			this(Parent, NumInitialRows)
		{
			SetTitle(Title);
		}// ConnectionDetailDlg - constructor


		/// <summary>
		/// Init
		/// </summary>
		private void Init()
		{
			IconList = new List<Image>();
			MessageList = new List<TextBlock>();
			DetailsMessage = new Dictionary<string, string>();
			this.InitializeComponent();
			CustomIcon.LoadCustomIcon(this);
		}// Init

		/// <summary>
		/// ShowDlg
		/// </summary>
		public static void ShowDlg(Window Parent, string Title, string IconName, string Message)
		{
			ConnectionDetailDlg dlg;

			// Shows a single-row dialog and blocks until it closes; it calls ShowDialog directly,
			// so no details table is built.
			dlg = new ConnectionDetailDlg(Parent, Title, IconName, Message);
			dlg.ShowDialog();
		}// ShowDlg

		/// <summary>
		/// ShowDlg
		/// </summary>
		public void ShowDlg()
		{
			// The details table is built only here, so pairs added after this call are not shown.
			if ((!DetailsMessage.IsEmpty()))
			{
				Grid grdDetails = this.AddDetailsGrid(this.DetailsMessage);
				RowDefinition RowDef = new RowDefinition();
				RowDef.Height = new GridLength(1, GridUnitType.Auto);
				this.DetailsGrid.RowDefinitions.Add(RowDef);
				// The new row is the last one, so the table sits below every message row, in the
				// text column.
				int n = this.DetailsGrid.RowDefinitions.Count - 1;
				Grid.SetRow(grdDetails, n);
				Grid.SetColumn(grdDetails, 1);
				this.DetailsGrid.Children.Add(grdDetails);
			}

			ShowDialog();
		}// ShowDlg


		////////////////////////////////////////////////////////////////////
		//	Access methods
		////////////////////////////////////////////////////////////////////

		/// <summary>
		///	SetTitle
		/// </summary>
		public void SetTitle(string Title)
		{
			this.Title = Title;

		}// SetTitle

		/// <summary>
		///	SetIcon
		/// </summary>
		public void SetIcon(int Row, string IconName)
		{
			// Row indexes IconList; an index past the rows added so far throws
			// ArgumentOutOfRangeException.
			IconList[Row].Source = ELVIRIAImageCache.GetImage(IconName);
		}// SetIcon

		/// <summary>
		///	SetIcon
		/// </summary>
		public void SetIcon(string IconName)
		{
			this.SetIcon(0, IconName);
		}// SetIcon

		/// <summary>
		///	SetMessage
		/// </summary>
		public void SetMessage(int Row, string Message)
		{
			// Replaces any text or inlines already in the row.
			MessageList[Row].Text = Message;
		}// SetMessage

		/// <summary>
		///	SetMessage
		/// </summary>
		public void SetMessage(string Message)
		{
			this.SetMessage(0, Message);
		}// SetMessage

		/// <summary>
		///	AddGridMessage - Add a message to the gird
		/// </summary>
		public void AddGridMessage(string Label, string Value)
		{
			this.DetailsMessage.Add(Label, Value);
		}// AddGridMessage(string Label, string Value

		/// <summary>
		///	AddToMessage
		/// </summary>
		public void AddToMessage(int Row, string Message)
		{
			// Appends after the existing content instead of replacing it as SetMessage does.
			Run run = new Run(Message);
			MessageList[Row].Inlines.Add(run);
		}// AddToMessage

		/// <summary>
		///	AddToMessage
		/// </summary>
		public void AddToMessage(string Message)
		{
			this.AddToMessage(0, Message);
		}// AddToMessage

		/// <summary>
		///	AddToMessage
		/// </summary>
		public void AddToMessage(int Row, Inline Element)
		{
			MessageList[Row].Inlines.Add(Element);
		}// AddToMessage

		/// <summary>
		///	AddToMessage
		/// </summary>
		public void AddToMessage(Inline Element)
		{
			this.AddToMessage(0, Element);
		}// AddToMessage

		/// <summary>
		///	AddRow
		/// </summary>
		public int AddRow(string IconName, string Message)
		{
			int n = this.AddRow();
			this.SetIcon(n, IconName);
			this.SetMessage(n, Message);
			return n;
		}// AddRow(string IconName, string Message)

		/// <summary>
		///	AddRow
		/// </summary>
		public int AddRow(string IconName)
		{
			int n = this.AddRow();
			this.SetIcon(n, IconName);
			return n;
		}// AddRow(string IconName)

		/// <summary>
		///	AddRow
		/// </summary>
		public int AddRow()
		{
			RowDefinition RowDef = new RowDefinition();
			// With GridUnitType.Auto the numeric value is ignored, so the row sizes to its
			// content.
			RowDef.Height = new GridLength(0, GridUnitType.Auto);
			this.DetailsGrid.RowDefinitions.Add(RowDef);

			// n is the index of the row just added; it names the controls' Uid and is the value
			// returned to callers.
			int n = DetailsGrid.RowDefinitions.Count - 1;

			Image img = new Image();
			IconList.Add(img);
			img.Uid = "ConnectionDetailsIcon_" + n.ToString();
			img.Stretch = Stretch.None;
			img.VerticalAlignment = VerticalAlignment.Top;
			img.Margin = new Thickness(10, 20, 10, 0);
			Grid.SetRow(img, n);
			Grid.SetColumn(img, 0);
			this.DetailsGrid.Children.Add(img);

			TextBlock block = new TextBlock();
			this.MessageList.Add(block);
			block.Uid = "ConnectionDetailsText_" + n.ToString();
			block.FontSize = 14;
			block.TextWrapping = TextWrapping.Wrap;
			block.Margin = new Thickness(0, 10, 10, 10);
			Grid.SetRow(block, n);
			Grid.SetColumn(block, 1);
			this.DetailsGrid.Children.Add(block);

			return n;
		}// AddRow()

		/// <summary>
		///	AddDetailsGrid - Builds a grid of the detail messages; the caller has to add it
		/// to the dialog afterwards.
		/// </summary>
		public Grid AddDetailsGrid(Dictionary<string, string> Details)
		{
			Grid grdDetails = new Grid();
			ColumnDefinition colDef1, colDef2;

			colDef1 = new ColumnDefinition();
			colDef1.Width = new GridLength(0, GridUnitType.Auto);

			colDef2 = new ColumnDefinition();
			// Both columns are Auto, so the value column grows to its text.
			colDef2.Width = new GridLength(1, GridUnitType.Auto);

			grdDetails.ColumnDefinitions.Add(colDef1);
			grdDetails.ColumnDefinitions.Add(colDef2);
			int nIdx = 0;

			// Adds one grid row per pair, e.g. ("Speed", "10") shows "Speed :" in column 0 and
			// "10" in column 1.
			foreach (KeyValuePair<string, string> pair in Details)
			{
				RowDefinition rowDef = new RowDefinition();
				rowDef.Height = new GridLength(0, GridUnitType.Auto);
				grdDetails.RowDefinitions.Add(rowDef);

				TextBlock first = new TextBlock()
				{
					TextWrapping = TextWrapping.Wrap,
					Padding = new Thickness(2),
					HorizontalAlignment = HorizontalAlignment.Left,
					Text = pair.Key + " :"
				};

				Grid.SetRow(first, nIdx);
				Grid.SetColumn(first, 0);
				grdDetails.Children.Add(first);

				TextBlock second = new TextBlock()
				{
					TextWrapping = TextWrapping.Wrap,
					Padding = new Thickness(2),
					HorizontalAlignment = HorizontalAlignment.Left,
					Text = pair.Value
				};

				Grid.SetRow(second, nIdx);
				Grid.SetColumn(second, 1);
				grdDetails.Children.Add(second);

				nIdx++;
			}
			return grdDetails;
		}// AddDetailsGrid()

		//---------------------
		// Window_PreviewKeyDown

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Support control-c copy to clipboard
			if (e.Key == Key.C)
			{
				// Equality means Control alone; Ctrl+Shift+C does not copy.
				if ((Keyboard.Modifiers == ModifierKeys.Control)
					&& (!DetailsMessage.IsEmpty()))
				{
					StringBuilder strBld = new StringBuilder();
					foreach (var pair in DetailsMessage)
					{
						// Each pair becomes one "Label:Value" line, e.g. two pairs give
						// "A:1\r\nB:2\r\n" before trimming.
						strBld.AppendFormat("{0}:{1}\r\n", pair.Key, pair.Value);
					}

					// Trim trailing newlines
					Clipboard.SetText(strBld.ToString().TrimEnd("\r\n".ToCharArray()));
				}
			}

		}    // done: Window_PreviewKeyDown

	}// Class - ConnectionDetailDlg
}
