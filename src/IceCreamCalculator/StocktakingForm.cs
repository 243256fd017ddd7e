/*
 * Lists every stocktaking held in ICEAPI.StocktakingsById in a modal grid dialog and lets the user
 * create, edit or delete them, with StockTaking and StockTakingItem storing each stocktaking and
 * its lines in SQLite. Each grid row keeps its StockTaking object in the row Tag, and the edit and
 * delete handlers read it back from the single selected row. Saving goes through Save, which calls
 * InsertSQL for unsaved objects (ID below zero) or UpdateSQL otherwise, and InsertSQL itself ends
 * by calling UpdateSQL. Both UpdateSQL and DeleteSQL keep ICEAPI.StocktakingsById in step with the
 * database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Xml.Serialization;
using System.Text.Json;

namespace IceCreamCalculator
{
    /// <summary>
    /// Represents the admin form for managing stocktakings.
    /// </summary>
    public class StocktakingForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button buttonNew;
        private DataGridView datagridViewInvoice;
        private Panel p;
        private Button buttonOK;
        private Button buttonDelete;
        private Button buttonEdit;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colCreated;
        private DataGridViewTextBoxColumn colChanged;
        private DataGridViewTextBoxColumn colType;

        public StocktakingForm()
        {
            InitializeComponent();
            
            // Translation runs after InitializeComponent so that all designer-created controls
            // already exist when their texts are replaced.
            Translator.TranslateControl(this);

            var dgType = typeof(DataGridView);
            // DoubleBuffered is a protected property of Control, so it is reached through
            // reflection; turning it on reduces flicker while the grid repaints.
            var pi = dgType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(datagridViewInvoice, true, null);
        }

        ////////////////////////////////////////////////////////////////////////////////
        public static void Apply()
        {
            // The using block disposes the dialog once ShowDialog returns, whichever way the user
            // closes it.
            using (StocktakingForm dlg = new StocktakingForm())
            {
                dlg.ShowDialog();
            }
        }
        ////////////////////////////////////////////////////////////////////////////////
        //fill list with stocktakings
        void StocktakingForm_Load(object sender, EventArgs e)
        {
            foreach (StockTaking inv in ICEAPI.StocktakingsById.Values)
                AddInvoice(inv);
        }
        ////////////////////////////////////////////////////////////////////////////////
        // add a single stocktaking to list
        void AddInvoice(StockTaking inv)
        {
            // Cells are filled by index in the designer's column order: name, created, changed,
            // type.
            int rzIdx = datagridViewInvoice.Rows.Add();
            datagridViewInvoice.Rows[rzIdx].Cells[0].Value = inv.Name;
            datagridViewInvoice.Rows[rzIdx].Cells[1].Value = inv.Created.ToShortDateString() + " " + inv.Created.ToShortTimeString();
            datagridViewInvoice.Rows[rzIdx].Cells[2].Value = inv.Changed.ToShortDateString() + " " + inv.Changed.ToShortTimeString();
            // Type codes map to labels, for example Type 2 gives "Flavour", while 0 or any code
            // outside 1 to 3 gives "Undefined".
            string type = "Undefined";
            if (inv.Type == 1)
                type = "Cocktail";
            else if (inv.Type == 2)
                type = "Flavour";
            else if (inv.Type == 3)
                type = "Ready Made";
            datagridViewInvoice.Rows[rzIdx].Cells[3].Value = type;
            // The Tag holds the object itself, so EditInvoice and buttonDelete_Click can work on
            // it without a lookup.
            datagridViewInvoice.Rows[rzIdx].Tag = inv;
        }
        ////////////////////////////////////////////////////////////////////////////////
        // new button clicked
        void buttonNew_Click(object sender, EventArgs e)
        {
            StockTaking inv = new StockTaking();
            // The row is added only when the edit dialog reports success; a cancelled new
            // stocktaking never appears in the grid.
            if (EditStocktakingForm.Apply(inv))
            {
                AddInvoice(inv);
            }
        }
        ////////////////////////////////////////////////////////////////////////////////
        // dbl-click on a stocktaking in the list
        // open edit form
        void datagridViewRz_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            EditInvoice();
        }
        void EditInvoice()
        {
            // MultiSelect is off and rows are selected whole, so at most one selected row has to
            // be handled.
            if (datagridViewInvoice.SelectedRows.Count <= 0)
                return;
            int rzIdx = datagridViewInvoice.SelectedRows[0].Index;
            StockTaking inv = datagridViewInvoice.Rows[rzIdx].Tag as StockTaking;

            if (inv == null)
                return;

            // For a stocktaking whose type is still 0, lines whose product is no longer in
            // ICEAPI.products are dropped and the result is saved before the dialog opens.
            // Example: three lines with one unknown ProdId leave two lines, and UpdateSQL rewrites
            // the database lines to match.
            if(inv.Type == 0)
            {
				// Removals are gathered first because removing from inv.Items while enumerating it
				// with foreach would throw.
				List<StockTakingItem> toRemove = new List<StockTakingItem>();
						
				foreach (StockTakingItem i in inv.Items)
				{
					if (i.Prod == null)
						toRemove.Add(i);
				}

				foreach (StockTakingItem it in toRemove)
				{
					inv.Items.Remove(it);
				}

				inv.Save();
			}

            // On success the row is refreshed in place, with the same cell texts and type labels
            // that AddInvoice produces.
            if (EditStocktakingForm.Apply(inv))
            {
                datagridViewInvoice.Rows[rzIdx].Cells[0].Value = inv.Name;
                datagridViewInvoice.Rows[rzIdx].Cells[1].Value = inv.Created.ToShortDateString() + " " + inv.Created.ToShortTimeString();
                datagridViewInvoice.Rows[rzIdx].Cells[2].Value = inv.Changed.ToShortDateString() + " " + inv.Changed.ToShortTimeString();
                string type = "Undefined";
                if (inv.Type == 1)
                    type = "Cocktail";
                else if (inv.Type == 2)
                    type = "Flavour";
                else if (inv.Type == 3)
                    type = "Ready Made";
                datagridViewInvoice.Rows[rzIdx].Cells[3].Value = type;
                datagridViewInvoice.Rows[rzIdx].Tag = inv;
            }
        }
        ////////////////////////////////////////////////////////////////////////////////
        // edit button clicked
        void buttonEdit_Click(object sender, EventArgs e)
        {
            EditInvoice();
        }
        ////////////////////////////////////////////////////////////////////////////////
        void buttonDelete_Click(object sender, EventArgs e)
        {
            if (datagridViewInvoice.SelectedRows.Count <= 0)
                return;
            int rzIdx = datagridViewInvoice.SelectedRows[0].Index;
            StockTaking rz = datagridViewInvoice.Rows[rzIdx].Tag as StockTaking;
            if (rz == null)
                return;
            // The second button (No) is the default, so pressing Enter does not delete.
            if (MessageBox.Show(LTF.AreYouSureQ, LTF.Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The grid row is removed before the database delete runs.
                datagridViewInvoice.Rows.RemoveAt(rzIdx);
                rz.DeleteSQL();
            }
        }

        void invoiceForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the event stops the form from entering its built-in help mode; the help
            // page is opened through ICEAPI.ProcessStart instead.
            e.Cancel = true;
            ICEAPI.ProcessStart("https://help.product.example/form-invoices/", "");
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Release used resources.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer component container is disposed here; the base class then disposes
            // the controls.
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize components (according to Window Form Designer generated code section).
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StocktakingForm));
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.buttonNew = new Button();
            this.datagridViewInvoice = new DataGridView();
            this.colName = new DataGridViewTextBoxColumn();
            this.colCreated = new DataGridViewTextBoxColumn();
            this.colChanged = new DataGridViewTextBoxColumn();
            this.colType = new DataGridViewTextBoxColumn();
            this.p = new Panel();
            this.buttonOK = new Button();
            this.buttonDelete = new Button();
            this.buttonEdit = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.datagridViewInvoice)).BeginInit();
            this.p.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonNew
            // 
            resources.ApplyResources(this.buttonNew, "buttonNew");
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // datagridViewRz
            // 
            this.datagridViewInvoice.AllowUserToAddRows = false;
            this.datagridViewInvoice.AllowUserToDeleteRows = false;
            this.datagridViewInvoice.AllowUserToResizeColumns = false;
            this.datagridViewInvoice.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.datagridViewInvoice.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Azure;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Azure;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.datagridViewInvoice.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.datagridViewInvoice, "datagridViewRz");
            this.datagridViewInvoice.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.datagridViewInvoice.Columns.AddRange(new DataGridViewColumn[] {
            this.colName,
            this.colCreated,
            this.colChanged,
            this.colType});
            this.datagridViewInvoice.EditMode = DataGridViewEditMode.EditOnEnter;
            this.datagridViewInvoice.EnableHeadersVisualStyles = false;
            this.datagridViewInvoice.MultiSelect = false;
            this.datagridViewInvoice.Name = "datagridViewRz";
            this.datagridViewInvoice.ReadOnly = true;
            this.datagridViewInvoice.RowHeadersVisible = false;
            this.datagridViewInvoice.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.datagridViewInvoice.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.datagridViewInvoice.ShowEditingIcon = false;
            this.datagridViewInvoice.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.datagridViewRz_CellMouseDoubleClick);
            // 
            // colName
            // 
            this.colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colCreated
            // 
            resources.ApplyResources(this.colCreated, "colDate");
            this.colCreated.Name = "colDate";
            this.colCreated.ReadOnly = true;
            // 
            // colChanged
            // 
            this.colChanged.FillWeight = 20F;
            resources.ApplyResources(this.colChanged, "colNetto");
            this.colChanged.Name = "colNetto";
            this.colChanged.ReadOnly = true;
            // 
            // colType
            // 
            this.colType.FillWeight = 20F;
            resources.ApplyResources(this.colType, "colTotal");
            this.colType.Name = "colTotal";
            this.colType.ReadOnly = true;
            // 
            // p
            // 
            this.p.Controls.Add(this.buttonOK);
            this.p.Controls.Add(this.buttonDelete);
            this.p.Controls.Add(this.buttonEdit);
            this.p.Controls.Add(this.buttonNew);
            resources.ApplyResources(this.p, "p");
            this.p.Name = "p";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = DialogResult.Cancel;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(buttonDelete_Click);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // StocktakingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.datagridViewInvoice);
            this.Controls.Add(this.p);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StocktakingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.invoiceForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.StocktakingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.datagridViewInvoice)).EndInit();
            this.p.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Represents stocktaking object.
    /// </summary>
    [Serializable]
    public class StockTaking
    {
        /// <summary>
        /// An ID of -1 marks a stocktaking not yet in the database, which makes Save choose
        /// InsertSQL.
        /// </summary>
        public int ID = -1;
        string _Name = String.Empty;
        public string Name { get { return _Name; } set { _Name = value; } }

        public DateTime Created = DateTime.Now;
        public DateTime Changed = DateTime.Now;
        /// <summary>
        /// Type 0 is treated as undefined, both for the grid label and for the line cleanup in
        /// EditInvoice.
        /// </summary>
        public int Type = 0;

        public List<StockTakingItem> Items = new List<StockTakingItem>();

        /////////////////////////////////////////////////////////////////////
        // load from disc
        public static StockTaking Load(string filename)
        {
            // Returns null when the file cannot be opened or deserialized, because the exception
            // is swallowed and fl keeps its initial value.
            FileStream fs = null;
            StockTaking fl = null;

            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(StockTaking));
                fs = new FileStream(filename, FileMode.Open);
                fl = xs.Deserialize(fs) as StockTaking;
                fs.Close();
            }
            catch
            {
                if (fs != null)
                    fs.Dispose();
            }
            return fl;
        }

        //////////////////////////////////////////////////////////////
        // save this stocktaking after it was edited 
        public void Save()
        {
            // Every save ends in UpdateSQL, because InsertSQL also calls it after creating the
            // row.
            if (ID < 0)
                InsertSQL();
            else
                UpdateSQL(true);
        }
        // insert new stocktaking in database
        public void InsertSQL()
        {
            string CS = ICEAPI.ConnectionString();

            SQLiteConnection myConnection = new SQLiteConnection(SaleConsts.DB_CONST_PRE_CONNECTION + CS);

            try
            {
                myConnection.Open();
                SQLiteCommand myCommand = myConnection.CreateCommand();

                // Only Name is written here; the generated row ID is then used by UpdateSQL to
                // write the remaining columns and the lines.
                myCommand.CommandText = @"INSERT INTO Stocktakings(Name) 
                                                VALUES(@Name);"; 

                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_NAME, Name));
                myCommand.ExecuteNonQuery();

                // LastInsertRowId is a long and is narrowed to int to fit the ID field.
                ID = (int)myConnection.LastInsertRowId;
                Created = DateTime.Now;

                UpdateSQL(true);
            }
            finally
            {
                myConnection.Close();
            }
        }
        // update stocktaking in database
        public bool UpdateSQL(bool checkiflocked = true)
        {
            // Returns false without touching the database when the stocktaking was never inserted.
            if (ID < 0)
                return false;

            string CS = ICEAPI.ConnectionString();

            SQLiteConnection myConnection = new SQLiteConnection(SaleConsts.DB_CONST_PRE_CONNECTION + CS);

            try
            {
                Changed = DateTime.Now;
                myConnection.Open();
                SQLiteCommand myCommand = myConnection.CreateCommand();


                String q = @"UPDATE Stocktakings
                            SET Name = @Name,
                                Created = @Created,        
                                Type = @Type,        
                                Changed = @Changed
                            WHERE ID = @ID";
                myCommand.CommandText = q;
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_ID, ID));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_NAME, Name));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_TYPE, Type));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_CREATED, Created));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_CHANGED, Changed));
                // If no row matches ID, the method returns before the lines are touched; the
                // finally block still closes the connection.
                if (myCommand.ExecuteNonQuery() != 1)
                    return false;
                myCommand.Parameters.Clear();

                // Lines are replaced wholesale: all existing rows for this stocktaking are
                // deleted, then every item in Items is inserted again, so an empty Items list
                // leaves no lines.
                myCommand.CommandText = $"DELETE FROM StocktakingLines WHERE StocktakingId = @StocktakingId";
                myCommand.Parameters.Add(new SQLiteParameter("StocktakingId", ID));
                myCommand.ExecuteNonQuery();

                foreach (StockTakingItem it in Items)
                {
                    myCommand.Parameters.Clear();
                    myCommand.CommandText = @"INSERT INTO StocktakingLines(StocktakingId,ProductID,Qty,Price,Name) 
                                                VALUES(@StocktakingId,@ProductID,@Amount,@Price,@Name);";

                    myCommand.Parameters.Add(new SQLiteParameter("StocktakingId", ID));
                    myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_PRODUCTID, it.ProdId));
                    myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_AMOUNT, it.Qty));
                    myCommand.Parameters.Add(new SQLiteParameter("Price", it.Price));
                    myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_NAME, it.Name));
                    myCommand.ExecuteNonQuery();
                }

                // Reaching here means the update succeeded, and the dictionary entry is set or
                // replaced so the list form sees this instance.
                ICEAPI.StocktakingsById[ID] = this; //update dictionary
            }
            finally
            {
                myConnection.Close();
            }
            return true;
        }
        // delete this stocktaking in database
        public void DeleteSQL()
        {
            string CS = ICEAPI.ConnectionString();

            SQLiteConnection myConnection = new SQLiteConnection(SaleConsts.DB_CONST_PRE_CONNECTION + CS);

            try
            {
                myConnection.Open();
                SQLiteCommand myCommand = myConnection.CreateCommand();

                myCommand.CommandText = "DELETE FROM Stocktakings WHERE ID = @StocktakingId";
                myCommand.Parameters.Add(new SQLiteParameter("StocktakingId", ID));
                myCommand.ExecuteNonQuery();

                // The StocktakingId parameter added for the first DELETE is still attached to the
                // command and is reused here.
                myCommand.CommandText = "DELETE FROM StocktakingLines WHERE StocktakingId = @StocktakingId";
                myCommand.ExecuteNonQuery();

                ICEAPI.StocktakingsById.Remove(ID); //update dictionary
            }
            finally
            {
                myConnection.Close();
            }
        }
    }

    [Serializable]
    public class StockTakingItem
    {
        public int ProdId = -1;
        public int StocktakingId = -1;

        public string Name = "";
        public double Qty = 0;
        public double Price = 0;

        public StockTakingItem()
        {
        }

        public StockTakingItem(int prodid, int stockid, string name, double qty, double price)
        {
            ProdId = prodid;
            StocktakingId = stockid;
            Name = name;
            Qty = qty;
            Price = price;
        }

        [XmlIgnore]
        public Product Prod
        {
            get
            {
                // The product is looked up on every access and is null when ProdId is not a key of
                // ICEAPI.products; XmlIgnore keeps it out of XML serialization.
                if (ICEAPI.products.ContainsKey(ProdId))
                    return ICEAPI.products[ProdId];
                return null;
            }
        }
    }
    internal class IdNamePair
    {
        public int ID = -1;
        public string Name = "";
    }
}
