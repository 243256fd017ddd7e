/*
 * Stores a named map with two axes, each holding a data item name, min and max labels, and min and
 * max values, and persists it to the SQLite Maps table. ID -1 marks a map that is not yet stored,
 * and Save picks an insert or an update from that. An insert first writes only the caption, then
 * takes the new row id and calls UpdateRecord to write the remaining columns. Each database method
 * opens its own connection from ConnectionSchema plus ConnectionString and closes it in a finally
 * block, so exceptions reach the caller.
 */
using System.Data.SQLite;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class MapData
    {
        /// <summary>
        /// A negative value means no database row yet. Save and UpdateRecord both test ID &lt; 0,
        /// so any negative value counts as unsaved.
        /// </summary>
        public int ID = -1;
        public string Name;
        public string XDataItem;
        public string XMinLabel;
        public double XMinValue;
        public string XMaxLabel;
        public double XMaxValue;
        public string YDataItem;
        public string YMinLabel;
        public double YMinValue;
        public string YMaxLabel;
        public double YMaxValue;

        /// <summary>
        /// Leaves all strings null and all values 0, with ID at -1.
        /// </summary>
        public MapData() { }

        /// <summary>
        /// ID is reset to -1, so the first Save on a map built this way inserts a new row.
        /// </summary>
        public MapData(string name, string xdata, string xminlbl, string xmaxlbl, 
            double xmin, double xmax, string ydata, string yminlbl, string ymaxlbl,
            double ymin, double ymax)
        {
            ID = -1;
            this.Name = name;
            this.XDataItem = xdata;
            this.XMinLabel = xminlbl;
            this.XMaxLabel = xmaxlbl;
            this.XMinValue = xmin;
            this.XMaxValue = xmax;
            this.YDataItem = ydata;
            this.YMinLabel = yminlbl;
            this.YMaxLabel = ymaxlbl;
            this.YMinValue = ymin;
            this.YMaxValue = ymax;
        }

        /// <summary>
        /// The ID is copied too, so saving the copy updates the same row as the source rather than
        /// adding a new one.
        /// </summary>
        public MapData(MapData m)
        {
            this.ID = m.ID;
            this.Name = m.Name;
            this.XDataItem = m.XDataItem;
            this.XMinLabel = m.XMinLabel;
            this.XMaxLabel = m.XMaxLabel;
            this.XMinValue = m.XMinValue;
            this.XMaxValue = m.XMaxValue;
            this.YDataItem = m.YDataItem;
            this.YMinLabel = m.YMinLabel;
            this.YMaxLabel = m.YMaxLabel;
            this.YMinValue = m.YMinValue;
            this.YMaxValue = m.YMaxValue;
        }

        /// <summary>
        /// Returns Name, so a map with a null Name formats as null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        internal void Save()
        {
            if (ID < 0)
            {
                InsertNewRecord();
                return;
            }

            UpdateRecord();
        }

        /// <summary>
        /// Returns false without contacting the database when ID is negative. Otherwise it returns
        /// true once the statement runs, even if no row had that ID, because the affected count is
        /// ignored.
        /// </summary>
        internal bool UpdateRecord()
        {
            if (ID < 0) return false;

            string strConn = ICEAPI.ConnectionString();
            var conn = new SQLiteConnection(ICEAPI.ConnectionSchema() + strConn);

            try
            {                
                conn.Open();

                SQLiteCommand cmd = conn.CreateCommand();

                // The Name field is stored in the MapCaption column. Parameters are bound by name,
                // so the order of the Add calls below does not matter.
                cmd.CommandText = "UPDATE Maps SET MapCaption=:MapCaption, XDataItem=:XDataItem, "
                    + "XMinLabel=:XMinLabel, XMaxLabel=:XMaxLabel, XMinValue=:XMinValue, XMaxValue=:XMaxValue, "
                    + "YDataItem=:YDataItem, YMinLabel=:YMinLabel, YMaxLabel=:YMaxLabel, YMinValue=:YMinValue, "
                    + "YMaxValue=:YMaxValue WHERE ID=:ID";

                cmd.Parameters.Add(new SQLiteParameter("ID", ID));
                cmd.Parameters.Add(new SQLiteParameter("MapCaption", Name));
                cmd.Parameters.Add(new SQLiteParameter("XDataItem", XDataItem));
                cmd.Parameters.Add(new SQLiteParameter("XMinLabel", XMinLabel));
                cmd.Parameters.Add(new SQLiteParameter("XMaxLabel", XMaxLabel));
                cmd.Parameters.Add(new SQLiteParameter("XMinValue", XMinValue));
                cmd.Parameters.Add(new SQLiteParameter("XMaxValue", XMaxValue));
                cmd.Parameters.Add(new SQLiteParameter("YDataItem", YDataItem));
                cmd.Parameters.Add(new SQLiteParameter("YMinLabel", YMinLabel));
                cmd.Parameters.Add(new SQLiteParameter("YMaxLabel", YMaxLabel));
                cmd.Parameters.Add(new SQLiteParameter("YMinValue", YMinValue));
                cmd.Parameters.Add(new SQLiteParameter("YMaxValue", YMaxValue));

                cmd.ExecuteNonQuery();

                return true;
            }
            finally
            {
                conn.Close();
            }
        }

        internal void InsertNewRecord()
        {
            string strConn = ICEAPI.ConnectionString();
            var conn = new SQLiteConnection(ICEAPI.ConnectionSchema() + strConn);

            try
            {
                conn.Open();

                SQLiteCommand cmdIns = conn.CreateCommand();
                cmdIns.CommandText = "INSERT INTO Maps (MapCaption) VALUES (:MapCaption)";

                cmdIns.Parameters.Add(new SQLiteParameter("MapCaption", Name));                

                cmdIns.ExecuteNonQuery();

                // The row id is narrowed from long to int.
                this.ID = (int)conn.LastInsertRowId;

                // This runs with the new ID and opens a second connection while this one is still
                // open, filling every column beyond the caption.
                this.UpdateRecord();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Removes the row matching ID; the ID field itself is left unchanged.
        /// </summary>
        internal void DeleteRecord()
        {
            string strConn = ICEAPI.ConnectionString();
            var conn = new SQLiteConnection(ICEAPI.ConnectionSchema() + strConn);

            try
            {
                conn.Open();

                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = "DELETE FROM Maps WHERE ID=:ID";

                cmd.Parameters.Add(new SQLiteParameter("ID", ID));
                
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
