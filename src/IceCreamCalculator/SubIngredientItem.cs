using System;

using System.Data.SQLite;

namespace IceCreamCalculator
{
    /// <summary>
    /// Represents a single ingredient (rm)
    /// </summary>
    [Serializable]
    public class SubIngredientItem
    {
       
        /// <summary>
        /// -1 means the item has not been written yet. InsertSQL replaces it with the new row id.
        /// IDs of -2 or below are returned by InsertSQL without any insert.
        /// </summary>
        int _ID = -1;
        /// <summary>
        /// Gets ID of this object (incremented internally if adding new ledger item to database).
        /// </summary>
        public int ID { get { return _ID; } set { _ID = value; } }

        int _IngredientID = -1;
        /// <summary>
        /// Gets ID of the parent ingredient.
        /// </summary>
        public int IngredientID { get { return _IngredientID; } set { _IngredientID = value;  } }

        string _Name = String.Empty;
        /// <summary>
        /// Gets #main# name of this ingredient.
        /// </summary>
        public string Name { get { return _Name; } set { _Name = value; } }

        string _NameUntranslated = String.Empty;

        /// <summary>
        /// Gets untranslated #main# name of this ingredient.
        /// </summary>
        public string NameUntranslated { get { return _NameUntranslated; } set { _NameUntranslated = value; } }

        /// <summary>
        /// The backing field is named _value, but the property is Amount. Its value goes to the
        /// scale-value parameter on insert.
        /// </summary>
        double _value = 0;
        /// <summary>
        /// Gets #scale# value of this ingredient.
        /// </summary>
        public double Amount { get { return _value; } set { _value = value; } }

        bool _Highlight = false;
        /// <summary>
        /// Gets highlight flag.
        /// </summary>
        public bool Highlight { get { return _Highlight; } set { _Highlight = value; } }

        /// <summary>
        /// Keep this default equal to the constructor's category default so that both ways of
        /// creating an item agree.
        /// </summary>
        string _Category = "INGREDIENTS";
        /// <summary>
        /// Gets category of this item.
        /// </summary>
        public string Category { get { return _Category; } set { _Category = value; } }

        public SubIngredientItem()
        {

        }
        /////////////////////////////////////////////////////////////////////////////////
        // copy ctor
        public SubIngredientItem(SubIngredientItem i)
        {
            // The copy keeps the source's ID, so both objects refer to the same stored row.
            this.ID = i.ID;
            this.IngredientID = i.IngredientID;
            this.Name = i.Name;
            this.NameUntranslated = i.NameUntranslated;
            this.Amount = i.Amount;
            this.Highlight = i.Highlight;
            this.Category = i.Category;
        }

        /////////////////////////////////////////////////////////////////////////////////
        // C-TOR
        /// <summary>
        /// Create a new object.
        /// </summary>
        /// <param name="name">Ingredient name.</param>
        /// <param name="amount">Ingredient amount.</param>
        /// <param name="highlight">Ingredient highlight flag.</param>
        /// <param name="category">Category of this item.</param>
        public SubIngredientItem(string name, double amount, bool highlight, string category = "INGREDIENTS")
        {
            this.Name = name;
            // Both names start as the same text. After this they change only through their own
            // setters.
            this.NameUntranslated = name;
            this.Amount = amount;
            this.Highlight = highlight;
            this.Category = category;
        }



       

        // using backend database
        public int InsertSQL() // save new item - call only once
        {
            // A negative ID at -2 or below makes the method skip the database and hand that ID
            // straight back.
            if (this.ID <= -2) // only for rms
                return this.ID;
            string CS = ICEAPI.ConnectionString();
            SQLiteConnection myConnection = new SQLiteConnection(SaleConsts.DB_CONST_PRE_CONNECTION + CS);

            try
            {
                myConnection.Open();
                SQLiteCommand myCommand = myConnection.CreateCommand();
                
                myCommand.CommandText = @"INSERT INTO ProdCompos(ParentProductID, Name, Direction, Highlight, Amount) 
                                                VALUES(@ParentProductID, @Name, @Direction, @Highlight, @Amount);";
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_NAME, Name));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_PARENTID, this.IngredientID));
                // The category text is stored in the Direction column.
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_DIRECTION, this.Category));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_HIGHLIGHT, this.Highlight));
                myCommand.Parameters.Add(new SQLiteParameter(SaleConsts.DB_COL_SCALE_VALUE, this.Amount));
                myCommand.ExecuteNonQuery();

                // SQLite's row id becomes this item's ID. A second call would insert another row
                // and overwrite ID again.
                this.ID = (int)myConnection.LastInsertRowId;
            }
            finally
            {
                // This runs even when Open or the insert throws. In that case ID keeps its
                // previous value and the exception reaches the caller.
                myConnection.Close();
            }
            return this.ID;
        }

    }
}
