/*
 * Stores chart definitions in SQLite and shows and edits doughnut chart panels. Chart holds a
 * named list of DataItem rows; Save picks Insert while ID is negative and Update otherwise, and
 * both write the chart row, put a new Chart built from this one into DataStore.ChartsById, then
 * stamp each item with the chart's ID and save it. ChartPanel draws a list of ChartPanelData as
 * doughnut slices. ChartPanelEditForm edits copies of a panel's entries with a live preview and
 * writes them, with the chosen size, back to the panel only when OK is clicked.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace IceCreamCalculator
{
	public class Chart
	{
		public bool BalanceOrder;

		/// <summary>
		/// -1 marks a chart with no database row yet; Save, Update and Insert all branch on ID
		/// being negative.
		/// </summary>
		public int ID = -1;

		public string Name = baa.bgt.E();

		public string Info = baa.bgt.E();

		public List<DataItem> Items = new List<DataItem>();

		public Chart()
		{
		}

		/// <summary>
		/// Builds a new Items list with a new DataItem per entry, so adding or removing items on
		/// the copy leaves the source's list unchanged; DataStore keeps such copies.
		/// </summary>
		public Chart(Chart c)
		{
			ID = c.ID;
			Name = c.Name;
			Info = c.Info;
			BalanceOrder = c.BalanceOrder;
			foreach (DataItem item in c.Items)
			{
				Items.Add(new DataItem(item));
			}
		}

		/// <summary>
		/// ID is forced to -1 so that a later Save inserts a new row instead of updating one.
		/// </summary>
		public Chart(ICCChart c)
		{
			ID = -1;
			Name = c.Name;
			Info = c.Description;
			BalanceOrder = c.BalanceOrder;
			foreach (DataItem datum in c.Data)
			{
				Items.Add(new DataItem(datum));
			}
		}

		/// <summary>
		/// Builds an unsaved chart with five items, for LTF.TotalFat, Sugar, MSNF, TotalSolids and
		/// Water, each with its own pair of numbers (for example 14.0 and 19.0 for TotalFat) and
		/// the same remaining flags.
		/// </summary>
		internal static Chart CreateDefault()
		{
			Chart chart = new Chart();
			chart.Name = baa.bgt.gR();
			chart.Info = baa.bgt.iO();
			List<DataItem> list = new List<DataItem>();
			list.Add(new DataItem(baa.bgt.hK(), LTF.TotalFat, 14.0, 19.0, positive: true, flimit: true, 1.0, extreme: false, feedback: false, flimiterr: true));
			list.Add(new DataItem(baa.bgt.Hj(), LTF.Sugar, 14.0, 20.0, positive: true, flimit: true, 1.0, extreme: false, feedback: false, flimiterr: true));
			list.Add(new DataItem(baa.bgt.hM(), LTF.MSNF, 5.0, 12.0, positive: true, flimit: true, 1.0, extreme: false, feedback: false, flimiterr: true));
			list.Add(new DataItem(baa.bgt.ho(), LTF.TotalSolids, 37.0, 55.0, positive: true, flimit: true, 1.0, extreme: false, feedback: false, flimiterr: true));
			list.Add(new DataItem(baa.bgt.hP(), LTF.Water, 45.0, 63.0, positive: true, flimit: true, 1.0, extreme: false, feedback: false, flimiterr: true));
			foreach (DataItem item in list)
			{
				chart.Items.Add(item);
			}
			return chart;
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// A chart built by CreateDefault or from an ICCChart has ID -1 and is inserted; once
		/// Insert has assigned the row id, later calls go through Update.
		/// </summary>
		internal void Save()
		{
			if (ID < 0)
			{
				Insert();
			}
			else
			{
				Update();
			}
		}

		/// <summary>
		/// Returns false without touching the database when the chart has never been inserted.
		/// </summary>
		internal bool Update()
		{
			if (ID < 0)
			{
				return false;
			}
			string connectionString = ICEAPI.ConnectionString();
			using SQLiteConnection sQLiteConnection = new SQLiteConnection(baa.bgt.HM() + connectionString);
			sQLiteConnection.Open();
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = baa.bgt.io();
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.ha(), ID));
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.HN(), Name));
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.HX(), Info));
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.iP(), BalanceOrder));
			sQLiteCommand.ExecuteNonQuery();
			sQLiteCommand.Parameters.Clear();
			// Runs the same ID-only command that Delete runs after removing the chart row, before
			// the items are saved again below.
			sQLiteCommand.CommandText = baa.bgt.ip();
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.ha(), ID));
			sQLiteCommand.ExecuteNonQuery();
			global::A.DataStore.ChartsById[ID] = new Chart(this);
			global::A.DataStore.DropDeletedChart(ID, -1);
			// Items are saved after the chart row so each one is written with the chart's ID.
			foreach (DataItem item in Items)
			{
				item.ChartID = ID;
				item.SaveToDatabase();
			}
			return true;
		}

		internal void Insert()
		{
			string connectionString = ICEAPI.ConnectionString();
			using SQLiteConnection sQLiteConnection = new SQLiteConnection(baa.bgt.HM() + connectionString);
			sQLiteConnection.Open();
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = baa.bgt.iQ();
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.HN(), Name));
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.HX(), Info));
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.iP(), BalanceOrder));
			sQLiteCommand.ExecuteNonQuery();
			// The new row id becomes the chart's ID, so the cache entry and the items below use
			// it; the cast to int assumes the row id fits.
			ID = (int)sQLiteConnection.LastInsertRowId;
			global::A.DataStore.ChartsById[ID] = new Chart(this);
			foreach (DataItem item in Items)
			{
				item.ChartID = ID;
				item.SaveToDatabase();
			}
		}

		/// <summary>
		/// There is no ID check, so calling this on an unsaved chart runs the commands with ID -1.
		/// </summary>
		internal void Delete()
		{
			string connectionString = ICEAPI.ConnectionString();
			using SQLiteConnection sQLiteConnection = new SQLiteConnection(baa.bgt.HM() + connectionString);
			sQLiteConnection.Open();
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			sQLiteCommand.CommandText = baa.bgt.iq();
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.ha(), ID));
			sQLiteCommand.ExecuteNonQuery();
			global::A.DataStore.ChartsById.Remove(ID);
			sQLiteCommand.Parameters.Clear();
			sQLiteCommand.CommandText = baa.bgt.ip();
			sQLiteCommand.Parameters.Add(new SQLiteParameter(baa.bgt.ha(), ID));
			sQLiteCommand.ExecuteNonQuery();
			global::A.DataStore.DropDeletedChart(ID, -1);
		}
	}
	/// <summary>
	/// A drag source that shows a doughnut chart filling the control; the inner chart sits at
	/// (-3,-3) and is 6 pixels larger than the control, so it overhangs each edge by 3.
	/// </summary>
	public class ChartPanel : UserControl
	{
		private int pos;

		private int panelSize = -1;

		private IContainer components;

		private System.Windows.Forms.DataVisualization.Charting.Chart chart;

		private ToolTip toolTip;

		public List<ChartPanelData> data = new List<ChartPanelData>();

		public ChartPanel()
		{
			InitializeComponent();
			SetStyle(ControlStyles.AllPaintingInWmPaint, value: true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, value: true);
			base.Left = -1;
			base.Top = -1;
		}

		public ChartPanel(List<ChartPanelData> data, int pos, int psize = 0)
			: this()
		{
			Pos = pos;
			this.data = data;
			PanelSize = psize;
			UpdatePoints();
		}

		/// <summary>
		/// Refresh also refills the series, so a caller that has changed the shared data list can
		/// redraw with one call.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();
			UpdatePoints();
		}

		/// <summary>
		/// Stores the list itself rather than a copy, so later changes to it show up on the next
		/// UpdatePoints.
		/// </summary>
		internal void SetData(List<ChartPanelData> b)
		{
			data = b;
			UpdatePoints();
		}

		/// <summary>
		/// Clearing first also drops the two placeholder points set up in InitializeComponent; each
		/// entry becomes one slice labelled Caption, a separator and DataVal, sized by Val.
		/// </summary>
		private void UpdatePoints()
		{
			chart.Series[0].Points.Clear();
			foreach (ChartPanelData datum in data)
			{
				chart.Series[0].Points.AddXY(datum.Caption + baa.bgt.af() + datum.DataVal, datum.Val);
			}
		}

		[Description("Pos")]
		public int Pos
		{
			get
			{
				return pos;
			}
			set
			{
				pos = value;
			}
		}

		[Description("PanelSize")]
		public int PanelSize
		{
			get
			{
				return panelSize;
			}
			// Index 0, 1 and 2 give 100, 175 and 250 pixel squares with the chart 6 pixels wider;
			// any other value is stored but leaves both sizes as they are.
			set
			{
				panelSize = value;
				if (panelSize == 0)
				{
					base.Size = new Size(100, 100);
					chart.Size = new Size(106, 106);
				}
				else if (panelSize == 1)
				{
					base.Size = new Size(175, 175);
					chart.Size = new Size(181, 181);
				}
				else if (panelSize == 2)
				{
					base.Size = new Size(250, 250);
					chart.Size = new Size(256, 256);
				}
			}
		}

		/// <summary>
		/// Starts a move drag whose data is the panel's Name, so a drop target has to look the
		/// panel up by name.
		/// </summary>
		private void ChartPanel_MouseDown(object b, MouseEventArgs c)
		{
			(b as ChartPanel).DoDragDrop((b as ChartPanel).Name, DragDropEffects.Move);
		}

		/// <summary>
		/// Handlers go on both the inner chart and the panel because the chart covers the whole
		/// panel and would otherwise receive most clicks.
		/// </summary>
		internal void AddMouseDownHandler(MouseEventHandler b)
		{
			chart.MouseDown += b;
			base.MouseDown += b;
		}

		internal void AddDoubleClickHandler(EventHandler b)
		{
			chart.DoubleClick += b;
			base.DoubleClick += b;
		}

		/// <summary>
		/// Tab stops are turned off on both controls, so focus comes from clicks rather than from
		/// tabbing.
		/// </summary>
		internal void AddGotFocusHandler(EventHandler b)
		{
			chart.TabStop = false;
			base.TabStop = false;
			chart.GotFocus += b;
			base.GotFocus += b;
		}

		internal void HookMouseDown(MouseEventHandler b) => AddMouseDownHandler(b);

		internal void HookDoubleClick(EventHandler b) => AddDoubleClickHandler(b);

		internal void HookGotFocus(EventHandler b) => AddGotFocusHandler(b);

		internal void InitData(List<ChartPanelData> b) => SetData(b);

		/// <summary>
		/// Keeps the 6-pixel overhang when the panel is resized, for example 315 by 318 for the
		/// preview gives a 321 by 324 chart.
		/// </summary>
		private void ChartPanel_Resize(object b, EventArgs c)
		{
			chart.Size = new Size(base.Size.Width + 6, base.Size.Height + 6);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ChartArea item = new ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series item2 = new System.Windows.Forms.DataVisualization.Charting.Series();
			DataPoint item3 = new DataPoint(0.0, 50.0);
			DataPoint item4 = new DataPoint(0.0, 30.0);
			chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			toolTip = new ToolTip(components);
			((System.ComponentModel.ISupportInitialize)chart).BeginInit();
			SuspendLayout();
			chart.BackColor = System.Drawing.Color.Transparent;
			chart.BorderlineWidth = 0;
			item.BackColor = System.Drawing.Color.Transparent;
			item.BorderColor = System.Drawing.Color.Transparent;
			item.BorderWidth = 0;
			item.Name = baa.bgt.iR();
			chart.ChartAreas.Add(item);
			chart.Location = new System.Drawing.Point(-3, -3);
			chart.Margin = new Padding(0);
			chart.Name = baa.bgt.ir();
			chart.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Pastel;
			item2.ChartArea = baa.bgt.iR();
			item2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Doughnut;
			item2.Font = new System.Drawing.Font(baa.bgt.Do(), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			item2.LabelForeColor = System.Drawing.Color.Blue;
			item2.Name = baa.bgt.iS();
			item3.Label = baa.bgt.@is();
			item4.Label = baa.bgt.iT();
			item2.Points.Add(item3);
			item2.Points.Add(item4);
			item2.SmartLabelStyle.AllowOutsidePlotArea = System.Windows.Forms.DataVisualization.Charting.LabelOutsidePlotAreaStyle.No;
			chart.Series.Add(item2);
			chart.Size = new System.Drawing.Size(256, 256);
			chart.TabIndex = 0;
			chart.Text = baa.bgt.ir();
			toolTip.SetToolTip(chart, baa.bgt.it());
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(chart);
			DoubleBuffered = true;
			base.Margin = new Padding(0);
			base.Name = baa.bgt.iU();
			base.Size = new System.Drawing.Size(250, 250);
			base.MouseDown += new MouseEventHandler(ChartPanel_MouseDown);
			base.Resize += new EventHandler(ChartPanel_Resize);
			((System.ComponentModel.ISupportInitialize)chart).EndInit();
			ResumeLayout(performLayout: false);
		}
	}
	public class ChartPanelData
	{
		public string Caption = baa.bgt.E();

		public string DataName = baa.bgt.E();

		public string DataVal = baa.bgt.E();

		public double Val;

		public ChartPanelData()
		{
		}

		public ChartPanelData(ChartPanelData d)
		{
			Caption = d.Caption;
			DataName = d.DataName;
			DataVal = d.DataVal;
			Val = d.Val;
		}

		public ChartPanelData(string caption, string dataname, string dataval, double val)
		{
			Caption = caption;
			DataName = dataname;
			DataVal = dataval;
			Val = val;
		}
	}
	public class ChartPanelEditForm : Form
	{
		private ChartPanel targetPanel;

		private List<ChartPanelData> panelData = new List<ChartPanelData>();

		private Recipe recipe;

		private Dictionary<string, RecipeData> dataDict;

		private IContainer components;

		private Button cancelButton;

		private Button okButton;

		private Button removeButton;

		private Button addButton;

		private DataGridView dataGridView;

		private DataGridViewTextBoxColumn dataNameColumn;

		private DataGridViewTextBoxColumn captionColumn;

		private DataGridViewTextBoxColumn valueColumn;

		private ChartPanel previewPanel;

		private ComboBox sizeComboBox;

		/// <summary>
		/// Recalculates the recipe first, then copies each entry so that Cancel leaves the target
		/// panel untouched; each grid row's Tag points at its copy for caption edits and removal.
		/// </summary>
		public ChartPanelEditForm(ChartPanel dp, Recipe r)
		{
			InitializeComponent();
			Translator.TranslateControl(this);
			targetPanel = dp;
			recipe = r;
			r.Calc();
			foreach (ChartPanelData datum in dp.data)
			{
				ChartPanelData copy = new ChartPanelData(datum);
				panelData.Add(copy);
				int index = dataGridView.Rows.Add(copy.DataName, copy.Caption, copy.DataVal);
				dataGridView.Rows[index].Tag = copy;
			}
			sizeComboBox.SelectedIndex = dp.PanelSize;
			UpdatePreview();
		}

		/// <summary>
		/// Returns true only when the dialog closes with OK, which happens after okButton_Click has
		/// already written to the panel.
		/// </summary>
		internal static bool Edit(ChartPanel c, Recipe d)
		{
			using ChartPanelEditForm chartPanelEditForm = new ChartPanelEditForm(c, d);
			if (chartPanelEditForm.ShowDialog() == DialogResult.OK)
			{
				return true;
			}
			return false;
		}

		internal static bool EditPanel(ChartPanel c, Recipe d) => Edit(c, d);

		private void addButton_Click(object c, EventArgs d)
		{
			AddData();
		}

		/// <summary>
		/// Looks each selected key up in dataDict, which is filled on Load, and adds a translated
		/// caption, the data name, its display value and its numeric value V in the grid's column
		/// order.
		/// </summary>
		private void AddData()
		{
			foreach (string item in SelectDataForm2.Apply(recipe, useBase: true, showNotEditableWarning: false, onlySelfVolume: true))
			{
				RecipeData recipeData = dataDict[item];
				ChartPanelData chartPanelData = new ChartPanelData(Translator.GetString(item), recipeData.Name, recipeData.Value1, recipeData.V);
				panelData.Add(chartPanelData);
				int index = dataGridView.Rows.Add(recipeData.Name, Translator.GetString(item), recipeData.Value1);
				dataGridView.Rows[index].Tag = chartPanelData;
			}
			UpdatePreview();
		}

		private void UpdatePreview()
		{
			previewPanel.SetData(panelData);
		}

		private void ChartPanelEditForm_Load(object c, EventArgs d)
		{
			dataDict = recipe.GetDataDict(true);
		}

		/// <summary>
		/// Hands over the form's own list, which the preview also shares, rather than another copy.
		/// </summary>
		private void okButton_Click(object c, EventArgs d)
		{
			targetPanel.SetData(panelData);
			targetPanel.PanelSize = sizeComboBox.SelectedIndex;
		}

		/// <summary>
		/// Shown comes after Load, so dataDict exists; a panel with no entries opens the selection
		/// straight away.
		/// </summary>
		private void ChartPanelEditForm_Shown(object c, EventArgs d)
		{
			if (targetPanel.data.Count <= 0)
			{
				AddData();
			}
		}

		private void dataGridView_CellValidated(object c, DataGridViewCellEventArgs d)
		{
			// Column 1 is the caption column, the only one that is not read-only.
			if (d.ColumnIndex == 1 && d.RowIndex >= 0)
			{
				(dataGridView.Rows[d.RowIndex].Tag as ChartPanelData).Caption = dataGridView.Rows[d.RowIndex].Cells[1].Value.ToString();
				UpdatePreview();
			}
		}

		private void removeButton_Click(object c, EventArgs d)
		{
			if (dataGridView.SelectedCells.Count <= 0)
			{
				return;
			}
			int num = dataGridView.SelectedCells[0].RowIndex;
			if (num >= 0)
			{
				ChartPanelData item = dataGridView.Rows[num].Tag as ChartPanelData;
				panelData.Remove(item);
				dataGridView.Rows.RemoveAt(num);
				// Moves the selection to the row that took the removed one's place, or to the new
				// last row; for example removing row 2 of 3 selects row 1, and removing the only
				// row selects nothing.
				if (num >= dataGridView.Rows.Count)
				{
					num--;
				}
				if (num >= 0)
				{
					dataGridView.ClearSelection();
					dataGridView.Rows[num].Cells[0].Selected = true;
				}
				UpdatePreview();
			}
		}

		private void ChartPanelEditForm_HelpButtonClicked(object c, CancelEventArgs d)
		{
			// Cancelling stops the form from entering the help cursor mode; help is opened through
			// ICEAPI.ProcessStart instead.
			d.Cancel = true;
			ICEAPI.ProcessStart(baa.bgt.iu(), baa.bgt.E());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			cancelButton = new Button();
			okButton = new Button();
			removeButton = new Button();
			addButton = new Button();
			dataGridView = new DataGridView();
			dataNameColumn = new DataGridViewTextBoxColumn();
			captionColumn = new DataGridViewTextBoxColumn();
			valueColumn = new DataGridViewTextBoxColumn();
			sizeComboBox = new ComboBox();
			previewPanel = new ChartPanel();
			((System.ComponentModel.ISupportInitialize)dataGridView).BeginInit();
			SuspendLayout();
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.ImeMode = ImeMode.NoControl;
			cancelButton.Location = new System.Drawing.Point(399, 338);
			cancelButton.Name = baa.bgt.cc();
			cancelButton.Size = new System.Drawing.Size(75, 23);
			cancelButton.TabIndex = 301;
			cancelButton.Text = baa.bgt.cD();
			cancelButton.UseVisualStyleBackColor = true;
			okButton.DialogResult = DialogResult.OK;
			okButton.ImeMode = ImeMode.NoControl;
			okButton.Location = new System.Drawing.Point(318, 338);
			okButton.Name = baa.bgt.cb();
			okButton.Size = new System.Drawing.Size(75, 23);
			okButton.TabIndex = 300;
			okButton.Text = baa.bgt.cC();
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new EventHandler(okButton_Click);
			removeButton.Image = (System.Drawing.Image)new System.ComponentModel.ComponentResourceManager(typeof(ChartPanelEditForm)).GetObject(baa.bgt.ex());
			removeButton.ImeMode = ImeMode.NoControl;
			removeButton.Location = new System.Drawing.Point(46, 335);
			removeButton.Name = baa.bgt.eY();
			removeButton.Size = new System.Drawing.Size(28, 28);
			removeButton.TabIndex = 299;
			removeButton.UseVisualStyleBackColor = true;
			removeButton.Click += new EventHandler(removeButton_Click);
			addButton.Image = (System.Drawing.Image)new System.ComponentModel.ComponentResourceManager(typeof(ChartPanelEditForm)).GetObject(baa.bgt.iV());
			addButton.ImeMode = ImeMode.NoControl;
			addButton.Location = new System.Drawing.Point(12, 335);
			addButton.Name = baa.bgt.iv();
			addButton.Size = new System.Drawing.Size(28, 28);
			addButton.TabIndex = 298;
			addButton.UseVisualStyleBackColor = true;
			addButton.Click += new EventHandler(addButton_Click);
			dataGridView.AllowUserToAddRows = false;
			dataGridView.AllowUserToDeleteRows = false;
			dataGridView.AllowUserToResizeColumns = false;
			dataGridView.AllowUserToResizeRows = false;
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			dataGridViewCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.Azure;
			dataGridViewCellStyle2.Font = new System.Drawing.Font(baa.bgt.Do(), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			dataGridView.ColumnHeadersHeight = 24;
			dataGridView.Columns.AddRange(dataNameColumn, captionColumn, valueColumn);
			dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
			dataGridView.EnableHeadersVisualStyles = false;
			dataGridView.Location = new System.Drawing.Point(12, 12);
			dataGridView.MultiSelect = false;
			dataGridView.Name = baa.bgt.iW();
			dataGridView.RowHeadersVisible = false;
			dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			dataGridView.ScrollBars = ScrollBars.Vertical;
			dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
			dataGridView.ShowEditingIcon = false;
			dataGridView.Size = new System.Drawing.Size(446, 317);
			dataGridView.TabIndex = 297;
			dataGridView.CellEndEdit += new DataGridViewCellEventHandler(dataGridView_CellValidated); // Mono raises CellValidated before the edit is in the cell
			dataNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataNameColumn.HeaderText = baa.bgt.iw();
			dataNameColumn.Name = baa.bgt.hE();
			dataNameColumn.ReadOnly = true;
			dataNameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			captionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			captionColumn.HeaderText = baa.bgt.iX();
			captionColumn.Name = baa.bgt.HF();
			captionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			valueColumn.HeaderText = baa.bgt.DO();
			valueColumn.Name = baa.bgt.ev();
			valueColumn.ReadOnly = true;
			valueColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			sizeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			sizeComboBox.FormattingEnabled = true;
			sizeComboBox.Items.AddRange(new object[] { baa.bgt.ix(), baa.bgt.iY(), baa.bgt.iy() });
			sizeComboBox.Location = new System.Drawing.Point(191, 340);
			sizeComboBox.Name = baa.bgt.iZ();
			sizeComboBox.Size = new System.Drawing.Size(121, 21);
			sizeComboBox.TabIndex = 303;
			previewPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			previewPanel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			previewPanel.Location = new System.Drawing.Point(464, 12);
			previewPanel.Margin = new Padding(0);
			previewPanel.Name = baa.bgt.iz();
			previewPanel.PanelSize = 0;
			previewPanel.Pos = 0;
			previewPanel.Size = new System.Drawing.Size(315, 318);
			previewPanel.TabIndex = 302;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(788, 371);
			base.Controls.Add(sizeComboBox);
			base.Controls.Add(previewPanel);
			base.Controls.Add(cancelButton);
			base.Controls.Add(okButton);
			base.Controls.Add(removeButton);
			base.Controls.Add(addButton);
			base.Controls.Add(dataGridView);
			base.HelpButton = true;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = baa.bgt.JA();
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			Text = baa.bgt.Ja();
			base.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(ChartPanelEditForm_HelpButtonClicked);
			base.Load += new EventHandler(ChartPanelEditForm_Load);
			base.Shown += new EventHandler(ChartPanelEditForm_Shown);
			((System.ComponentModel.ISupportInitialize)dataGridView).EndInit();
			ResumeLayout(performLayout: false);
		}
	}
}
