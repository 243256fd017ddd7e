/*
 * Keeps a named, ordered set of TableItem column entries tied to a table name and writes it to an
 * SQLite database, mirroring each stored layout in DataStore.TableLayouts keyed by ID. An ID of -1
 * marks a layout that has no database row yet, and Save uses that to choose between inserting and
 * updating. Both write paths store the layout row first and then hand every item the layout's ID
 * before calling the item's own InsertSQL. An update also deletes the layout's existing item rows
 * first, so the stored item set is replaced rather than added to. The static factories return
 * unsaved preset layouts for recipes and ingredients.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Win32;
using System.Data.SQLite;
using A;

namespace IceCreamCalculator
{
	public class TableLayout
	{
		public const string DEFAULT = "Default", SIMPLE = "Simple";
		public enum LayoutName { Default, Simple, Custom }
		/// <summary>
		/// The match is exact and case-sensitive, so a null Name or any other spelling, such as
		/// "default", gives Custom.
		/// </summary>
		public LayoutName Layout => Name == DEFAULT ? LayoutName.Default : Name == SIMPLE ? LayoutName.Simple : LayoutName.Custom;

		private string _Name = null;

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		private string _tableName = null;

		public string TableName
		{
			get { return _tableName; }
			set { _tableName = value; }
		}

		private bool _Expand = true;

		public Boolean Expand
		{
			get { return _Expand; }
			set { _Expand = value; }
		}

		/// <summary>
		/// Stays -1 until InsertSQL stores the row id the database assigned.
		/// </summary>
		public int ID = -1;

		private List<TableItem> _items = new List<TableItem>();

		public List<TableItem> Items
		{
			get { return _items; }
			set { _items = value; }
		}

		public void Save()
		{
			// Only the sign of ID is checked, so a layout copied from a saved one keeps its ID and
			// is updated, not inserted.
			if(ID < 0)
			{
				InsertSQL();
			}
			else
			{
				UpdateSQL();
			}
		}

		public bool UpdateSQL()
		{
			// Returns false without opening a connection for an unsaved layout; errors after that
			// are not caught here and propagate once finally has closed the connection.
			if(ID < 0) return false;

			string sqlstring = ICEAPI.ConnectionString();

			SQLiteConnection conn = new SQLiteConnection("Data Source=" + LayoutAndTagSql.FORMAT + sqlstring);

			try
			{
				conn.Open();

				SQLiteCommand comm = conn.CreateCommand();

				comm.CommandText = LayoutAndTagSql.SQL_TABLE_F_SAVE();

				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_ID(), ID));
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_NAME(), Name));
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_EXPAND(), Expand));
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_FORMAT(), TableName));

				comm.ExecuteNonQuery();

				// The command object is reused, so the previous parameters must be cleared before
				// the item delete binds its own.
				comm.Parameters.Clear();

				// Removing the old item rows before re-inserting is what keeps a repeated save
				// from doubling every column entry.
				comm.CommandText = LayoutAndTagSql.SQL_TABLE_I_DELETE();
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_ITM_TABLEID(), ID));

				comm.ExecuteNonQuery();

				// The cache entry is set before the items are written, so it already points at
				// this instance if an item insert throws.
				DataStore.TableLayouts[ID] = this;

				foreach(TableItem t in Items)
				{
					// Items carry their own TableID, so each one is re-pointed at this layout
					// before it is written.
					t.TableID = ID;
					t.InsertSQL();
				}

				return true;
			}
			finally
			{
				conn.Close();
			}
		}

		public void InsertSQL()
		{
			string sqlstring = ICEAPI.ConnectionString();

			SQLiteConnection conn = new SQLiteConnection("Data Source=" + LayoutAndTagSql.FORMAT + sqlstring);

			try
			{
				conn.Open();

				SQLiteCommand comm = conn.CreateCommand();

				comm.CommandText = LayoutAndTagSql.SQL_TABLE_F_INSERT();
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_NAME(), Name));
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_FORMAT(), TableName));
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_EXPAND(), Expand));

				comm.ExecuteNonQuery();

				// The new ID is read straight after the insert on the same connection, and the
				// items below depend on it being set.
				ID = (int)conn.LastInsertRowId;

				// After this, ID is non-negative, so a later Save on the same instance goes
				// through UpdateSQL.
				DataStore.TableLayouts[ID] = this;

				foreach(TableItem t in Items)
				{
					t.TableID = ID;
					t.InsertSQL();
				}
			}
			finally
			{
				conn.Close();
			}
		}

		public void DeleteSQL()
		{
			string sqlstring = ICEAPI.ConnectionString();

			SQLiteConnection conn = new SQLiteConnection("Data Source=" + LayoutAndTagSql.FORMAT + sqlstring);

			try
			{
				conn.Open();

				SQLiteCommand comm = conn.CreateCommand();

				comm.CommandText = LayoutAndTagSql.SQL_TABLE_F_DELETE();

				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_ID(), ID));

				comm.ExecuteNonQuery();

				// The cache entry is dropped as soon as the layout row is deleted, before the item
				// rows are removed.
				DataStore.TableLayouts.Remove(ID);

				comm.Parameters.Clear();
				comm.CommandText = LayoutAndTagSql.SQL_TABLE_I_DELETE();
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TABLE_ITM_TABLEID(), ID));

				comm.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// The third TableItem argument numbers the entries 0 to 13 in the order they are listed,
		/// and the names are literal text rather than LayoutAndTagSql names.
		/// </summary>
		public static TableLayout DefaultTable()
		{
			TableLayout layout = new TableLayout
			{
				Name = "Default",
				TableName = LayoutAndTagSql.TABLE_RECIPES(),
				Expand = true,
				Items =
				{
					//In order
					new TableItem("Name",200,0),
					new TableItem("Flavor",100,1),
					new TableItem("ID",50,2),
					new TableItem("Producttype",75,3),
					new TableItem("Servingsize",75,4),
					new TableItem("Pasteurization",75,5),
					new TableItem("Extras",75,6),
					new TableItem("Inv Item",75,7),
					new TableItem("Batch size",50,8),
					new TableItem("Pasteurization temp",100,9),
					new TableItem("Cook turnoff temp",100,10),
					new TableItem("Churn Off Speed",75,11),
					new TableItem("Overrun %",50,12),
					new TableItem("PAC",50,13)
				}
			};

			return layout;
		}

		/// <summary>
		/// Keeps the numbers that the same kinds of column have in DefaultTable (0, 1, 6, 7, 10),
		/// so this set has gaps instead of running 0 to 4.
		/// </summary>
		public static TableLayout SimpleTable()
		{
			TableLayout layout = new TableLayout
			{
				Name = "Simple",
				TableName = LayoutAndTagSql.TABLE_RECIPES(),
				Expand = true,
				Items =
				{
					new TableItem(LayoutAndTagSql.SQL_REC_NAME(),200,0),
					new TableItem(LayoutAndTagSql.SQL_REC_FLAVOR(),100,1),
					new TableItem(LayoutAndTagSql.SQL_REC_GETMIXINVENTORY(),75,6),
					new TableItem(LayoutAndTagSql.SQL_REC_INVENTORYITEM(),75,7),
					new TableItem(LayoutAndTagSql.SQL_REC_COOKTURNOFF(),100,10),
				}
			};

			return layout;
		}

		/// <summary>
		/// Seventeen entries numbered 0 to 16; the last three reuse recipe names alongside the
		/// ingredient names.
		/// </summary>
		public static TableLayout DefaultIngredientTable()
		{
			TableLayout layout = new TableLayout
			{
				Name = "Default",
				TableName = LayoutAndTagSql.TABLE_INGREDIENTS(),
				Expand = true,
				Items =
				{
					new TableItem(LayoutAndTagSql.SQL_ING_NAME(),200,0),
					new TableItem(LayoutAndTagSql.SQL_ING_CATEGORY(),100,1),
					new TableItem(LayoutAndTagSql.SQL_ING_PRICEUNIT(),75,2),
					new TableItem(LayoutAndTagSql.SQL_ING_UNITSIZE(),100,3),
					new TableItem(LayoutAndTagSql.SQL_ING_COST(),55,4),
					new TableItem(LayoutAndTagSql.SQL_ING_USEBY(),75,5),
					new TableItem(LayoutAndTagSql.SQL_ING_IACT(),100,6),
					new TableItem(LayoutAndTagSql.SQL_ING_FAT(),75,7),
					new TableItem(LayoutAndTagSql.SQL_ING_MSNF(),75,8),
					new TableItem(LayoutAndTagSql.SQL_ING_OTHERSOLIDS(),100,9),
					new TableItem(LayoutAndTagSql.SQL_ING_TOTALSOLIDS(),100,10),
					new TableItem(LayoutAndTagSql.SQL_ING_WATER(),50,11),
					new TableItem(LayoutAndTagSql.SQL_ING_SUGARS(),75,12),
					new TableItem(LayoutAndTagSql.SQL_ING_TOTALSOLIDS_(),75,13),
					new TableItem(LayoutAndTagSql.SQL_REC_COOKTURNOFF(),50,14),
					new TableItem(LayoutAndTagSql.SQL_REC_COST(),50,15),
					new TableItem(LayoutAndTagSql.SQL_ING_PRICE(),55,16),

				}
			};

			return layout;
		}

		/// <summary>
		/// Unlike SimpleTable, these entries are renumbered 0 to 4 instead of keeping their
		/// positions from the default ingredient layout.
		/// </summary>
		public static TableLayout SimpleIngredientTable()
		{
			TableLayout layout = new TableLayout
			{
				Name = "Simple",
				TableName = LayoutAndTagSql.TABLE_INGREDIENTS(),
				Expand = true,
				Items =
				{
					new TableItem(LayoutAndTagSql.SQL_ING_NAME(),200,0),
					new TableItem(LayoutAndTagSql.SQL_ING_CATEGORY(),100,1),
					new TableItem(LayoutAndTagSql.SQL_ING_UNITSIZE(),100,2),
					new TableItem(LayoutAndTagSql.SQL_ING_FAT(),100,3),
					new TableItem(LayoutAndTagSql.SQL_REC_COOKTURNOFF(),100,4),
				}
			};
			return layout;
		}
	}
}
