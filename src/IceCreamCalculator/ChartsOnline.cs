/*
 * Shows a modal dialog that lists chart records read through ICCChart.SQLSelectAll and returns
 * Chart objects built from the row or rows the user picks. The caller's chart can be stored as a
 * new record, and the selected record can be deleted. Each row's Tag holds its ICCChart, and the
 * OK, All and Delete handlers read that Tag. The picked charts collect in a list that Apply
 * returns once the dialog closes with OK. ChartExportExtensions turns a Chart into the
 * ChartExportData shape, filling in a category and a min/max range from name keywords.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace IceCreamCalculator
{
	public class ChartsOnline : Form
	{
		/// <summary>
		/// Chart offered for upload by the New button; when it is null, New does nothing.
		/// </summary>
		private Chart current_chart;
		private System.ComponentModel.IContainer components;
		private Panel panel1;
		private DataGridView dataGridView1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private Button buttonNew;
		private Button buttonOK;
		private Button buttonCancel;
		private Button buttonDelete;
		private Button buttonAll;

		/// <summary>
		/// Filled by the OK and All click handlers and handed back by Apply(Chart); it can hold
		/// several entries if both are clicked.
		/// </summary>
		List<Chart> charts = new List<Chart>();

		public ChartsOnline(Chart current)
		{
			InitializeComponent();
			// Runs after InitializeComponent so the controls it translates already exist.
			Translator.TranslateControl(this);
			//
			current_chart = current;
			//
			typeof(DataGridView).GetProperty(@"DoubleBuffered", 
				System.Reflection.BindingFlags.NonPublic | 
				System.Reflection.BindingFlags.Instance).SetValue(dataGridView1, true, null);
		}

		/// <summary>
		/// Returns the ICCChart in the selected row's Tag, or null when the dialog is cancelled or
		/// no row is selected.
		/// </summary>
		[Obsolete]
		public static ICCChart Apply(ICCChart current)
		{
			// the window's chart file shared as a chart; the chosen online chart comes back as a chart file
			using (ChartsOnline form = new ChartsOnline(current == null ? null : new Chart(current)))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					// The All button also closes with OK, but this overload still returns only the
					// current row.
					return form.dataGridView1.CurrentRow?.Tag as ICCChart;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null on cancel; on OK the list may be empty when no row was selected.
		/// </summary>
		public static List<Chart> Apply(Chart current)
		{
			using (ChartsOnline form = new ChartsOnline(current))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					// Click handlers run before ShowDialog returns, so the list already holds the
					// picked charts here.
					return form.charts;
				}
			}
			return null;
		}

		/// <summary>
		/// Load handler that fills the grid with one row per stored record.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			foreach (ICCChart icc_chart in ICCChart.SQLSelectAll())
			{
				foreach (DataItem item in icc_chart.Data)
				{
					// Items with one of four temperature names are flagged as temperature, and
					// their Scale is set to 1 when ICCForm.Celsius is false. This changes the
					// fetched objects before they go into the row Tag.
					if (item.DataName == OnlineChartsTexts.ChartTemp1 || item.DataName == OnlineChartsTexts.ChartTemp2 || item.DataName == OnlineChartsTexts.ChartTemp3 || item.DataName == OnlineChartsTexts.ChartTemp4)
					{
						if (!ICCForm.Celsius)
						{
							item.Scale = 1;
						}
						item.IsTemperature = true;
					}
				}
				// Rows.Add returns the new row's index; the columns hold name, description, author
				// and created date in that order.
				int len = dataGridView1.Rows.Add();
				dataGridView1.Rows[len].Tag = icc_chart;
				dataGridView1.Rows[len].Cells[0].Value = icc_chart.Name;
				dataGridView1.Rows[len].Cells[1].Value = icc_chart.Description;
				dataGridView1.Rows[len].Cells[2].Value = icc_chart.Author;
				dataGridView1.Rows[len].Cells[3].Value = icc_chart.Created.ToShortDateString();
			}
			dataGridView1.Refresh();
		}

		private void buttonNew_Click(object sender, EventArgs e)
		{
			if (current_chart == null)
			{
				return;
			}
			// An empty Info opens a prompt, and the entered text is written straight back into
			// current_chart.Info through the ref.
			if (current_chart.Info == OnlineChartsTexts.EmptyString)
			{
				InputTextForm.Apply(LTF.Info, ref current_chart.Info);
			}
			//
			ICCChart icc_chart = new ICCChart
			{
				Description = current_chart.Info,
				BalanceOrder = current_chart.BalanceOrder,
				Data = current_chart.Items,
				Name = current_chart.Name,
				Author = OnlineChartsTexts.User,
				FileName = Path.GetTempFileName()
			};
			// The chart is saved to the temporary path held in FileName before the insert, and
			// that file is deleted right after.
			icc_chart.SaveToFile(icc_chart.FileName);
			int id = icc_chart.SQLInsert();
			File.Delete(icc_chart.FileName);
			// Re-reads the record by the id from SQLInsert so the new row shows the data as it
			// comes back from storage, including Created; no row is added if that read returns
			// null.
			ICCChart temp = ICCChart.SQLSelect(id);
			if (temp != null)
			{
				int len = dataGridView1.Rows.Add();
				dataGridView1.Rows[len].Tag = temp;
				dataGridView1.Rows[len].Cells[0].Value = temp.Name;
				dataGridView1.Rows[len].Cells[1].Value = temp.Description;
				dataGridView1.Rows[len].Cells[2].Value = temp.Author;
				dataGridView1.Rows[len].Cells[3].Value = temp.Created.ToShortDateString();
			}
			dataGridView1.Refresh();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (dataGridView1.CurrentRow != null)
			{
				// buttonOK has DialogResult OK and is the AcceptButton, so pressing Enter also
				// runs this and closes the dialog.
				charts.Add(new Chart(dataGridView1.CurrentRow.Tag as ICCChart));
			}
		}

		private void ChartsOnline_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Cancelling the event suppresses the default help handling so only the help link is
			// opened.
			e.Cancel = true;
			ICEAPI.ProcessStart(OnlineChartsTexts.WebLinkHelpOnlineCharts, OnlineChartsTexts.EmptyString);
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			if (dataGridView1.CurrentRow != null)
			{
				ICCChart temp = dataGridView1.CurrentRow.Tag as ICCChart;
				if (temp != null)
				{
					// Removes the grid row first, then deletes the stored record by its Id.
					dataGridView1.Rows.Remove(dataGridView1.CurrentRow);
					ICCChart.SQLDelete(temp.Id);
				}
			}
		}

		/// <summary>
		/// Adds a Chart for every row in grid order; buttonAll also closes with DialogResult OK.
		/// </summary>
		private void buttonAll_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow row in dataGridView1.Rows)
			{
				charts.Add(new Chart(row.Tag as ICCChart));
			}
		}

		/// <summary>
		/// Same temperature adjustment as the Load handler but with no dialog; returns one Chart
		/// per stored record, or an empty list when there are none.
		/// </summary>
		public static List<Chart> AllOnlineCharts()
		{
			List<Chart> chatsData = new List<Chart>();
			foreach (ICCChart icc_chart in ICCChart.SQLSelectAll())
			{
				foreach (DataItem item in icc_chart.Data)
				{
					if (item.DataName == OnlineChartsTexts.ChartTemp1 || item.DataName == OnlineChartsTexts.ChartTemp2 || item.DataName == OnlineChartsTexts.ChartTemp3 || item.DataName == OnlineChartsTexts.ChartTemp4)
					{
						if (!ICCForm.Celsius)
						{
							item.Scale = 1;
						}
						item.IsTemperature = true;
					}
				}
				chatsData.Add(new Chart(icc_chart));
			}
			return chatsData;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout setup: Cancel returns Cancel, OK and All return OK, and the grid is read-only
		/// with single full-row selection.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ChartsOnline));
			panel1 = new Panel();
			buttonDelete = new Button();
			buttonNew = new Button();
			buttonCancel = new Button();
			buttonOK = new Button();
			buttonAll = new Button();
			dataGridView1 = new DataGridView();
			dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
			panel1.SuspendLayout();
			((ISupportInitialize)dataGridView1).BeginInit();
			SuspendLayout();
			//
			// panel1
			//
			panel1.Controls.Add(buttonAll);
			panel1.Controls.Add(buttonDelete);
			panel1.Controls.Add(buttonCancel);
			panel1.Controls.Add(buttonOK);
			panel1.Controls.Add(buttonNew);
			resources.ApplyResources(panel1, @"panel1");
			panel1.Name = @"panel1";
			//
			// buttonDelete
			//
			resources.ApplyResources(buttonDelete, @"buttonDelete");
			buttonDelete.Name = @"buttonDelete";
			buttonDelete.UseVisualStyleBackColor = true;
			buttonDelete.Click += buttonDelete_Click;
			//
			// buttonNew
			//
			resources.ApplyResources(buttonNew, @"buttonNew");
			buttonNew.Name = @"buttonNew";
			buttonNew.UseVisualStyleBackColor = true;
			buttonNew.Click += buttonNew_Click;
			//
			// buttonCancel
			//
			resources.ApplyResources(buttonCancel, @"buttonCancel");
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Name = @"buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			//
			// buttonOK
			//
			resources.ApplyResources(buttonOK, @"buttonOK");
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Name = @"buttonOK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += buttonOK_Click;
			//
			// buttonAll
			//
			resources.ApplyResources(buttonAll, @"buttonAll");
			buttonAll.DialogResult = DialogResult.OK;
			buttonAll.Name = @"buttonAll";
			buttonAll.UseVisualStyleBackColor = true;
			buttonAll.Click += buttonAll_Click;
			//
			// dataGridView1
			//
			dataGridView1.AllowUserToAddRows = false;
			dataGridView1.AllowUserToDeleteRows = false;
			dataGridView1.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
			dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = Color.Azure;
			dataGridViewCellStyle2.Font = new Font(@"Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = Color.Azure;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(dataGridView1, @"dataGridView1");
			dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridView1.Columns.AddRange(new DataGridViewColumn[] { dataGridViewTextBoxColumn1, dataGridViewTextBoxColumn2, dataGridViewTextBoxColumn3, dataGridViewTextBoxColumn4 });
			dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
			dataGridView1.EnableHeadersVisualStyles = false;
			dataGridView1.MultiSelect = false;
			dataGridView1.Name = @"dataGridView1";
			dataGridView1.ReadOnly = true;
			dataGridView1.RowHeadersVisible = false;
			dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
			dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
			dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridView1.ShowEditingIcon = false;
			//
			// dataGridViewTextBoxColumn1
			//
			resources.ApplyResources(dataGridViewTextBoxColumn1, @"dataGridViewTextBoxColumn1");
			dataGridViewTextBoxColumn1.Name = @"dataGridViewTextBoxColumn1";
			dataGridViewTextBoxColumn1.ReadOnly = true;
			//
			// dataGridViewTextBoxColumn2
			//
			dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewTextBoxColumn2.FillWeight = 20F;
			resources.ApplyResources(dataGridViewTextBoxColumn2, @"dataGridViewTextBoxColumn2");
			dataGridViewTextBoxColumn2.Name = @"dataGridViewTextBoxColumn2";
			dataGridViewTextBoxColumn2.ReadOnly = true;
			//
			// dataGridViewTextBoxColumn3
			//
			dataGridViewTextBoxColumn3.FillWeight = 20F;
			resources.ApplyResources(dataGridViewTextBoxColumn3, @"dataGridViewTextBoxColumn3");
			dataGridViewTextBoxColumn3.Name = @"dataGridViewTextBoxColumn3";
			dataGridViewTextBoxColumn3.ReadOnly = true;
			//
			// dataGridViewTextBoxColumn4
			//
			dataGridViewTextBoxColumn4.FillWeight = 50F;
			resources.ApplyResources(dataGridViewTextBoxColumn4, @"dataGridViewTextBoxColumn4");
			dataGridViewTextBoxColumn4.Name = @"dataGridViewTextBoxColumn4";
			dataGridViewTextBoxColumn4.ReadOnly = true;
			//
			// ChartsOnline
			//
			AcceptButton = buttonOK;
			resources.ApplyResources(this, @"$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			Controls.Add(dataGridView1);
			Controls.Add(panel1);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = @"ChartsOnline";
			ShowIcon = false;
			ShowInTaskbar = false;
			HelpButtonClicked += new CancelEventHandler(ChartsOnline_HelpButtonClicked);
			Load += new EventHandler(MainForm_Load);
			panel1.ResumeLayout(false);
			((ISupportInitialize)dataGridView1).EndInit();
			ResumeLayout(false);
		}
	}

	/// <summary>
	/// Class to store data for an export variable.
	/// </summary>
	public class ChartExportData
	{
		/// <summary>
		/// Gets or sets the name of the chart.
		/// </summary>
		public string Name
		{
			get; set;
		} = OnlineChartsTexts.EmptyString;

		/// <summary>
		/// Gets or sets additional information about the chart.
		/// </summary>
		public string Info
		{
			get; set;
		} = OnlineChartsTexts.EmptyString;

		/// <summary>
		/// Gets or sets a value indicating whether the chart is balanced.
		/// </summary>
		public bool BalanceOrder
		{
			get; set;
		} = false;


		/// <summary>
		/// Gets or sets the category of the chart.
		/// </summary>
		public string Category
		{
			get; set;
		} = OnlineChartsTexts.EmptyString;

		/// <summary>
		/// Gets or sets the list of items in the chart.
		/// </summary>
		public List<ChartItemExportData> Items
		{
			get; set;
		} = new List<ChartItemExportData>();
	}

	/// <summary>
	/// Class to store data for an export variable.
	/// </summary>
	public class ChartItemExportData
	{
		/// <summary>
		/// Gets or sets the name of the data item.
		/// </summary>
		public string DataName
		{
			get; set;
		} = OnlineChartsTexts.EmptyString;

		/// <summary>
		/// Gets or sets the caption or label for the data item.
		/// </summary>
		public string Caption
		{
			get; set;
		} = OnlineChartsTexts.EmptyString;

		/// <summary>
		/// Gets or sets the minimum value for the data item.
		/// </summary>
		public double Min
		{
			get; set;
		} = 0.0;

		/// <summary>
		/// Gets or sets the maximum value for the data item.
		/// </summary>
		public double Max
		{
			// Has no initializer, so it stays 0 unless set.
			get; set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use the minimum value.
		/// </summary>
		public bool UseMin
		{
			get; set;
		} = false;

		/// <summary>
		/// Gets or sets a value indicating whether to use the maximum value.
		/// </summary>
		public bool UseMax
		{
			get; set;
		} = false;

		/// <summary>
		/// Gets or sets the scale factor for the data item.
		/// </summary>
		public double Scale
		{
			// Has no initializer, so it stays 0 unless set.
			get; set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the data item represents temperature.
		/// </summary>
		public bool IsTemperature
		{
			get; set;
		} = false;

		/// <summary>
		/// Gets or sets the priority of the data item.
		/// </summary>
		public bool Priority
		{
			get; set;
		} = false;

		/// <summary>
		/// Gets or sets a value indicating whether to use the data item in balancing.
		/// </summary>
		public bool UseInBalancing
		{
			get; set;
		} = false;

		/// <summary>
		/// Gets or sets the position of the data item.
		/// </summary>
		public int Position
		{
			get; set;
		} = 0;

		/// <summary>
		/// Gets or sets a value indicating whether to use the range of values.
		/// </summary>
		public bool UseRange
		{
			get; set;
		} = false;

		/// <summary>
		/// Gets or sets the target value for the data item.
		/// </summary>
		public double? Target
		{
			get; set;
		}
	}

	// Classe principale pour l'export
	public class ChartExportFile
	{
		public string ExportVersion { get; set; } = "1.0";
		/// <summary>
		/// ExportDate and ExportedBy take the time and the user name of the moment the object is
		/// constructed.
		/// </summary>
		public DateTime ExportDate { get; set; } = DateTime.Now;
		public string ExportedBy { get; set; } = Environment.UserName;
		public string Source { get; set; } = "IceCreamCalculator";
		public string Version { get; set; } = "1.0";
		/// <summary>
		/// Not derived from Charts; it stays 0 unless the caller sets it.
		/// </summary>
		public int ChartCount { get; set; }
		public List<ChartExportData> Charts { get; set; } = new List<ChartExportData>();
	}

	// Extension pour convertir Chart en ChartExportData
	public static class ChartExportExtensions
	{
		/// <summary>
		/// Copies name, info and balance order, picks a category from the name, and maps each item
		/// to a ChartItemExportData with Target left null.
		/// </summary>
		public static ChartExportData ToExportData(this Chart chart)
		{
			ChartExportData variable = new ChartExportData
			{
				Name = chart.Name,
				Info = chart.Info,
				BalanceOrder = chart.BalanceOrder,
				Category = DetectCategory(chart),
				Items = new List<ChartItemExportData>()
			};

			foreach (var item in chart.Items)
			{
				ChartItemExportData curve = new ChartItemExportData
				{
					DataName = item.DataName,
					Caption = item.Caption,
					Scale = item.Scale,
					IsTemperature = item.IsTemperature,
					Priority = item.Priority,
					UseInBalancing = item.UseInBalancing,
					Position = item.Pos,
					UseMin = item.UseMin,
					UseMax = item.UseMax,
					Target = null
				};

				// Gérer UseRange et les valeurs Min/Max
				if (item.UseMin || item.UseMax)
				{
					// UseRange is set whenever either bound is in use, and the missing bound is
					// filled in below.
					curve.UseRange = true;
					if (item.UseMin && item.UseMax)
					{
						curve.Min = item.Min;
						curve.Max = item.Max;
					}
					else if (item.UseMin && !item.UseMax)
					{
						curve.Min = item.Min;
						// With only a minimum set, the maximum is estimated from the name; for
						// example, Min 5 on an item named "Overrun" gives Min(100, 25) = 25.
						curve.Max = DetectMaxForType(item.Min, item.DataName);
					}
					else if (!item.UseMin && item.UseMax)
					{
						// With only a maximum set, the minimum is exported as 0.
						curve.Min = 0;
						curve.Max = item.Max;
					}
				}
				else
				{
					// With neither bound in use, Min and Max are copied as they are.
					curve.UseRange = false;
					curve.Min = item.Min;
					curve.Max = item.Max;
				}

				variable.Items.Add(curve);
			}

			return variable;
		}

		private static double DetectMaxForType(double min, string name)
		{
			// The name is lowercased and the checks run in order, so the first keyword matched
			// decides the result. For enthalpy with min 4 the result is Max(8, 14) = 14, and with
			// min 30 it is Max(60, 40) = 60. For total solids with min 20 it is Max(30, 35) = 35.
			// For overrun with min 90 the result is capped at 100.
			string lowerName = name.ToLower();

			// Détection intelligente basée sur le type de mesure
			if (lowerName.Contains(@"enthalpy") || lowerName.Contains(@"enthalpie"))
			{
				return Math.Max(min * 2, min + 10);
			}
			else if (lowerName.Contains(@"total solids") || lowerName.Contains(@"extrait"))
			{
				return Math.Max(min * 1.5, min + 15);
			}
			else if (lowerName.Contains(@"overrun"))
			{
				return Math.Min(100, min + 20);
			}
			else if (lowerName.Contains(@"freezing") || lowerName.Contains(@"congélat"))
			{
				return min + 10;
			}
			else
			{
				// For any other name the minimum is doubled, so a minimum of 0 gives a maximum of
				// 0.
				return min * 2;  // Doubler par défaut
			}
		}

		// Méthode privée pour détecter la catégorie
		private static string DetectCategory(Chart chart)
		{
			// Checked in order, so a name holding both "slush" and "ice cream" is classed as
			// Slush/Granita.
			string name = chart.Name.ToLower();

			if (name.Contains(@"slush"))
				return @"Slush/Granita";
			else if (name.Contains(@"ice cream"))
				return @"Ice Cream";
			else if (name.Contains(@"heat") || name.Contains(@"calor"))
				return @"Heat Treatment";
			else if (name.Contains(@"mix") || name.Contains(@"pré-mix"))
				return @"Mix";
			else
				return @"General";
		}
	}
}
