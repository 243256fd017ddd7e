/*
 * Holds the display settings of one column of a table (name, width, position and visibility), and
 * InsertSQL writes them as one new row in TableSettings under TableID. The parameterless
 * constructor leaves the column hidden at width 70, while the other constructor shows it unless
 * told otherwise.
 */
using System.Data.SQLite;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class TableItem
    {
        public int TableID = -1;
        public string Column = "";

        public int Width = 70;  // width of column
        public int Pos = 0;     // current position of this column in display
        public bool Visible = false;  // is it visible

        public TableItem()
        {
            
        }

        public TableItem(string column, int width, int pos, bool visible = true)
        {
            this.Column = column;
            this.Width = width;
            this.Pos = pos;
            this.Visible = visible;
        }

        public void InsertSQL() 
        {
            string CS = ICEAPI.ConnectionString();
            SQLiteConnection myConnection = new SQLiteConnection(SaleConsts.DB_CONST_PRE_CONNECTION + CS);

            try
            {
                myConnection.Open();

                SQLiteCommand myCommand = myConnection.CreateCommand();
                // Each call inserts a new row and does not check for an existing setting with the
                // same TableID and column.
                string query = $@"INSERT INTO TableSettings(TableID, ColumnName, Width, Pos, Visible) 
                                                VALUES(@TableID, @Column, @Width, @Pos, @Visible);";
                myCommand.CommandText = query;

                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_TABLEID, TableID));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_COLUMN, Column));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_WIDTH, Width));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_POS, Pos));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_VISIBLE, Visible));

                myCommand.ExecuteNonQuery();
            }
            finally
            {
                myConnection.Close();
            }
        }

    }
}
