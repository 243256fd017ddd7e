/*
 * Records which purchased product item went into which production: Save inserts one row into the
 * Tracks table, then stores the object in AppData.tracks under the row id SQLite gave it.
 */
using System.Data.SQLite;

namespace IceCreamCalculator
{
    // a purchase (ProductItem, a row of BuyDB) used in a production: table Tracks, read into AppData.tracks
    public class Track
    {
        /// <summary>
        /// -1 until Save sets the database id.
        /// </summary>
        public int ID = -1;
        public int ProductionId = -1;
        public int ProductItem = -1;

        public void Save()
        {
            // A new connection is opened for each call and closed when the block ends.
            using (SQLiteConnection con = new SQLiteConnection(AppData.Current.ConnectionPrefix + ICEAPI.ConnectionString()))
            {
                con.Open();
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO Tracks(ProductionId, ProductItem) VALUES(@productionId, @productItem)", con);
                cmd.Parameters.Add(new SQLiteParameter("@productionId", ProductionId));
                cmd.Parameters.Add(new SQLiteParameter("@productItem", ProductItem));
                cmd.ExecuteNonQuery();
                // LastInsertRowId is the id of the row just inserted on this connection; each call
                // to Save inserts a new row.
                ID = (int)con.LastInsertRowId;
            }
            AppData.tracks[ID] = this;
        }
    }
}
