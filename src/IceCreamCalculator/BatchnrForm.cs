/*
 * A modal picker lists batch numbers in a grid, lets the user filter by ID text and tags, and
 * returns the chosen batch through the static Apply overloads. The constructors load the working
 * list in descending DBID order. FillGrid rebuilds the visible rows from that list whenever a
 * filter changes, keeping or restoring the selection. The action buttons edit notes and tags,
 * delete or import batches. They change the BatchNr objects and the list and persist each change
 * through the batch's own SQL methods. OK and double-click store the selected row's batch in
 * SelectedBatchNr before the dialog closes.
 */
using A;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public class BatchnrForm : Form
	{
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hWnd, int Msg, bool wParam, int lParam);

		/// <summary>
		/// DBID of the batch to select on load, or -1 for none.
		/// </summary>
		private int preselectDbId;

		/// <summary>
		/// Working list behind the grid; FillGrid filters it but never reorders it, so rows appear
		/// newest DBID first unless a column sort is active.
		/// </summary>
		private List<BatchNr> batchNumbers = new List<BatchNr>();

		/// <summary>
		/// Set by OK or a row double-click; read by Apply only when the dialog returns OK.
		/// </summary>
		public BatchNr SelectedBatchNr;

		private const int WM_SETREDRAW = 11;

		private IContainer components;

		private Panel bottomPanel;

		private DataGridView batchGrid;

		private Panel filterPanel;

		private DataGridViewTextBoxColumn idColumn;

		private DataGridViewTextBoxColumn noteColumn;

		private DataGridViewTextBoxColumn tagsColumn;

		private DataGridViewTextBoxColumn dateColumn;

		private CheckBox anyTagCheckBox;

		private Button selectTagsButton;

		private Panel actionPanel;

		private Button editTagsButton;

		private Button editNoteButton;

		private Button deleteButton;

		private TextBox tagFilterTextBox;

		private Label tagFilterLabel;

		private Button clearFilterButton;

		private TextBox idFilterTextBox;

		private Label idFilterLabel;

		private Button okButton;

		private Button cancelButton;

		private TextBox infoTextBox;

		private Button importButton;

		public BatchnrForm(int bnr)
		{
			InitializeComponent();
			Translator.TranslateControl(this);
			preselectDbId = bnr;
			// Every stored batch is offered, sorted by descending DBID on the next line.
			batchNumbers = Enumerable.ToList(global::A.DataStore.BatchesById.Values);
			batchNumbers.Sort((BatchNr f, BatchNr g) => g.DBID.CompareTo(f.DBID));
			// Reflection sets a non-public instance property of the grid, found by a lookup
			// string, to true, because it cannot be set from outside.
			batchGrid.GetType().GetProperty(baa.bgt.ds(), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(batchGrid, true, null);
			infoTextBox.Text = baa.bgt.E();
		}

		public BatchnrForm(List<int> bnrs)
		{
			InitializeComponent();
			Translator.TranslateControl(this);
			preselectDbId = -1;
			// Only the listed IDs are offered, looked up by key in DataStore.BatchesById.
			foreach (int bnr in bnrs)
			{
				batchNumbers.Add(global::A.DataStore.BatchesById[bnr]);
			}
			batchNumbers.Sort((BatchNr f, BatchNr g) => g.DBID.CompareTo(f.DBID));
			batchGrid.GetType().GetProperty(baa.bgt.ds(), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(batchGrid, true, null);
			infoTextBox.Text = baa.bgt.E();
		}

		/// <summary>
		/// Returns null when the dialog is cancelled, so callers must handle a null result.
		/// </summary>
		public static BatchNr Apply(List<int> bnrs)
		{
			using BatchnrForm batchnrForm = new BatchnrForm(bnrs);
			if (batchnrForm.ShowDialog() == DialogResult.OK)
			{
				return batchnrForm.SelectedBatchNr;
			}
			return null;
		}

		public static BatchNr Apply(int bnr = -1)
		{
			using BatchnrForm batchnrForm = new BatchnrForm(bnr);
			if (batchnrForm.ShowDialog() == DialogResult.OK)
			{
				return batchnrForm.SelectedBatchNr;
			}
			return null;
		}

		private void BatchnrForm_Load(object sender, EventArgs e)
		{
			if (preselectDbId >= 0)
			{
				// Setting the text fires IdFilterTextBox_TextChanged, so the grid is filled once
				// without preselection before the FillGrid call below selects the row. For
				// example, preselectDbId 5 puts "104372" in the filter.
				idFilterTextBox.Text = (preselectDbId + 104367).ToString();
			}
			FillGrid(preselectDbId);
			BatchGrid_SelectionChanged(null, null);
		}

		/// <summary>
		/// With matchAny every filter tag must appear in tagText as a trimmed substring; otherwise
		/// one is enough. For example, tags "#a #b" and filter {"#a", " #c"} give false for all and
		/// true for any.
		/// </summary>
		private bool TagsMatch(string tagText, string[] filterTags, bool matchAny)
		{
			string[] array = filterTags;
			foreach (string text in array)
			{
				if (tagText.Contains(text.Trim()))
				{
					if (matchAny)
					{
						return true;
					}
				}
				else if (!matchAny)
				{
					return false;
				}
			}
			if (matchAny)
			{
				return false;
			}
			return true;
		}

		private BatchNr GetSelectedBatchNr()
		{
			if (batchGrid.SelectedRows.Count <= 0)
			{
				return null;
			}
			// Each row's Tag holds its BatchNr, set in FillGrid.
			return (BatchNr)batchGrid.SelectedRows[0].Tag;
		}

		private void FillGrid(int selectDbId = -1)
		{
			// The current selection is captured before the rows are cleared so it can be restored
			// after the refill.
			BatchNr selBatchNr = GetSelectedBatchNr();
			int selIndex = -1;
			if (batchGrid.SelectedRows.Count > 0)
			{
				selIndex = batchGrid.SelectedRows[0].Index;
			}
			// Message 11 is WM_SETREDRAW; false stops the grid repainting while rows are rebuilt,
			// and it is turned back on near the end.
			SendMessage(batchGrid.Handle, 11, wParam: false, 0);
			batchGrid.Rows.Clear();
			string sfilter = idFilterTextBox.Text.ToUpperInvariant().Trim();
			string sfilter2 = tagFilterTextBox.Text.ToUpperInvariant().Trim();
			// Comma-separated tags; Split always yields at least one entry, even for text without
			// commas.
			string[] sagr = sfilter2.Split(',');
			int newSel = -1;
			foreach (BatchNr batchNr in batchNumbers)
			{
				string sid = batchNr.ID.ToString().ToUpperInvariant().Trim();
				string stag = IceCreamCalculator.Tag.ToString(batchNr.Tags);
				if (!(sfilter != baa.bgt.E()) || sid.Contains(sfilter))
				{
					if (!(sfilter2 != baa.bgt.E()) || TagsMatch(stag, sagr, anyTagCheckBox.Checked))
					{
						int rowind = batchGrid.Rows.Add();
						batchGrid.Rows[rowind].Tag = batchNr;
						batchGrid.Rows[rowind].Cells[0].Value = batchNr.ID.ToString();
						batchGrid.Rows[rowind].Cells[1].Value = batchNr.Note;
						batchGrid.Rows[rowind].Cells[2].Value = IceCreamCalculator.Tag.ToString(batchNr.Tags);
						batchGrid.Rows[rowind].Cells[3].Value = batchNr.Date.ToShortDateString();
						// Either the previously selected batch or the requested DBID marks the row
						// to select; a later match overrides an earlier one.
						if (selBatchNr == batchNr)
						{
							newSel = rowind;
						}
						if (selectDbId >= 0 && batchNr.DBID == selectDbId)
						{
							newSel = rowind;
						}
					}
				}
			}
			if (newSel >= 0)
			{
				batchGrid.ClearSelection();
				batchGrid.Rows[newSel].Selected = true;
			}
			// Rows are added in list order, so any user column sort is applied again; the
			// selection moves with its row.
			if (batchGrid.SortedColumn != null)
			{
				batchGrid.Sort(batchGrid.SortedColumn, (batchGrid.SortOrder == SortOrder.Ascending) ? ListSortDirection.Ascending : ListSortDirection.Descending);
			}
			// If no row was matched, the old row position is reused, clamped to the new count. For
			// example, index 7 with only 3 rows left selects row 2.
			if (newSel < 0 && selIndex > 0)
			{
				if (selIndex >= batchGrid.Rows.Count)
				{
					selIndex = batchGrid.Rows.Count - 1;
				}
				if (selIndex >= 0)
				{
					batchGrid.ClearSelection();
					batchGrid.Rows[selIndex].Selected = true;
				}
			}
			if (batchGrid.SelectedRows.Count > 0)
			{
				// Scrolls so the selected row is the first one visible.
				batchGrid.FirstDisplayedScrollingRowIndex = batchGrid.SelectedRows[0].Index;
			}
			SendMessage(batchGrid.Handle, 11, wParam: true, 0);
			batchGrid.Refresh();
			BatchGrid_SelectionChanged(null, null); // Mono raises no SelectionChanged for the rows refilled
		}

		private void DeleteButton_Click(object sender, EventArgs e)
		{
			bottomPanel.Focus();
			// Deletion asks first, with No as the default button, and removes each batch from the
			// list, the database and the grid.
			if (batchGrid.SelectedRows != null && batchGrid.SelectedRows.Count > 0 && MessageBox.Show(LTF.AreYouSureQ, LTF.Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				foreach (DataGridViewRow selectedRow in batchGrid.SelectedRows)
				{
					BatchNr batchNr = (BatchNr)selectedRow.Tag;
					batchNumbers.Remove(batchNr);
					batchNr?.DeleteSQL();
					batchGrid.Rows.Remove(selectedRow);
				}
			}
		}

		private void EditNoteButton_Click(object sender, EventArgs e)
		{
			bottomPanel.Focus();
			if (batchGrid.SelectedRows == null || batchGrid.SelectedRows.Count <= 0)
			{
				return;
			}
			List<DataGridViewRow> list = new List<DataGridViewRow>();
			foreach (DataGridViewRow selectedRow in batchGrid.SelectedRows)
			{
				list.Add(selectedRow);
			}
			// Selected rows come in no guaranteed order, so they are sorted by index and the
			// topmost row's note seeds the input.
			list.Sort((DataGridViewRow f, DataGridViewRow g) => f.Index.CompareTo(g.Index));
			string textValue = ((BatchNr)list[0].Tag).Note;
			if (!InputTextForm.Apply(LTF.Info, ref textValue))
			{
				return;
			}
			foreach (DataGridViewRow item in list)
			{
				BatchNr batchNr = (BatchNr)item.Tag;
				// The one entered note replaces the note of every selected batch.
				batchNr.Note = textValue;
				batchNr.UpdateSQL();
				item.Cells[1].Value = textValue;
			}
		}

		private void EditTagsButton_Click(object sender, EventArgs e)
		{
			bottomPanel.Focus();
			if (batchGrid.SelectedRows == null || batchGrid.SelectedRows.Count <= 0)
			{
				return;
			}
			List<DataGridViewRow> list = new List<DataGridViewRow>();
			foreach (DataGridViewRow selectedRow in batchGrid.SelectedRows)
			{
				list.Add(selectedRow);
			}
			list.Sort((DataGridViewRow f, DataGridViewRow g) => f.Index.CompareTo(g.Index));
			// The batches' own Tags lists are handed to the dialog; after confirmation each batch
			// is saved and its cell is redrawn from its Tags.
			List<List<Tag>> tagsv = new List<List<Tag>>();
			foreach (DataGridViewRow item in list)
			{
				BatchNr batchNr = (BatchNr)item.Tag;
				tagsv.Add(batchNr.Tags);
			}
			if (!HashTagForm.Apply(tagsv))
			{
				return;
			}
			foreach (DataGridViewRow item2 in list)
			{
				BatchNr batchNr2 = (BatchNr)item2.Tag;
				batchNr2.UpdateSQL();
				item2.Cells[2].Value = IceCreamCalculator.Tag.ToString(batchNr2.Tags);
			}
		}

		private void SelectTagsButton_Click(object sender, EventArgs e)
		{
			// The filter box is read-only, so this dialog and the clear button are the only ways
			// to set the tag filter. Cancelling clears it.
			Tags tags = new Tags(tagFilterTextBox.Text.Replace(baa.bgt.ak(), baa.bgt.af()));
			if (HashTagForm.Apply(tags, null))
			{
				tagFilterTextBox.Text = tags.Display;
			}
			else
			{
				tagFilterTextBox.Text = baa.bgt.E();
			}
			FillGrid(-1);
		}

		private void ClearFilterButton_Click(object sender, EventArgs e)
		{
			idFilterTextBox.Text = baa.bgt.E();
			tagFilterTextBox.Text = baa.bgt.E();
			FillGrid(-1);
		}

		private void AnyTagCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			FillGrid(-1);
		}

		private void IdFilterTextBox_TextChanged(object sender, EventArgs e)
		{
			FillGrid(-1);
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			// okButton has DialogResult OK, so the form closes right after this stores the
			// selection.
			SelectedBatchNr = GetSelectedBatchNr();
		}

		private void BatchGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				SelectedBatchNr = GetSelectedBatchNr();
				base.DialogResult = DialogResult.OK;
			}
		}

		private void BatchGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A right-click on an ID cell copies that ID to the clipboard and shows a notice for
			// about 400 ms, blocking the UI thread while it waits.
			if (e.RowIndex >= 0 && e.ColumnIndex == 0 && e.Button == MouseButtons.Right)
			{
				string text = (string)batchGrid.Rows[e.RowIndex].Cells[0].Value.ToString();
				Form form = ICEAPI.ShowInfoMessage(text + baa.bgt.ad() + LTF.CopiedToClipoard, true);
				Clipboard.SetText(text);
				Thread.Sleep(400);
				form.Dispose();
			}
		}

		private void BatchGrid_SelectionChanged(object sender, EventArgs e)
		{
			infoTextBox.Text = baa.bgt.E();
			if (batchGrid.SelectedRows == null || batchGrid.SelectedRows.Count <= 0)
			{
				return;
			}
			foreach (DataGridViewRow selectedRow in batchGrid.SelectedRows)
			{
				BatchNr batchNr = (BatchNr)selectedRow.Tag;
				if (batchNr != null)
				{
					infoTextBox.Text = batchNr.ToolTip;
					break;
				}
			}
		}

		private void BatchnrForm_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Cancelling stops the default help handling, and an external help target is opened
			// instead.
			e.Cancel = true;
			ICEAPI.ProcessStart(baa.bgt.hC(), baa.bgt.E());
		}

		private void ImportButton_Click(object sender, EventArgs e)
		{
			bottomPanel.Focus();
			using OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = baa.bgt.hc();
			if (openFileDialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			// The whole selected file is read as lines and passed to the import dialog, which
			// returns null if no batch was made.
			BatchNr batchNr = ImportBatchForm.Apply(File.ReadAllLines(openFileDialog.FileName));
			if (batchNr != null)
			{
				batchNumbers.Add(batchNr);
				// Clearing the ID filter fires its TextChanged refill. The final FillGrid then
				// selects the new batch by DBID, so it shows up despite the old filters.
				idFilterTextBox.Text = baa.bgt.E();
				tagFilterTextBox.Text = baa.bgt.E();
				FillGrid(batchNr.DBID);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid is read-only with full-row selection. Every filter and action control is wired
		/// here to the handlers above, including Load and the help button.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(BatchnrForm));
			DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
			bottomPanel = new Panel();
			okButton = new Button();
			cancelButton = new Button();
			batchGrid = new DataGridView();
			idColumn = new DataGridViewTextBoxColumn();
			noteColumn = new DataGridViewTextBoxColumn();
			tagsColumn = new DataGridViewTextBoxColumn();
			dateColumn = new DataGridViewTextBoxColumn();
			filterPanel = new Panel();
			actionPanel = new Panel();
			editTagsButton = new Button();
			editNoteButton = new Button();
			deleteButton = new Button();
			infoTextBox = new TextBox();
			anyTagCheckBox = new CheckBox();
			selectTagsButton = new Button();
			tagFilterTextBox = new TextBox();
			tagFilterLabel = new Label();
			clearFilterButton = new Button();
			idFilterTextBox = new TextBox();
			idFilterLabel = new Label();
			importButton = new Button();
			bottomPanel.SuspendLayout();
			((ISupportInitialize)batchGrid).BeginInit();
			filterPanel.SuspendLayout();
			actionPanel.SuspendLayout();
			SuspendLayout();
			bottomPanel.Controls.Add(okButton);
			bottomPanel.Controls.Add(cancelButton);
			resources.ApplyResources(bottomPanel, baa.bgt.T());
			bottomPanel.Name = baa.bgt.T();
			resources.ApplyResources(okButton, baa.bgt.cb());
			okButton.DialogResult = DialogResult.OK;
			okButton.Name = baa.bgt.cb();
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += OkButton_Click;
			resources.ApplyResources(cancelButton, baa.bgt.Gq());
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Name = baa.bgt.Gq();
			cancelButton.UseVisualStyleBackColor = true;
			batchGrid.AllowUserToAddRows = false;
			batchGrid.AllowUserToDeleteRows = false;
			batchGrid.AllowUserToResizeRows = false;
			alternatingRowStyle.BackColor = Color.WhiteSmoke;
			batchGrid.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
			columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			columnHeaderStyle.BackColor = Color.Azure;
			columnHeaderStyle.Font = new Font(baa.bgt.Do(), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			columnHeaderStyle.ForeColor = SystemColors.WindowText;
			columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
			columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
			columnHeaderStyle.WrapMode = DataGridViewTriState.True;
			batchGrid.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
			resources.ApplyResources(batchGrid, baa.bgt.hD());
			batchGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			batchGrid.Columns.AddRange(new DataGridViewColumn[] { idColumn, noteColumn, tagsColumn, dateColumn });
			batchGrid.EditMode = DataGridViewEditMode.EditOnEnter;
			batchGrid.EnableHeadersVisualStyles = false;
			batchGrid.Name = baa.bgt.hD();
			batchGrid.ReadOnly = true;
			batchGrid.RowHeadersVisible = false;
			batchGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			batchGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			batchGrid.ShowEditingIcon = false;
			batchGrid.CellMouseDoubleClick += BatchGrid_CellMouseDoubleClick;
			batchGrid.CellMouseDown += BatchGrid_CellMouseDown;
			batchGrid.SelectionChanged += BatchGrid_SelectionChanged;
			resources.ApplyResources(idColumn, baa.bgt.eU());
			idColumn.Name = baa.bgt.eU();
			idColumn.ReadOnly = true;
			noteColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			noteColumn.FillWeight = 20f;
			resources.ApplyResources(noteColumn, baa.bgt.gx());
			noteColumn.Name = baa.bgt.gx();
			noteColumn.ReadOnly = true;
			tagsColumn.FillWeight = 20f;
			resources.ApplyResources(tagsColumn, baa.bgt.hd());
			tagsColumn.Name = baa.bgt.hd();
			tagsColumn.ReadOnly = true;
			dateColumn.FillWeight = 20f;
			resources.ApplyResources(dateColumn, baa.bgt.hE());
			dateColumn.Name = baa.bgt.hE();
			dateColumn.ReadOnly = true;
			filterPanel.Controls.Add(actionPanel);
			filterPanel.Controls.Add(infoTextBox);
			filterPanel.Controls.Add(anyTagCheckBox);
			filterPanel.Controls.Add(selectTagsButton);
			filterPanel.Controls.Add(tagFilterTextBox);
			filterPanel.Controls.Add(tagFilterLabel);
			filterPanel.Controls.Add(clearFilterButton);
			filterPanel.Controls.Add(idFilterTextBox);
			filterPanel.Controls.Add(idFilterLabel);
			resources.ApplyResources(filterPanel, baa.bgt.ce());
			filterPanel.Name = baa.bgt.ce();
			actionPanel.Controls.Add(importButton);
			actionPanel.Controls.Add(editTagsButton);
			actionPanel.Controls.Add(editNoteButton);
			actionPanel.Controls.Add(deleteButton);
			resources.ApplyResources(actionPanel, baa.bgt.cF());
			actionPanel.Name = baa.bgt.cF();
			resources.ApplyResources(editTagsButton, baa.bgt.he());
			editTagsButton.FlatAppearance.BorderSize = 0;
			editTagsButton.Name = baa.bgt.he();
			editTagsButton.UseVisualStyleBackColor = true;
			editTagsButton.Click += EditTagsButton_Click;
			resources.ApplyResources(editNoteButton, baa.bgt.hF());
			editNoteButton.FlatAppearance.BorderSize = 0;
			editNoteButton.Name = baa.bgt.hF();
			editNoteButton.UseVisualStyleBackColor = true;
			editNoteButton.Click += EditNoteButton_Click;
			resources.ApplyResources(deleteButton, baa.bgt.hf());
			deleteButton.FlatAppearance.BorderSize = 0;
			deleteButton.Name = baa.bgt.hf();
			deleteButton.UseVisualStyleBackColor = true;
			deleteButton.Click += DeleteButton_Click;
			resources.ApplyResources(infoTextBox, baa.bgt.CX());
			infoTextBox.BorderStyle = BorderStyle.None;
			infoTextBox.Name = baa.bgt.CX();
			infoTextBox.ReadOnly = true;
			resources.ApplyResources(anyTagCheckBox, baa.bgt.CU());
			anyTagCheckBox.Name = baa.bgt.CU();
			anyTagCheckBox.UseVisualStyleBackColor = true;
			anyTagCheckBox.CheckedChanged += AnyTagCheckBox_CheckedChanged;
			selectTagsButton.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(selectTagsButton, baa.bgt.hG());
			selectTagsButton.Name = baa.bgt.hG();
			selectTagsButton.UseVisualStyleBackColor = true;
			selectTagsButton.Click += SelectTagsButton_Click;
			resources.ApplyResources(tagFilterTextBox, baa.bgt.CT());
			tagFilterTextBox.Name = baa.bgt.CT();
			tagFilterTextBox.ReadOnly = true;
			resources.ApplyResources(tagFilterLabel, baa.bgt.CV());
			tagFilterLabel.Name = baa.bgt.CV();
			clearFilterButton.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(clearFilterButton, baa.bgt.eY());
			clearFilterButton.Name = baa.bgt.eY();
			clearFilterButton.UseVisualStyleBackColor = true;
			clearFilterButton.Click += ClearFilterButton_Click;
			resources.ApplyResources(idFilterTextBox, baa.bgt.CZ());
			idFilterTextBox.Name = baa.bgt.CZ();
			idFilterTextBox.TextChanged += IdFilterTextBox_TextChanged;
			resources.ApplyResources(idFilterLabel, baa.bgt.CY());
			idFilterLabel.Name = baa.bgt.CY();
			resources.ApplyResources(importButton, baa.bgt.hg());
			importButton.FlatAppearance.BorderSize = 0;
			importButton.Name = baa.bgt.hg();
			importButton.UseVisualStyleBackColor = true;
			importButton.Click += ImportButton_Click;
			AcceptButton = okButton;
			resources.ApplyResources(this, baa.bgt.u());
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			Controls.Add(batchGrid);
			Controls.Add(filterPanel);
			Controls.Add(bottomPanel);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = baa.bgt.hH();
			ShowIcon = false;
			ShowInTaskbar = false;
			HelpButtonClicked += BatchnrForm_HelpButtonClicked;
			Load += BatchnrForm_Load;
			bottomPanel.ResumeLayout(false);
			((ISupportInitialize)batchGrid).EndInit();
			filterPanel.ResumeLayout(false);
			filterPanel.PerformLayout();
			actionPanel.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
