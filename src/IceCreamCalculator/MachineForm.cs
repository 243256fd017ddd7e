/*
 * Shows every machine from DataStore.MachinesById in a grid of name and optimal, minimum and
 * maximum volume, with each row tagged with its Machine object. Add, Reset and Delete change only
 * the grid and the pending deletion list. The Machine objects are not touched until OK runs
 * LSave_Click, which writes the cells back, deletes removed machines and takes the current row as
 * the result. Volumes are shown in the unit chosen by ICCForm.VolumeIdx and are divided by that
 * unit's factor when read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using baa;

namespace IceCreamCalculator
{
	public class MachineForm: Form
	{
		/// <summary>
		/// Optimal volume as a fraction of the bowl capacity entered in Add and Reset.
		/// </summary>
		private const double machineVolRadiusFactor = 0.5;
		/// <summary>
		/// Half-width of the allowed volume range, as a fraction of the optimal volume.
		/// </summary>
		private const double machineVolRadiusDelta = 0.15;

		/// <summary>
		/// Starts as the machine passed in and is replaced by the current row's machine on OK;
		/// Apply returns it.
		/// </summary>
		public Machine selectedmachine;
		private IContainer components;
		private Panel panel1;
		private Button bOK;
		private Button bCancel;
		private DataGridView dgvMT;
		private DataGridViewTextBoxColumn colName;
		private DataGridViewTextBoxColumn colOptimal;
		private DataGridViewTextBoxColumn colMin;
		private DataGridViewTextBoxColumn colMax;
		private Button LAdd;
		private Button LDelete;
		private Button LReset;
		/// <summary>
		/// Machines of deleted rows; they are deleted from the store only when OK runs LSave_Click.
		/// </summary>
		List<Machine> dels = new List<Machine>();

		public MachineForm(Machine m)
		{
			InitializeComponent();

			Translator.TranslateControl(this);

			selectedmachine = m;
			DataGridViewColumn c = dgvMT.Columns[1];
			c.HeaderText += bgt.lL() + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key + bgt.bY();
			c = dgvMT.Columns[2];
			c.HeaderText += bgt.lL() + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key + bgt.bY();
			c = dgvMT.Columns[3];
			c.HeaderText += bgt.lL() + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key + bgt.bY();

			foreach(Machine item in global::A.DataStore.MachinesById.Values)
			{
				int n = dgvMT.Rows.Add();
				dgvMT.Rows[n].Cells[0].Value = item.Name;
				dgvMT.Rows[n].Cells[1].Value = item.OptimalStr;
				dgvMT.Rows[n].Cells[2].Value = item.MinStr;
				dgvMT.Rows[n].Cells[3].Value = item.MaxStr;
				dgvMT.Rows[n].Tag = item;
			}
		}

		/// <summary>
		/// Returns null on Cancel, so callers can tell a cancelled dialog from a chosen machine.
		/// </summary>
		public static Machine Apply(Machine m)
		{
			using(MachineForm form = new MachineForm(m))
			{
				if(form.ShowDialog() == DialogResult.OK)
				{
					return form.selectedmachine;
				}
			}

			return null;
		}

		private void LThrowImpl_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if(e.ColumnIndex > 0)
			{
				if(e.FormattedValue == null)
					return;

				// Volume cells must parse as a weight, and cancelling keeps focus in the cell
				// until they do; LSave_Click relies on this when it parses them with no check.
				e.Cancel = !ICEAPI.GetWeight(e.FormattedValue.ToString(), out _);
			}
		}

		private void LAdd_Click(object sender, EventArgs e)
		{
			string name = bgt.E();
			if(!InputStringForm.Apply(LTF.Name, ref name, false))
				return;

			double inputRadius = 1.0;
			if(!InputStringForm.GetDouble(LTF.BowlCapacity + bgt.lL() + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key + bgt.bY(), ref inputRadius))
				return;
			// With a unit factor of 1, a capacity of 2.0 gives optimal 1.0, delta 0.15, and a
			// range of 0.85 to 1.15.
			inputRadius = inputRadius / ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value;
			double optimalVolume = inputRadius * machineVolRadiusFactor;
			double deltavol = optimalVolume * machineVolRadiusDelta;
			double minimalVolume = optimalVolume - deltavol;
			double maximalVolume = optimalVolume + deltavol;
			// ID -1 marks a machine not yet in the store; LSave_Click never deletes such a
			// machine.
			Machine m = new Machine(-1, name, bgt.E(), optimalVolume, minimalVolume, maximalVolume);

			int n = dgvMT.Rows.Add();
			dgvMT.EndEdit(); // under Mono the new row's first cell is being edited at once, with an empty box
			dgvMT.Rows[n].Cells[0].Value = m.Name;
			dgvMT.Rows[n].Cells[1].Value = m.OptimalStr;
			dgvMT.Rows[n].Cells[2].Value = m.MinStr;
			dgvMT.Rows[n].Cells[3].Value = m.MaxStr;
			dgvMT.Rows[n].Cells[0].Selected = true;
			dgvMT.Rows[n].Tag = m;
		}

		private void LSave_Click(object sender, EventArgs e)
		{
			foreach(DataGridViewRow row in dgvMT.Rows)
			{
				Machine m = row.Tag as Machine;
				if(m != null)
				{
					m.Name = row.Cells[0].Value.ToString();
					double recipeToashesScale = ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value;
					// Cell text is in the chosen unit, and dividing by its factor gives the stored
					// value, as in LAdd_Click.
					m.Optimal = ICEAPI.GetWeight(row.Cells[1].Value.ToString()) / recipeToashesScale;
					m.MinVol = ICEAPI.GetWeight(row.Cells[2].Value.ToString()) / recipeToashesScale;
					m.MaxVol = ICEAPI.GetWeight(row.Cells[3].Value.ToString()) / recipeToashesScale;
					m.UpdateBowls();
				}
			}

			// Rows added in this session (ID below 0) were never stored, so only the other removed
			// machines are deleted.
			foreach(Machine m in dels)
			{
				if(m == null)
					continue;
				if(m.ID < 0)
					continue;
				m.DeleteAndReassign();
			}

			if(dgvMT.CurrentCell != null)
			{
				selectedmachine = dgvMT.Rows[dgvMT.CurrentCell.RowIndex].Tag as Machine;
			}
		}

		private void LReset_Click(object sender, EventArgs e)
		{
			if(dgvMT.CurrentCell == null)
				return;

			double inputRadius = 0.0;
			if(!InputStringForm.GetDouble(LTF.BowlCapacity + bgt.lL() + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key + bgt.bY(), ref inputRadius))
				return;

			inputRadius = inputRadius / ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value;
			double optimalVolume = inputRadius * machineVolRadiusFactor;
			double deltavol = optimalVolume * machineVolRadiusDelta;
			double minimalVolume = optimalVolume - deltavol;
			double maximalVolume = optimalVolume + deltavol;
			// This temporary Machine only formats the recomputed volumes; the row's name and tag
			// stay as they were.
			Machine m = new Machine(-1, bgt.E(), bgt.E(), optimalVolume, minimalVolume, maximalVolume);

			int n = dgvMT.CurrentCell.RowIndex;
			dgvMT.Rows[n].Cells[1].Value = m.OptimalStr;
			dgvMT.Rows[n].Cells[2].Value = m.MinStr;
			dgvMT.Rows[n].Cells[3].Value = m.MaxStr;
		}

		private void LDelete_Click(object sender, EventArgs e)
		{
			// Moving focus to the panel takes it off the grid before a row is removed.
			panel1.Focus();
			DataGridView gv = dgvMT;
			if(gv.SelectedCells.Count <= 0)
			{
				return;
			}
			int i = gv.SelectedCells[0].RowIndex;
			if(i < 0)
				return;

			dels.Add(dgvMT.Rows[i].Tag as Machine);

			gv.Rows.RemoveAt(i);
			// After the last row is removed, selection moves to the new last row; an empty grid
			// leaves i at -1 with nothing selected.
			if(i >= gv.Rows.Count)
				i--;
			if(i >= 0)
			{
				gv.ClearSelection();
				gv.Rows[i].Cells[0].Selected = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MachineForm));
			panel1 = new Panel();
			bCancel = new Button();
			bOK = new Button();
			dgvMT = new DataGridView();
			colName = new DataGridViewTextBoxColumn();
			colOptimal = new DataGridViewTextBoxColumn();
			colMin = new DataGridViewTextBoxColumn();
			colMax = new DataGridViewTextBoxColumn();
			LAdd = new Button();
			LDelete = new Button();
			LReset = new Button();
			panel1.SuspendLayout();
			((ISupportInitialize)dgvMT).BeginInit();
			SuspendLayout();

			panel1.Controls.Add(LReset);
			panel1.Controls.Add(LAdd);
			panel1.Controls.Add(LDelete);
			panel1.Controls.Add(bCancel);
			panel1.Controls.Add(bOK);
			resources.ApplyResources(panel1, bgt.T());
			panel1.Name = bgt.T();

			resources.ApplyResources(bCancel, bgt.cc());
			bCancel.DialogResult = DialogResult.Cancel;
			bCancel.Name = bgt.cc();
			bCancel.UseVisualStyleBackColor = true;

			resources.ApplyResources(bOK, bgt.cb());
			bOK.DialogResult = DialogResult.OK;
			bOK.Name = bgt.cb();
			bOK.UseVisualStyleBackColor = true;
			bOK.Click += new EventHandler(LSave_Click);

			dgvMT.AllowUserToAddRows = false;
			dgvMT.AllowUserToDeleteRows = false;
			dgvMT.AllowUserToResizeColumns = false;
			dgvMT.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
			dgvMT.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = Color.Azure;
			dataGridViewCellStyle2.Font = new Font(bgt.Do(), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			dgvMT.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(dgvMT, bgt.gX());
			dgvMT.Columns.AddRange(new DataGridViewColumn[] { colName, colOptimal, colMin, colMax });
			dgvMT.EditMode = DataGridViewEditMode.EditOnEnter;
			dgvMT.EnableHeadersVisualStyles = false;
			dgvMT.MultiSelect = false;
			dgvMT.Name = bgt.gX();
			dgvMT.RowHeadersVisible = false;
			dgvMT.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			dgvMT.SelectionMode = DataGridViewSelectionMode.CellSelect;
			dgvMT.ShowEditingIcon = false;
			dgvMT.CellValidating += new DataGridViewCellValidatingEventHandler(LThrowImpl_CellValidating);

			colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(colName, bgt.ev());
			colName.Name = bgt.ev();

			resources.ApplyResources(colOptimal, bgt.eu());
			colOptimal.Name = bgt.eu();

			resources.ApplyResources(colMin, bgt.gx());
			colMin.Name = bgt.gx();

			resources.ApplyResources(colMax, bgt.gY());
			colMax.Name = bgt.gY();

			LAdd.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(LAdd, bgt.Np());
			LAdd.Name = bgt.Np();
			LAdd.UseVisualStyleBackColor = true;
			LAdd.Click += new EventHandler(LAdd_Click);

			LDelete.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(LDelete, bgt.aKW());
			LDelete.Name = bgt.aKW();
			LDelete.UseVisualStyleBackColor = true;
			LDelete.Click += new EventHandler(LDelete_Click);

			LReset.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(LReset, bgt.CR());
			LReset.Name = bgt.CR();
			LReset.UseVisualStyleBackColor = true;
			LReset.Click += new EventHandler(LReset_Click);

			AcceptButton = bOK;
			resources.ApplyResources(this, bgt.u());
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = bCancel;
			Controls.Add(dgvMT);
			Controls.Add(panel1);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = bgt.aoH();
			ShowIcon = false;
			ShowInTaskbar = false;
			panel1.ResumeLayout(false);
			((ISupportInitialize)dgvMT).EndInit();
			ResumeLayout(false);
		}
	}
}
