/*
 * Holds a named panel layout (an ID, a details text, an availability flag and its data panels) and
 * persists it to an SQLite database. Save picks Insert or Update from the ID, and each path then
 * writes every panel back as a DataItem stamped with the layout's ID. Insert registers the layout
 * in the shared PanelLayoutStore lookup by ID, and Delete removes it from that store's Layouts
 * collection. Every database method opens its own connection and closes it in a finally block, so
 * exceptions reach the caller with the connection closed.
 */
using OD = a.PanelLayoutStore;
using ST = baa.bgt;

namespace a
{
    using System.Collections.Generic;
    using System.Data.SQLite;
    using IceCreamCalculator;

    internal class PanelLayout
    {
        public bool Avail;
        /// <summary>
        /// A negative ID marks a layout not yet stored; Save relies on this to choose Insert, and
        /// Update refuses to run.
        /// </summary>
        public int PanelLayoutID = -1;
        public string Details = ST.E();
        public List<DataPanel> Panels = [];

        public PanelLayout()
        {
        }

        /// <summary>
        /// Copies the scalar fields and clones each panel through the DataPanel copy constructor,
        /// so editing the copy's panel list leaves the source's list untouched.
        /// </summary>
        public PanelLayout(PanelLayout PanelLayout)
        {
            this.PanelLayoutID = PanelLayout.PanelLayoutID;
            this.Details = PanelLayout.Details;
            this.Avail = PanelLayout.Avail;
            foreach (DataPanel dataPanel in PanelLayout.Panels)
            {
                Panels.Add(new DataPanel(dataPanel));
            }
        }

        /// <summary>
        /// Builds an unsaved layout (ID stays -1) holding four panels; the first Save call
        /// therefore inserts it.
        /// </summary>
        internal static PanelLayout CreateDefault()
        {
            PanelLayout panelLayout = new PanelLayout();
            panelLayout.Details = ST.gR();
            List<DataItem> dataItems = new List<DataItem>();
            dataItems.Add(
                new DataItem(ST.JB(), LTF.ServingTemp, 0, 0, false, false, 1, false, false, true));
            dataItems.Add(
                new DataItem(ST.JC(), LTF.ServingTempGelato, 0, 0, false, false, 1, false, false, true));
            dataItems.Add(new DataItem(ST.Hk(), LTF.POD, 0, 0, false, false, 1, false, false, true));
            dataItems.Add(new DataItem(ST.oY(), LTF.Makes, 0, 0, false, false, 1, false, false, true));
            int i = 0;
            foreach (DataItem dataItem in dataItems)
            {
                // Positions follow list order (0, 1, 2, 3), and Left and Top of -1 are given to
                // every default item.
                dataItem.Pos = i++;
                dataItem.Left = -1;
                dataItem.Top = -1;
                panelLayout.Panels.Add(new DataPanel(dataItem));
            }

            return panelLayout;
        }

        /// <summary>
        /// The details text doubles as the display string.
        /// </summary>
        public override string ToString()
        {
            return Details;
        }

        internal void Save()
        {
            if (this.PanelLayoutID < 0)
            {
                this.Insert();
                return;
            }

            this.Update();
        }

        /// <summary>
        /// Returns false without touching the database when the layout has no ID; otherwise returns
        /// true once all writes finish.
        /// </summary>
        internal bool Update()
        {
            if (this.PanelLayoutID < 0)
            {
                return false;
            }

            string cs = ICEAPI.ConnectionString();
            SQLiteConnection sqlCon = new SQLiteConnection(ST.HM() + cs);
            try
            {
                sqlCon.Open();

                SQLiteCommand cmd = sqlCon.CreateCommand();
                cmd.CommandText = ST.aqb();
                cmd.Parameters.Add(new SQLiteParameter(ST.ha(), this.PanelLayoutID));
                cmd.Parameters.Add(new SQLiteParameter(ST.HN(), this.Details));
                cmd.Parameters.Add(new SQLiteParameter(ST.aqC(), this.Avail));
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                // A second command keyed only by the layout ID, the same one Delete issues; it
                // runs before the panels are rewritten below.
                cmd.CommandText = ST.aqc();
                cmd.Parameters.Add(new SQLiteParameter(ST.ha(), this.PanelLayoutID));
                cmd.ExecuteNonQuery();
                // Passes -1 together with this layout's ID to the store's cached recipe panel
                // update, as Delete also does.
                OD.UpdateCachedRecipePanel(-1, this.PanelLayoutID);
                foreach (DataPanel dataPanel in this.Panels)
                {
                    DataItem dataItem = dataPanel.AsDataItem();
                    dataItem.PanelLayoutID = this.PanelLayoutID;
                    dataItem.AddInsertUpdate();
                }

                return true;
            }
            finally
            {
                sqlCon.Close();
            }
        }

        internal void Insert()
        {
            string cs = ICEAPI.ConnectionString();
            SQLiteConnection sqlCon = new SQLiteConnection(ST.HM() + cs);
            try
            {
                sqlCon.Open();

                SQLiteCommand cmd = sqlCon.CreateCommand();
                cmd.CommandText = ST.aqD();
                cmd.Parameters.Add(new SQLiteParameter(ST.HN(), this.Details));
                cmd.Parameters.Add(new SQLiteParameter(ST.aqC(), this.Avail));
                cmd.ExecuteNonQuery();
                // The new row ID is cast to int and taken as this layout's ID, so the panel items
                // written next and any later Save refer to the stored row.
                this.PanelLayoutID = (int)sqlCon.LastInsertRowId;
                OD.LayoutsById[this.PanelLayoutID] = this;
                foreach (DataPanel dataPanel in this.Panels)
                {
                    DataItem dataItem = dataPanel.AsDataItem();
                    dataItem.PanelLayoutID = this.PanelLayoutID;
                    dataItem.AddInsertUpdate();
                }
            }
            finally
            {
                sqlCon.Close();
            }
        }

        /// <summary>
        /// PanelLayoutID is left unchanged here, so calling Save on this object afterwards goes to
        /// Update rather than Insert.
        /// </summary>
        internal void Delete()
        {
            string cs = ICEAPI.ConnectionString();
            SQLiteConnection sqlCon = new SQLiteConnection(ST.HM() + cs);
            try
            {
                sqlCon.Open();

                SQLiteCommand cmd = sqlCon.CreateCommand();
                cmd.CommandText = ST.aqd();
                cmd.Parameters.Add(new SQLiteParameter(ST.ha(), this.PanelLayoutID));
                cmd.ExecuteNonQuery();
                // The store entry is removed right after the first command succeeds, before the
                // second command and the cache update run.
                OD.Layouts.Remove(this.PanelLayoutID);
                cmd.Parameters.Clear();
                cmd.CommandText = ST.aqc();
                cmd.Parameters.Add(new SQLiteParameter(ST.ha(), this.PanelLayoutID));
                cmd.ExecuteNonQuery();
                OD.UpdateCachedRecipePanel(-1, this.PanelLayoutID);
            }
            finally
            {
                sqlCon.Close();
            }
        }
    }
}
