/*
 * A grid dialog for editing the name, minimum and maximum of a list of ingredients at once. Load
 * adds one row per ingredient and tags the row with it. Minimum and maximum cells must parse as
 * numbers, and finishing an edit copies the new value into the same column of every row with a
 * selected cell. OK writes the rows back to their ingredients.
 */
namespace IceCreamCalculator
{
	public class MultiChangeForm : Form
    {
        List<Ingredient> _mItems;
		private System.ComponentModel.IContainer components;
        private DataGridView _DataGridView;
        private Panel _panelButtons;
        private Button _ButtonCancel;
        private Button _ButtonOK;
        private DataGridViewTextBoxColumn _ColumnName;
        private DataGridViewTextBoxColumn _ColumnMin;
        private DataGridViewTextBoxColumn _ColumnMax;

		public MultiChangeForm(List<Ingredient> ingredients)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The list is kept by reference; the OK handler changes its items in place.
            _mItems = ingredients;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            _DataGridView = new DataGridView();
            _panelButtons = new Panel();
            _ButtonCancel = new Button();
            _ButtonOK = new Button();
            _ColumnName = new DataGridViewTextBoxColumn();
            _ColumnMin = new DataGridViewTextBoxColumn();
            _ColumnMax = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)_DataGridView).BeginInit();
            _panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // _DataGridView
            // 
            _DataGridView.AllowUserToAddRows = false;
            _DataGridView.AllowUserToDeleteRows = false;
            _DataGridView.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            _DataGridView.AlternatingRowsDefaultCellStyle = alternatingStyle;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = System.Drawing.Color.Azure;
            headerStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            _DataGridView.ColumnHeadersDefaultCellStyle = headerStyle;
            _DataGridView.ColumnHeadersHeight = 24;
            _DataGridView.Columns.AddRange(new DataGridViewColumn[] { _ColumnName, _ColumnMin, _ColumnMax });
            _DataGridView.Dock = DockStyle.Fill;
            _DataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            _DataGridView.EnableHeadersVisualStyles = false;
            _DataGridView.Location = new System.Drawing.Point(0, 0);
            _DataGridView.Name = "_DataGridView";
            _DataGridView.RowHeadersVisible = false;
            _DataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            _DataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _DataGridView.ShowEditingIcon = false;
            _DataGridView.Size = new System.Drawing.Size(800, 582);
            _DataGridView.TabIndex = 212;
            _DataGridView.CellEndEdit += _DataGridView_CellValidated;
            _DataGridView.CellValidating += _DataGridView_CellValidating;
            // 
            // _panelButtons
            // 
            _panelButtons.Controls.Add(_ButtonCancel);
            _panelButtons.Controls.Add(_ButtonOK);
            _panelButtons.Dock = DockStyle.Bottom;
            _panelButtons.Location = new System.Drawing.Point(0, 582);
            _panelButtons.Name = "_panelButtons";
            _panelButtons.Size = new System.Drawing.Size(800, 39);
            _panelButtons.TabIndex = 211;
            // 
            // _ButtonCancel
            // 
            _ButtonCancel.Anchor = AnchorStyles.None;
            _ButtonCancel.DialogResult = DialogResult.Cancel;
            _ButtonCancel.ImeMode = ImeMode.NoControl;
            _ButtonCancel.Location = new System.Drawing.Point(403, 7);
            _ButtonCancel.Name = "_ButtonCancel";
            _ButtonCancel.Size = new System.Drawing.Size(75, 23);
            _ButtonCancel.TabIndex = 1;
            _ButtonCancel.Text = "Cancel";
            _ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            _ButtonOK.Anchor = AnchorStyles.None;
            _ButtonOK.DialogResult = DialogResult.OK;
            _ButtonOK.ImeMode = ImeMode.NoControl;
            _ButtonOK.Location = new System.Drawing.Point(322, 7);
            _ButtonOK.Name = "_ButtonOK";
            _ButtonOK.Size = new System.Drawing.Size(75, 23);
            _ButtonOK.TabIndex = 0;
            _ButtonOK.Text = "OK";
            _ButtonOK.UseVisualStyleBackColor = true;
            _ButtonOK.Click += _okButton_Click;
            // 
            // _ColumnName
            // 
            _ColumnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _ColumnName.HeaderText = "Name";
            _ColumnName.MinimumWidth = 6;
            _ColumnName.Name = "_ColumnName";
            // 
            // _ColumnMin
            // 
            _ColumnMin.HeaderText = "Min";
            _ColumnMin.MinimumWidth = 6;
            _ColumnMin.Name = "_ColumnMin";
            // 
            // _ColumnMax
            // 
            _ColumnMax.HeaderText = "Max";
            _ColumnMax.Name = "_ColumnMax";
            // 
            // MultiChangeForm
            // 
            AcceptButton = _ButtonOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _ButtonCancel;
            ClientSize = new System.Drawing.Size(800, 621);
            Controls.Add(_DataGridView);
            Controls.Add(_panelButtons);
            Name = "MultiChangeForm";
            Text = "Change ingredients";
            Load += MultiChangeForm_Load;
            ((System.ComponentModel.ISupportInitialize)_DataGridView).EndInit();
            _panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        public static void Apply(List<Ingredient> ingredients)
        {
            using MultiChangeForm dlg = new MultiChangeForm(ingredients);
            // The dialog result is ignored: changes reach the ingredients only through the OK
            // button's handler, so Cancel leaves them as they were.
            dlg.ShowDialog();
        }

        private void MultiChangeForm_Load(object? sender, EventArgs e)
        {
            foreach(var item in _mItems)
            {
                var row = _DataGridView.Rows.Add();
                _DataGridView.Rows[row].Cells[0].Value = item.Name;
                _DataGridView.Rows[row].Cells[1].Value = item.AmountMin.ValStr;
                _DataGridView.Rows[row].Cells[2].Value = item.AmountMax.ValStr;
                _DataGridView.Rows[row].Tag = item;
            }
        }

        private void _DataGridView_CellValidating(
            object? sender, 
            DataGridViewCellValidatingEventArgs e
            )
        {
            // Columns 1 and 2 hold amounts; text that GetWeight cannot parse cancels validation
            // and keeps the cell in edit mode.
            if( e.ColumnIndex == 1 || e.ColumnIndex == 2)
            {
                if (e.FormattedValue != null)
                    e.Cancel = !ICEAPI.GetWeight(
                        e.FormattedValue.ToString(),
                        out double v);
            }
        }

        private void _DataGridView_CellValidated(
            object? sender, 
            DataGridViewCellEventArgs e
            )
        {
            // Wired to CellEndEdit: editing Min in row 0 while cells in rows 2 and 5 are selected
            // sets Min to the same value in rows 2 and 5, whatever column those selected cells are
            // in.
            var v = _DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

            foreach (DataGridViewCell cell in _DataGridView.SelectedCells)
            {
                _DataGridView.Rows[cell.RowIndex].Cells[e.ColumnIndex].Value = v;
            }

        }

        private void _okButton_Click(
            object? sender,
            EventArgs e
            )
        {
            foreach (DataGridViewRow row in _DataGridView.Rows)
            {
                // Only rows whose tag is an Ingredient2 are written back; amounts are parsed and
                // multiplied by 0.01, e.g. 25 is stored as 0.25, and UpdateDB is called only when
                // DBID is non-negative.
                if (row.Tag is Ingredient2 ingr)
                {
                    ingr.Name = row.Cells[0].Value.ToString();
                    ingr.AmountMin.Val = 0.01 * ICEAPI.GetWeight(row.Cells[1].Value.ToString());
                    ingr.AmountMax.Val = 0.01 * ICEAPI.GetWeight(row.Cells[2].Value.ToString());

                    if (ingr.DBID >= 0)
                        ingr.UpdateDB();
                }
            }
        }
    }
}
