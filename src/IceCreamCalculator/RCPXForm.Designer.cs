namespace IceCreamCalculator
{
    partial class RCPXForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RCPXForm));
            this.dg = new System.Windows.Forms.DataGridView();
            this.Col0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LTFCol2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bDel = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.TBName = new System.Windows.Forms.TextBox();
            this.bAdd = new System.Windows.Forms.Button();
            this.bOpen = new System.Windows.Forms.Button();
            this.TBNotes = new System.Windows.Forms.RichTextBox();
            this.LblNotes = new System.Windows.Forms.Label();
            this.LTFbRevertOldReferences = new System.Windows.Forms.Button();
            this.LTFbEditTags = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LTFbFixAll = new System.Windows.Forms.Button();
            this.LTFbReset = new System.Windows.Forms.Button();
            this.LTFlUserId = new System.Windows.Forms.Label();
            this.LTFlbTags = new System.Windows.Forms.Label();
            this.tUserId = new System.Windows.Forms.TextBox();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.LTFbOpenMix = new System.Windows.Forms.Button();
            this.tbMixTotal = new System.Windows.Forms.TextBox();
            this.lbMixTotal = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.bAdjust = new System.Windows.Forms.Button();
            this.LTFlCavitiesPerMould = new System.Windows.Forms.Label();
            this.tbMould2 = new System.Windows.Forms.TextBox();
            this.LTFlMoulds = new System.Windows.Forms.Label();
            this.tbMould1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dg)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dg
            // 
            this.dg.AllowUserToAddRows = false;
            this.dg.AllowUserToDeleteRows = false;
            this.dg.AllowUserToResizeColumns = false;
            this.dg.AllowUserToResizeRows = false;
            this.dg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col0,
            this.Col1,
            this.LTFCol2});
            this.dg.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dg.Location = new System.Drawing.Point(13, 186);
            this.dg.Name = "dg";
            this.dg.RowHeadersVisible = false;
            this.dg.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dg.ShowEditingIcon = false;
            this.dg.Size = new System.Drawing.Size(758, 331);
            this.dg.TabIndex = 2;
            this.dg.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dg_CellDoubleClick);
            this.dg.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_CellMouseDown);
            this.dg.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dg_CellValidated); // Mono raises CellValidated before the edit is in the cell
            this.dg.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dg_CellValidating);
            // 
            // Col0
            // 
            this.Col0.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Col0.HeaderText = "Ingredient";
            this.Col0.Name = "Col0";
            this.Col0.ReadOnly = true;
            this.Col0.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col1
            // 
            this.Col1.HeaderText = "Value";
            this.Col1.Name = "Col1";
            // 
            // LTFCol2
            // 
            this.LTFCol2.HeaderText = "%";
            this.LTFCol2.Name = "LTFCol2";
            // 
            // bDel
            // 
            this.bDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bDel.Image = ((System.Drawing.Image)(resources.GetObject("bDel.Image")));
            this.bDel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.bDel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bDel.Location = new System.Drawing.Point(209, 523);
            this.bDel.Name = "bDel";
            this.bDel.Size = new System.Drawing.Size(92, 44);
            this.bDel.TabIndex = 5;
            this.bDel.Text = "Remove";
            this.bDel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bDel.UseVisualStyleBackColor = true;
            this.bDel.Click += new System.EventHandler(this.bDel_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(394, 573);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(84, 23);
            this.bCancel.TabIndex = 8;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(304, 573);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(84, 23);
            this.bOK.TabIndex = 7;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // TBName
            // 
            this.TBName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBName.Location = new System.Drawing.Point(12, 29);
            this.TBName.Name = "TBName";
            this.TBName.Size = new System.Drawing.Size(585, 20);
            this.TBName.TabIndex = 0;
            // 
            // bAdd
            // 
            this.bAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bAdd.Image = ((System.Drawing.Image)(resources.GetObject("bAdd.Image")));
            this.bAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.bAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bAdd.Location = new System.Drawing.Point(13, 523);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new System.Drawing.Size(92, 44);
            this.bAdd.TabIndex = 3;
            this.bAdd.Text = "Add";
            this.bAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tt.SetToolTip(this.bAdd, "Insert shortcut: INSERT key.");
            this.bAdd.UseVisualStyleBackColor = true;
            this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
            // 
            // bOpen
            // 
            this.bOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bOpen.Image = ((System.Drawing.Image)(resources.GetObject("bOpen.Image")));
            this.bOpen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.bOpen.Location = new System.Drawing.Point(307, 523);
            this.bOpen.Name = "bOpen";
            this.bOpen.Size = new System.Drawing.Size(92, 44);
            this.bOpen.TabIndex = 6;
            this.bOpen.Text = "Open";
            this.bOpen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tt.SetToolTip(this.bOpen, "Open shortcut: CTRL+O.");
            this.bOpen.UseVisualStyleBackColor = true;
            this.bOpen.Click += new System.EventHandler(this.bOpen_Click);
            // 
            // TBNotes
            // 
            this.TBNotes.AcceptsTab = true;
            this.TBNotes.BackColor = System.Drawing.SystemColors.Info;
            this.TBNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TBNotes.Location = new System.Drawing.Point(15, 76);
            this.TBNotes.Name = "TBNotes";
            this.TBNotes.Size = new System.Drawing.Size(582, 81);
            this.TBNotes.TabIndex = 1;
            this.TBNotes.Text = "";
            // 
            // LblNotes
            // 
            this.LblNotes.AutoSize = true;
            this.LblNotes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblNotes.Location = new System.Drawing.Point(12, 60);
            this.LblNotes.Name = "LblNotes";
            this.LblNotes.Size = new System.Drawing.Size(25, 13);
            this.LblNotes.TabIndex = 484;
            this.LblNotes.Text = "Notes";
            this.LblNotes.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LTFbRevertOldReferences
            // 
            this.LTFbRevertOldReferences.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LTFbRevertOldReferences.Image = ((System.Drawing.Image)(resources.GetObject("LTFbRevertOldReferences.Image")));
            this.LTFbRevertOldReferences.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LTFbRevertOldReferences.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LTFbRevertOldReferences.Location = new System.Drawing.Point(111, 523);
            this.LTFbRevertOldReferences.Name = "LTFbRevertOldReferences";
            this.LTFbRevertOldReferences.Size = new System.Drawing.Size(92, 44);
            this.LTFbRevertOldReferences.TabIndex = 486;
            this.LTFbRevertOldReferences.Text = "Row";
            this.LTFbRevertOldReferences.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tt.SetToolTip(this.LTFbRevertOldReferences, "This tool will revert any references to old revisions to their latest revision.");
            this.LTFbRevertOldReferences.UseVisualStyleBackColor = true;
            this.LTFbRevertOldReferences.Click += new System.EventHandler(this.LTFbRevertOldReferences_Click);
            // 
            // LTFbEditTags
            // 
            this.LTFbEditTags.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LTFbEditTags.Image = ((System.Drawing.Image)(resources.GetObject("bTags.Image")));
            this.LTFbEditTags.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LTFbEditTags.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LTFbEditTags.Location = new System.Drawing.Point(601, 523);
            this.LTFbEditTags.Name = "LTFbEditTags";
            this.LTFbEditTags.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.LTFbEditTags.Size = new System.Drawing.Size(82, 44);
            this.LTFbEditTags.TabIndex = 487;
            this.LTFbEditTags.Text = "Tags";
            this.LTFbEditTags.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tt.SetToolTip(this.LTFbEditTags, "Hash tags can be added to ingredients. You can also right-click on selected ingr" +
        "edients to edit hash tags.");
            this.LTFbEditTags.UseVisualStyleBackColor = true;
            this.LTFbEditTags.Click += new System.EventHandler(this.LTFbEditTags_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(13, 573);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(92, 14);
            this.panel1.TabIndex = 488;
            // 
            // LTFbFixAll
            // 
            this.LTFbFixAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LTFbFixAll.Image = ((System.Drawing.Image)(resources.GetObject("bFix.Image")));
            this.LTFbFixAll.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LTFbFixAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LTFbFixAll.Location = new System.Drawing.Point(503, 523);
            this.LTFbFixAll.Name = "LTFbFixAll";
            this.LTFbFixAll.Size = new System.Drawing.Size(92, 44);
            this.LTFbFixAll.TabIndex = 489;
            this.LTFbFixAll.Text = "Fix All";
            this.LTFbFixAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tt.SetToolTip(this.LTFbFixAll, "This Tool will try to update all old revisions of recipes to the latest revision " +
        "of the recipe. (it will leave deleted ones as they where)");
            this.LTFbFixAll.UseVisualStyleBackColor = true;
            this.LTFbFixAll.Click += new System.EventHandler(this.LTFbFixAll_Click);
            // 
            // LTFbReset
            // 
            this.LTFbReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LTFbReset.Image = ((System.Drawing.Image)(resources.GetObject("bReset.Image")));
            this.LTFbReset.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LTFbReset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LTFbReset.Location = new System.Drawing.Point(689, 523);
            this.LTFbReset.Name = "LTFbReset";
            this.LTFbReset.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.LTFbReset.Size = new System.Drawing.Size(82, 44);
            this.LTFbReset.TabIndex = 490;
            this.LTFbReset.Text = "Reset";
            this.LTFbReset.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tt.SetToolTip(this.LTFbReset, "This tool reset the target weights.");
            this.LTFbReset.UseVisualStyleBackColor = true;
            this.LTFbReset.Click += new System.EventHandler(this.LTFbReset_Click);
            // 
            // LTFlUserId
            // 
            this.LTFlUserId.AutoSize = true;
            this.LTFlUserId.Location = new System.Drawing.Point(13, 13);
            this.LTFlUserId.Name = "LTFlUserId";
            this.LTFlUserId.Size = new System.Drawing.Size(35, 13);
            this.LTFlUserId.TabIndex = 491;
            this.LTFlUserId.Text = "Recipe name";
            // 
            // LTFlbTags
            // 
            this.LTFlbTags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LTFlbTags.AutoSize = true;
            this.LTFlbTags.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LTFlbTags.Location = new System.Drawing.Point(604, 13);
            this.LTFlbTags.Name = "LTFlbTags";
            this.LTFlbTags.Size = new System.Drawing.Size(40, 13);
            this.LTFlbTags.TabIndex = 493;
            this.LTFlbTags.Text = "Tags";
            // 
            // tUserId
            // 
            this.tUserId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tUserId.Location = new System.Drawing.Point(603, 29);
            this.tUserId.Name = "tUserId";
            this.tUserId.Size = new System.Drawing.Size(167, 20);
            this.tUserId.TabIndex = 492;
            this.tt.Popup += new System.Windows.Forms.PopupEventHandler(this.tt_Popup);
            // 
            // LTFbOpenMix
            // 
            this.LTFbOpenMix.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LTFbOpenMix.Image = ((System.Drawing.Image)(resources.GetObject("LTFbOpenMix.Image")));
            this.LTFbOpenMix.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LTFbOpenMix.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LTFbOpenMix.Location = new System.Drawing.Point(405, 523);
            this.LTFbOpenMix.Name = "LTFbOpenMix";
            this.LTFbOpenMix.Size = new System.Drawing.Size(92, 44);
            this.LTFbOpenMix.TabIndex = 497;
            this.LTFbOpenMix.Text = "Open Mix";
            this.LTFbOpenMix.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tt.SetToolTip(this.LTFbOpenMix, "Open shortcut: CTRL+O.");
            this.LTFbOpenMix.UseVisualStyleBackColor = true;
            this.LTFbOpenMix.Click += new System.EventHandler(this.LTFbOpenMix_Click);
            // 
            // tbMixTotal
            // 
            this.tbMixTotal.Location = new System.Drawing.Point(670, 163);
            this.tbMixTotal.Name = "tbMixTotal";
            this.tbMixTotal.Size = new System.Drawing.Size(100, 20);
            this.tbMixTotal.TabIndex = 494;
            this.tbMixTotal.Validating += new System.ComponentModel.CancelEventHandler(this.tbMixTotal_Validating);
            this.tbMixTotal.Validated += new System.EventHandler(this.LTFbAdjust_Click);
            // 
            // lbMixTotal
            // 
            this.lbMixTotal.Location = new System.Drawing.Point(542, 160);
            this.lbMixTotal.Name = "lbMixTotal";
            this.lbMixTotal.Size = new System.Drawing.Size(122, 23);
            this.lbMixTotal.TabIndex = 495;
            this.lbMixTotal.Text = "Target Mix Weight";
            this.lbMixTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bAdjust);
            this.groupBox1.Controls.Add(this.LTFlCavitiesPerMould);
            this.groupBox1.Controls.Add(this.tbMould2);
            this.groupBox1.Controls.Add(this.LTFlMoulds);
            this.groupBox1.Controls.Add(this.tbMould1);
            this.groupBox1.Location = new System.Drawing.Point(607, 60);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(163, 97);
            this.groupBox1.TabIndex = 496;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Adjust";
            // 
            // bAdjust
            // 
            this.bAdjust.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bAdjust.Location = new System.Drawing.Point(9, 66);
            this.bAdjust.Name = "bAdjust";
            this.bAdjust.Size = new System.Drawing.Size(148, 23);
            this.bAdjust.TabIndex = 500;
            this.bAdjust.Text = "Adjust Mould size";
            this.bAdjust.UseVisualStyleBackColor = true;
            this.bAdjust.Click += new System.EventHandler(this.bAdjust_Click);
            // 
            // LTFlCavitiesPerMould
            // 
            this.LTFlCavitiesPerMould.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LTFlCavitiesPerMould.Location = new System.Drawing.Point(6, 39);
            this.LTFlCavitiesPerMould.Name = "LTFlCavitiesPerMould";
            this.LTFlCavitiesPerMould.Size = new System.Drawing.Size(96, 23);
            this.LTFlCavitiesPerMould.TabIndex = 499;
            this.LTFlCavitiesPerMould.Text = "Cavities/Mould";
            this.LTFlCavitiesPerMould.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LTFlCavitiesPerMould.Click += new System.EventHandler(this.LTFlCavitiesPerMould_Click);
            // 
            // tbMould2
            // 
            this.tbMould2.Location = new System.Drawing.Point(108, 39);
            this.tbMould2.Name = "tbMould2";
            this.tbMould2.Size = new System.Drawing.Size(49, 20);
            this.tbMould2.TabIndex = 498;
            this.tbMould2.Validating += new System.ComponentModel.CancelEventHandler(this.tbMould_Validating);
            // 
            // LTFlMoulds
            // 
            this.LTFlMoulds.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LTFlMoulds.Location = new System.Drawing.Point(6, 16);
            this.LTFlMoulds.Name = "LTFlMoulds";
            this.LTFlMoulds.Size = new System.Drawing.Size(96, 23);
            this.LTFlMoulds.TabIndex = 497;
            this.LTFlMoulds.Text = "Moulds";
            this.LTFlMoulds.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbMould1
            // 
            this.tbMould1.Location = new System.Drawing.Point(108, 16);
            this.tbMould1.Name = "tbMould1";
            this.tbMould1.Size = new System.Drawing.Size(49, 20);
            this.tbMould1.TabIndex = 496;
            this.tbMould1.Validating += new System.ComponentModel.CancelEventHandler(this.tbMould_Validating);
            // 
            // RCPXForm
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(782, 606);
            this.Controls.Add(this.LTFbOpenMix);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbMixTotal);
            this.Controls.Add(this.tbMixTotal);
            this.Controls.Add(this.LTFlbTags);
            this.Controls.Add(this.tUserId);
            this.Controls.Add(this.LTFlUserId);
            this.Controls.Add(this.LTFbReset);
            this.Controls.Add(this.LTFbFixAll);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.LTFbEditTags);
            this.Controls.Add(this.LTFbRevertOldReferences);
            this.Controls.Add(this.TBNotes);
            this.Controls.Add(this.LblNotes);
            this.Controls.Add(this.bOpen);
            this.Controls.Add(this.bAdd);
            this.Controls.Add(this.TBName);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bDel);
            this.Controls.Add(this.dg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RCPXForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mix Recipe";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.RCPXForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.RCPXForm_Load);
            this.Shown += new System.EventHandler(this.RCPXForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dg)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dg;
        private System.Windows.Forms.Button bDel;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.TextBox TBName;
        private System.Windows.Forms.Button bAdd;
        private System.Windows.Forms.Button bOpen;
        private System.Windows.Forms.RichTextBox TBNotes;
        private System.Windows.Forms.Label LblNotes;
        private System.Windows.Forms.Button LTFbRevertOldReferences;
        private System.Windows.Forms.Button LTFbEditTags;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button LTFbFixAll;
        private System.Windows.Forms.Button LTFbReset;
        private System.Windows.Forms.Label LTFlUserId;
        private System.Windows.Forms.Label LTFlbTags;
        private System.Windows.Forms.TextBox tUserId;
        private System.Windows.Forms.ToolTip tt;
        public System.Collections.Generic.List<Recipe2> OpenRecipes = new System.Collections.Generic.List<Recipe2>();
        private Tags recipeTags = new Tags();
        private System.Windows.Forms.Button LTFbOpenMix;
        private System.Windows.Forms.TextBox tbMixTotal;
        private System.Windows.Forms.Label lbMixTotal;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col0;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col1;
        private System.Windows.Forms.DataGridViewTextBoxColumn LTFCol2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label LTFlCavitiesPerMould;
        private System.Windows.Forms.Label LTFlMoulds;
        private System.Windows.Forms.TextBox tbMould2;
        private System.Windows.Forms.TextBox tbMould1;
        private System.Windows.Forms.Button bAdjust;
    }
}
