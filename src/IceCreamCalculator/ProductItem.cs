/*
 * Holds one purchase of a product (quantity, unit price, dates, note) and stores it in the BuyDB
 * table of the SQLite database. An ID below zero marks a record that is not yet stored, so Save
 * inserts it and keeps the new row id; otherwise Save updates the row with that ID. Each insert,
 * update and delete opens its own connection and closes it in finally, and exceptions pass through
 * to the caller.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class ProductItem
    {
        /// <summary>
        /// -1 means the item is not yet in the database; Save treats any negative ID as the insert
        /// case.
        /// </summary>
        int id = -1;
        public int ID { get { return this.id; } set { this.id = value; } }
        int productId;
        public int ProductId { get { return this.productId; } set { this.productId = value; } }
        double quantity;
        public double Quantity { get { return this.quantity; } set { this.quantity = value; } }
        double price;
        public double Price { get { return this.price; } set { this.price = value; } }
        /// <summary>
        /// Total cost, computed on each read and not stored in BuyDB; for example, Quantity 2.5 at
        /// Price 4.0 gives 10.0.
        /// </summary>
        public double Value { get { return this.Quantity * this.Price; } }
        DateTime purchaseDate;
        public DateTime PurchaseDate { get { return this.purchaseDate; } set { this.purchaseDate = value; } }
        DateTime bestBefore;
        public DateTime BestBefore { get { return this.bestBefore; } set { this.bestBefore = value; } }
        public string Info = "";

        public ProductItem()
        {
        }

        public ProductItem(int id, int productId, double quantity, double price, DateTime purchaseDate, DateTime bestBefore, string info)
        {
            ID = id;
            ProductId = productId;
            Quantity = quantity;
            Price = price;
            PurchaseDate = purchaseDate;
            BestBefore = bestBefore;
            Info = info;
        }

        /// <summary>
        /// Copies every field, including ID, so saving the copy updates the same row instead of
        /// inserting a new one.
        /// </summary>
        public ProductItem(ProductItem item)
        {
            ID = item.ID;
            ProductId = item.ProductId;
            Quantity = item.Quantity;
            Price = item.Price;
            PurchaseDate = item.PurchaseDate;
            BestBefore = item.BestBefore;
            Info = item.Info;
        }

        public void Save()
        {
            if (ID < 0)
            {
                InsertSQL();
                return;
            }
            UpdateSQL();
        }

        public void InsertSQL()
        {
            string connectionString = ICEAPI.ConnectionString();

            // The value from ConnectionString is appended after "Data Source=", so it must be a
            // data source such as a file path, not a full connection string.
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + connectionString);
            try
            {
                conn.Open();
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = "insert into BuyDB(ProductId, PurchaseDate, BestBefore, Price, Info, Quantity)" +
                    " values(@productId, @purchaseDate, @bestBefore, @price, @info, @quantity)";
                cmd.Parameters.Add(new SQLiteParameter("@productId", ProductId));
                cmd.Parameters.Add(new SQLiteParameter("@purchaseDate", PurchaseDate));
                cmd.Parameters.Add(new SQLiteParameter("@bestBefore", BestBefore));
                cmd.Parameters.Add(new SQLiteParameter("@price", Price));
                cmd.Parameters.Add(new SQLiteParameter("@info", Info));
                cmd.Parameters.Add(new SQLiteParameter("@quantity", Quantity));

                cmd.ExecuteNonQuery();

                // Storing the new row id here makes later Save calls take the update path instead
                // of inserting again.
                ID = (int)conn.LastInsertRowId;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns false without touching the database for a record that was never inserted, and
        /// false when no row matched the ID; it returns true only when exactly one row changed.
        /// </summary>
        public bool UpdateSQL()
        {
            if (ID < 0)
                return false;
            string connectionString = ICEAPI.ConnectionString();

            SQLiteConnection conn = new SQLiteConnection("Data Source=" + connectionString);
            try
            {
                conn.Open();
                SQLiteCommand cmd = conn.CreateCommand();
                string sql = "update BuyDB set ProductId=@productId, PurchaseDate=@purchaseDate, BestBefore=@bestBefore, "
                    + " Price=@price, Info=@info, Quantity=@quantity where ID=@id";
                cmd.CommandText = sql;
                cmd.Parameters.Add(new SQLiteParameter("@id", ID));
                cmd.Parameters.Add(new SQLiteParameter("@productId", ProductId));
                cmd.Parameters.Add(new SQLiteParameter("@purchaseDate", PurchaseDate));
                cmd.Parameters.Add(new SQLiteParameter("@bestBefore", BestBefore));
                cmd.Parameters.Add(new SQLiteParameter("@price", Price));
                cmd.Parameters.Add(new SQLiteParameter("@info", Info));
                cmd.Parameters.Add(new SQLiteParameter("@quantity", Quantity));

                // ExecuteNonQuery returns the affected row count. Any count other than 1 is
                // reported as failure, and finally still closes the connection.
                if (cmd.ExecuteNonQuery() != 1)
                    return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }

        /// <summary>
        /// Deletes by ID and leaves the object's ID unchanged afterwards; for an unsaved item (ID
        /// -1), the statement matches no row.
        /// </summary>
        public void DeleteSQL()
        {
            string connectionString = ICEAPI.ConnectionString();

            SQLiteConnection conn = new SQLiteConnection("Data Source=" + connectionString);
            try
            {
                conn.Open();
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = "delete from BuyDB where ID=@id";
                cmd.Parameters.Add(new SQLiteParameter("@id", ID));

                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

    }
}
