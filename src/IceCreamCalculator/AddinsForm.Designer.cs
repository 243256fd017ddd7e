namespace IceCreamCalculator
{
    partial class AddinsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinsForm));
            this.ingredientList = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGramPerMl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCostPerKg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInfusion = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkShowAddins = new System.Windows.Forms.CheckBox();
            this.lblTotalWeight = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.btnCostCalc = new System.Windows.Forms.Button();
            this.btnCalcGramPerMl = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAddFromDB = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.buttonRecipe = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ingredientList)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ingredientList
            // 
            this.ingredientList.AllowUserToAddRows = false;
            this.ingredientList.AllowUserToDeleteRows = false;
            this.ingredientList.AllowUserToResizeColumns = false;
            this.ingredientList.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ingredientList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Azure;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ingredientList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.ingredientList, "ingredientList");
            this.ingredientList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colWeight,
            this.colComment,
            this.colGramPerMl,
            this.colCostPerKg,
            this.colInfusion});
            this.ingredientList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.ingredientList.EnableHeadersVisualStyles = false;
            this.ingredientList.MultiSelect = false;
            this.ingredientList.Name = "ingredientList";
            this.ingredientList.RowHeadersVisible = false;
            this.ingredientList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.ingredientList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.ingredientList.ShowEditingIcon = false;
            this.ingredientList.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.IngredientList_CellMouseDoubleClick);
            this.ingredientList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ingredientList_CellValidated);
            this.ingredientList.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.IngredientList_CellValidating);
            this.ingredientList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.IngredientList_CellValueChanged);
            this.ingredientList.CurrentCellDirtyStateChanged += new System.EventHandler(this.ingredientList_CurrentCellDirtyStateChanged);
            // 
            // colName
            // 
            this.colName.Frozen = true;
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colWeight
            // 
            this.colWeight.Frozen = true;
            resources.ApplyResources(this.colWeight, "colWeight");
            this.colWeight.Name = "colWeight";
            this.colWeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colComment
            // 
            this.colComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colComment, "colComment");
            this.colComment.Name = "colComment";
            this.colComment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colGramPerMl
            // 
            resources.ApplyResources(this.colGramPerMl, "colGramPerMl");
            this.colGramPerMl.Name = "colGramPerMl";
            this.colGramPerMl.ReadOnly = true;
            // 
            // colCostPerKg
            // 
            resources.ApplyResources(this.colCostPerKg, "colCostPerKg");
            this.colCostPerKg.Name = "colCostPerKg";
            this.colCostPerKg.ReadOnly = true;
            // 
            // colInfusion
            // 
            resources.ApplyResources(this.colInfusion, "colInfusion");
            this.colInfusion.Name = "colInfusion";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonRecipe);
            this.panel2.Controls.Add(this.chkShowAddins);
            this.panel2.Controls.Add(this.lblTotalWeight);
            this.panel2.Controls.Add(this.lblTotal);
            this.panel2.Controls.Add(this.btnCostCalc);
            this.panel2.Controls.Add(this.btnCalcGramPerMl);
            this.panel2.Controls.Add(this.btnDelete);
            this.panel2.Controls.Add(this.btnAddFromDB);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOK);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // chkShowAddins
            // 
            resources.ApplyResources(this.chkShowAddins, "chkShowAddins");
            this.chkShowAddins.Name = "chkShowAddins";
            this.chkShowAddins.UseVisualStyleBackColor = true;
            this.chkShowAddins.CheckedChanged += new System.EventHandler(this.CheckBox2_CheckedChanged);
            // 
            // lblTotalWeight
            // 
            resources.ApplyResources(this.lblTotalWeight, "lblTotalWeight");
            this.lblTotalWeight.Name = "lblTotalWeight";
            // 
            // lblTotal
            // 
            resources.ApplyResources(this.lblTotal, "lblTotal");
            this.lblTotal.Name = "lblTotal";
            // 
            // btnCostCalc
            // 
            resources.ApplyResources(this.btnCostCalc, "btnCostCalc");
            this.btnCostCalc.Name = "btnCostCalc";
            this.btnCostCalc.UseVisualStyleBackColor = true;
            this.btnCostCalc.Click += new System.EventHandler(this.BtnCostCalc_Click);
            // 
            // btnCalcGramPerMl
            // 
            resources.ApplyResources(this.btnCalcGramPerMl, "btnCalcGramPerMl");
            this.btnCalcGramPerMl.Name = "btnCalcGramPerMl";
            this.btnCalcGramPerMl.UseVisualStyleBackColor = true;
            this.btnCalcGramPerMl.Click += new System.EventHandler(this.BtnCalcGramPerMl_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // btnAddFromDB
            // 
            resources.ApplyResources(this.btnAddFromDB, "btnAddFromDB");
            this.btnAddFromDB.Name = "btnAddFromDB";
            this.btnAddFromDB.UseVisualStyleBackColor = true;
            this.btnAddFromDB.Click += new System.EventHandler(this.BtnAddFromDB_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // buttonRecipe
            // 
            resources.ApplyResources(this.buttonRecipe, "buttonRecipe");
            this.buttonRecipe.Name = "buttonRecipe";
            this.buttonRecipe.UseVisualStyleBackColor = true;
            this.buttonRecipe.Click += new System.EventHandler(this.ButtonRecipe_Click);
            // 
            // AddinsForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.ingredientList);
            this.Controls.Add(this.panel2);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddinsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.AddinsForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.AddinsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ingredientList)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView ingredientList;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAddFromDB;
        private System.Windows.Forms.Button btnCostCalc;
        private System.Windows.Forms.Button btnCalcGramPerMl;
        private System.Windows.Forms.Label lblTotalWeight;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.CheckBox chkShowAddins;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn colComment;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGramPerMl;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCostPerKg;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colInfusion;
        private System.Windows.Forms.Button buttonRecipe;
    }
}
