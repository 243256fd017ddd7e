/*
 * Edits the prompt strings in DataStore.GptPrompts as rows of a read-only grid with one column.
 * Rows are loaded on Load, and after that they are added, edited, reordered or removed only in the
 * grid. OK runs LSave_Click, which replaces the stored list with the rows in grid order and saves
 * it, while Cancel leaves the store unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using baa;

namespace IceCreamCalculator
{
	public class ManageGPTPromptsForm: Form
	{
		private IContainer components;
		private Panel panel1;
		private Button bCancel;
		private Button bOK;
		private Button LEdit;
		private Button LAdd;
		private Button LMoveDown;
		private Button LMoveUp;
		private Button LDelete;
		private DataGridView dgvMT;
		private DataGridViewTextBoxColumn colPrompt;

		public ManageGPTPromptsForm()
		{
			InitializeComponent();
		}

		public static void Apply()
		{
			ManageGPTPromptsForm form = new ManageGPTPromptsForm();
			form.ShowDialog();
		}

		private void ManageGPTPromptsForm_Load(object sender, EventArgs e)
		{
			foreach(string v in global::A.DataStore.GptPrompts)
			{
				dgvMT.Rows.Add(new object[] { v });
			}
			// The first prompt starts selected, so the move and delete buttons have a row to act
			// on.
			if(dgvMT.Rows.Count > 0)
				dgvMT.Rows[0].Selected = true;
		}

		private void LAdd_Click(object sender, EventArgs e)
		{
			string name = bgt.E();
			if(!InputStringForm.Apply(bgt.aoh(), ref name, false))
				return;

			int n = dgvMT.Rows.Add(new object[] { name} );
			dgvMT.Rows[n].Selected = true;
		}

		private void LDelete_Click(object sender, EventArgs e)
		{
			if(dgvMT.SelectedRows.Count > 0)
			{
				foreach(DataGridViewRow r in dgvMT.SelectedRows)
				{
					if(!r.IsNewRow)
						dgvMT.Rows.Remove(r);
				}
			}
		}

		private void LMoveUp_Click(object sender, EventArgs e)
		{
			panel1.Focus();
			DataGridView gv = dgvMT;
			try
			{
				// With nothing selected, this index throws and the empty catch makes the click do
				// nothing.
				int rowindex = gv.SelectedCells[0].OwningRow.Index;
				if(rowindex == 0)
					return;
				DataGridViewRow row = gv.Rows[rowindex];
				gv.Rows.Remove(row);
				// Removing and reinserting the row moves it one place up; LMoveDown_Click does the
				// same downward.
				gv.Rows.Insert(rowindex - 1, row);
				gv.ClearSelection();
				gv.Rows[rowindex - 1].Cells[0].Selected = true;
			}
			catch
			{
			}
		}

		private void LMoveDown_Click(object sender, EventArgs e)
		{
			panel1.Focus();
			DataGridView gv = dgvMT;
			try
			{
				int totalrow = gv.Rows.Count;
				int rowindex = gv.SelectedCells[0].OwningRow.Index;
				if(rowindex >= (totalrow - 1))
					return;
				DataGridViewRow row = gv.Rows[rowindex];
				gv.Rows.Remove(row);
				gv.Rows.Insert(rowindex + 1, row);
				gv.ClearSelection();
				gv.Rows[rowindex + 1].Cells[0].Selected = true;
			}
			catch
			{
			}
		}

		private void LEdit_Click(object sender, EventArgs e)
		{
			if(dgvMT.CurrentCell != null)
			{
				int n = dgvMT.CurrentCell.RowIndex;
				if(n >= 0)
				{
					string v = dgvMT.Rows[n].Cells[0].Value.ToString();
					// The grid is read-only, so this dialog is the only way to change a prompt's
					// text; cancelling it keeps the old text.
					if(InputStringForm.Apply(bgt.aoI(), ref v, false))
					{
						dgvMT.Rows[n].Cells[0].Value = v;
					}
				}
			}
		}

		private void LSave_Click(object sender, EventArgs e)
		{
			// Clearing first and then re-adding makes the grid's row order, deletions included,
			// the stored order.
			global::A.DataStore.GptPrompts.Clear();
			foreach(DataGridViewRow row in dgvMT.Rows)
			{
				if(row.IsNewRow == false)
				{
					string v = row.Cells[0].Value.ToString();
					global::A.DataStore.GptPrompts.Add(v);
				}
			}
			global::A.DataStore.SaveGptPrompts();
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageGPTPromptsForm));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			panel1 = new Panel();
			bCancel = new Button();
			bOK = new Button();
			LEdit = new Button();
			LAdd = new Button();
			LMoveDown = new Button();
			LMoveUp = new Button();
			LDelete = new Button();
			dgvMT = new DataGridView();
			colPrompt = new DataGridViewTextBoxColumn();
			panel1.SuspendLayout();
			((ISupportInitialize)dgvMT).BeginInit();
			SuspendLayout();

			panel1.Controls.Add(bCancel);
			panel1.Controls.Add(bOK);
			panel1.Controls.Add(LEdit);
			panel1.Controls.Add(LAdd);
			panel1.Controls.Add(LMoveDown);
			panel1.Controls.Add(LMoveUp);
			panel1.Controls.Add(LDelete);
			resources.ApplyResources(panel1, bgt.T());
			panel1.Name = bgt.T();

			resources.ApplyResources(bCancel, bgt.CR());
			bCancel.DialogResult = DialogResult.Cancel;
			bCancel.Name = bgt.CR();
			bCancel.UseVisualStyleBackColor = true;

			resources.ApplyResources(bOK, bgt.cc());
			bOK.DialogResult = DialogResult.OK;
			bOK.Name = bgt.cc();
			bOK.UseVisualStyleBackColor = true;
			bOK.Click += new EventHandler(LSave_Click);

			LEdit.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(LEdit, bgt.ahB());
			LEdit.Name = bgt.ahB();
			LEdit.UseVisualStyleBackColor = true;
			LEdit.Click += new EventHandler(LEdit_Click);

			LAdd.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(LAdd, bgt.HA());
			LAdd.Name = bgt.HA();
			LAdd.UseVisualStyleBackColor = true;
			LAdd.Click += new EventHandler(LAdd_Click);

			LMoveDown.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(LMoveDown, bgt.lM());
			LMoveDown.Name = bgt.lM();
			LMoveDown.UseVisualStyleBackColor = true;
			LMoveDown.Click += new EventHandler(LMoveDown_Click);

			LMoveUp.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(LMoveUp, bgt.lN());
			LMoveUp.Name = bgt.lN();
			LMoveUp.UseVisualStyleBackColor = true;
			LMoveUp.Click += new EventHandler(LMoveUp_Click);

			LDelete.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(LDelete, bgt.gz());
			LDelete.Name = bgt.gz();
			LDelete.UseVisualStyleBackColor = true;
			LDelete.Click += new EventHandler(LDelete_Click);

			dgvMT.AllowUserToAddRows = false;
			dgvMT.AllowUserToDeleteRows = false;
			dgvMT.AllowUserToResizeColumns = false;
			dgvMT.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
			dgvMT.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = Color.Azure;
			dataGridViewCellStyle2.Font = new Font(bgt.Do(), 8.25f);
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = Color.Azure;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			dgvMT.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(dgvMT, bgt.gX());
			dgvMT.Columns.AddRange(new DataGridViewColumn[] { colPrompt });
			dgvMT.EditMode = DataGridViewEditMode.EditOnEnter;
			dgvMT.EnableHeadersVisualStyles = false;
			dgvMT.MultiSelect = false;
			dgvMT.Name = bgt.gX();
			dgvMT.ReadOnly = true;
			dgvMT.RowHeadersVisible = false;
			dgvMT.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			dgvMT.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvMT.ShowEditingIcon = false;

			colPrompt.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(colPrompt, bgt.eu());
			colPrompt.Name = bgt.eu();
			colPrompt.ReadOnly = true;
			colPrompt.SortMode = DataGridViewColumnSortMode.NotSortable;

			AcceptButton = bOK;
			resources.ApplyResources(this, bgt.u());
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(dgvMT);
			Controls.Add(panel1);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = bgt.aoi();
			ShowIcon = false;
			ShowInTaskbar = false;
			Load += new EventHandler(ManageGPTPromptsForm_Load);
			panel1.ResumeLayout(false);
			((ISupportInitialize)dgvMT).EndInit();
			ResumeLayout(false);
		}
	}
}
