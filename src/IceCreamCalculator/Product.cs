/*
 * Holds one stock product: its descriptive fields, a stock quantity and an ordered list of
 * ProductItem lots. It stores them in the Products and ProductTags tables through SQLite.
 * LastPrice, OldestBestBefore, TotalValue, GetUsedItems and FirstPurchaseDate each walk Items from
 * the front, treating the lots as the stock that Quantity uses up lot by lot. When RecipeId names
 * a known recipe, TotalValue prices the stock from that recipe instead of the lots. Save chooses
 * insert or update from ID. A successful update also rewrites the tags, saves every lot under this
 * ID and puts this object into AppData.Current.Products.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing.Imaging;

using System.Drawing.Drawing2D;

using System.Drawing.Text;

using System.Data.SQLite;

namespace IceCreamCalculator
{
    public class Product
    {
        /// <summary>
        /// -1 marks a product not yet stored; Save and UpdateSQL branch on a negative ID.
        /// </summary>
        private int id = -1;
        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        private String name = "";
        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        private String note = "";
        public String Note
        {
            get
            {
                return note;
            }
            set
            {
                note = value;
            }
        }
        private String vendor = "";
        public String Vendor
        {
            get
            {
                return vendor;
            }
            set
            {
                vendor = value;
            }
        }
        private String location = "";
        public String Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }
        /// <summary>
        /// Written to ProductTags by UpdateSQL, which replaces all rows for this product with one
        /// row per tag.
        /// </summary>
        public List<Tag> Tags = new List<Tag>();
        private String upc = "";
        public String UPC
        {
            get
            {
                return upc;
            }
            set
            {
                upc = value;
            }
        }
        private String userID = "";
        public String UserID
        {
            get
            {
                return userID;
            }
            set
            {
                userID = value;
            }
        }
        private double q = 0.0D;
        public double Quantity
        {
            get
            {
                return q;
            }
            set
            {
                q = value;
            }
        }
        private double min = 0.0D;
        public double MinLevel
        {
            get
            {
                return min;
            }
            set
            {
                min = value;
            }
        }
        private double weight = 0.0D;
        public double Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }
        private int ingId = -1;
        public int IngredientId
        {
            get
            {
                return ingId;
            }
            set
            {
                ingId = value;
            }
        }
        /// <summary>
        /// A value of 0 or more makes this a product made from a recipe (see GetProductType) and
        /// lets TotalValue price it from that recipe.
        /// </summary>
        private int recipeId = -1;
        public int RecipeId
        {
            get
            {
                return recipeId;
            }
            set
            {
                recipeId = value;
            }
        }
        private Image img = null;
        public Image Image
        {
            get
            {
                return img;
            }
            set
            {
                img = value;
            }
        }
        private DateTime created = DateTime.Now;
        public DateTime Created
        {
            get
            {
                return created;
            }
            set
            {
                created = value;
            }
        }
        private DateTime changed = DateTime.Now;
        public DateTime Changed
        {
            get
            {
                return changed;
            }
            set
            {
                changed = value;
            }
        }
        /// <summary>
        /// Lots in the order they are consumed; the stock-walking members below read them from the
        /// front.
        /// </summary>
        private List<ProductItem> items = new();
        public List<ProductItem> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
            }
        }

        /// <summary>
        /// Price of the last lot, or 0 with no lots; TotalValue also uses the last price for stock
        /// beyond all lots.
        /// </summary>
        public double LastPrice
        {
            get
            {
                if (Items.Count <= 0)
                    return 0;
                return Items[Items.Count - 1].Price;
            }
        }

        /// <summary>
        /// Earliest best-before date among the lots that still hold the current stock. Lots with no
        /// quantity are skipped, and the walk stops once Quantity is used up. Example: Quantity 7,
        /// with lots of 5 (best before day 10), 4 (day 5) and 3 (day 1). The first lot sets day 10
        /// and leaves 2. The second lowers it to day 5 and leaves -2. The loop stops before the
        /// third, so the result is day 5.
        /// </summary>
        public DateTime OldestBestBefore
        {
            get
            {
                DateTime ret = new DateTime();
                Boolean first = false;
                var q = Quantity;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (q <= 0)
                        break;
                    var it = Items[i];
                    if (it.Quantity <= 0)
                        continue;
                    if ((!first) || (it.BestBefore < ret))
                    {
                        ret = it.BestBefore;
                        first = true;
                    }
                    q -= it.Quantity;
                }
                // No lot was examined (no lots, no stock or only empty lots), so the current time
                // is returned.
                if (!first)
                    ret = DateTime.Now;  
                return ret;
            }
        }

        /// <summary>
        /// Value of q units of stock. Defaults: items falls back to Items, a negative q to
        /// Quantity, and the marker -2 to RecipeId, so any other negative recipeid means no recipe.
        /// With a known recipe the value is q times the recipe mix cost, and the lots are ignored.
        /// </summary>
        public double TotalValue(List<ProductItem> items = null, double q = -1, int recipeid = -2)
        {
            if (items == null)
                items = Items;
            if (q < 0)
                q = Quantity;
            if (recipeid == -2)
                recipeid = RecipeId;

            if (recipeid >= 0 && AppData.Current.Recipes.ContainsKey(recipeid))
            {
                Recipe r = new Recipe(AppData.Current.Recipes[recipeid]);
                if (r != null)
                {
                    return q * r.IMix.Cost;
                }
            }
            double ret = 0.0;
            // Otherwise lots are charged in order: whole lots at their Value while they fit, and
            // the lot where q runs out at its unit price. Example: lots of 5 and 10 at price 3
            // with q 8. The first adds its Value and leaves 3; the second adds 3 x 3 = 9 and sets
            // q to 0.
            for (int i = 0; i < items.Count; i++) 
            {
                ProductItem it = items[i];
                if (it.Quantity <= q)
                    ret += it.Value;
                else
                {
                    ret += it.Price * q;
                    q = 0;
                    break; 
                }
                q -= it.Quantity;
            }
            // Stock beyond all lots is valued at the last lot's price; with no lots nothing is
            // added, so the result stays 0.
            if (q > 0 && items.Count > 0)
            {
                double price = items[items.Count - 1].Price;
                ret += q * price;
            }
            return ret;
        }
        /// <summary>
        /// Returns the lots whose share changes when the consumed amount goes from q1 to q2. Each
        /// pass fills lots in order, and each lot takes min(remaining, its quantity). Example: lots
        /// of 5 and 10 with q1 6 and q2 8 give shares 5,1 and 5,3, so only the second lot is
        /// returned.
        /// </summary>
        public List<ProductItem> GetUsedItems(double q1, double q2)
        {
            List<ProductItem> ret = new();
            double q = q1;
            Dictionary<ProductItem, double> dict = new();
            foreach (var it0 in Items)
            {
                ProductItem it = new ProductItem(it0);
                double d = Math.Min(q, it.Quantity);
                // Keyed by the original lot object, so the second pass finds the same entry.
                dict[it0] = d;
                q -= it.Quantity;
                if (q < 0)
                    q = 0;
            }
            q = q2;
            foreach (var it0 in Items)
            {
                ProductItem it = new ProductItem(it0);
                double d = Math.Min(q, it.Quantity);
                if (dict[it0] != d)
                    ret.Add(it0);
                q -= it.Quantity;
                if (q < 0)
                    q = 0;
            }
            return ret;
        }

        /// <summary>
        /// Purchase date of the lot in which the current Quantity ends, counting lots from the
        /// front. Example: Quantity 12 with lots of 5, 4 and 6. The 5 and the 4 are each smaller
        /// than what remains (12, then 7), and the 6 covers the last 3, so the third lot's date is
        /// returned. With Quantity 0 the first lot matches.
        /// </summary>
        internal DateTime FirstPurchaseDate()
        {
            double q = Quantity;
            for (int i = 0; i < Items.Count; i++)
            {
                var it = Items[i];
                if (it.Quantity < q)
                {
                    q -= it.Quantity; 
                }
                else
                {
                    return it.PurchaseDate;
                }
            }
            // Quantity exceeds the sum of all lots: the last lot's date is returned, or the
            // current time when there are no lots.
            if (Items.Count > 0)
                return Items[Items.Count - 1].PurchaseDate;
            return DateTime.Now; 
        }
        // products of one ingredient are used up oldest stock first
        public DateTime SortKey()
        {
            return FirstPurchaseDate();
        }
        // as StockTaking.Type: 2 Flavour (made from a recipe), 3 Ready Made (bought)
        public int GetProductType()
        {
            if (RecipeId >= 0)
                return 2;
            return 3;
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
        /// <summary>
        /// Inserts only the name to obtain a row id, then lets UpdateSQL write every other column,
        /// the tags and the lots under that id. Created is set before that call so the update
        /// stores it; with update_dates false the existing Created is kept.
        /// </summary>
        public void InsertSQL(Boolean update_dates = true)
        {
            String cstring = ICEAPI.ConnectionString();
            SQLiteConnection con = new SQLiteConnection(AppData.Current.ConnectionPrefix + cstring);
            try
            {
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                cmd.CommandText = "INSERT INTO Products(name) VALUES(@name)";
                cmd.Parameters.Add(new SQLiteParameter("@name", Name));
                int ret = cmd.ExecuteNonQuery();
                ID = (int)con.LastInsertRowId;
                if (update_dates)
                {
                    Created = DateTime.Now;
                }
                UpdateSQL(update_dates);
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Returns false without touching the database when ID is negative. It also returns false
        /// when the UPDATE does not match exactly one row; then the tags, the cache entry and the
        /// lots are left as they were.
        /// </summary>
        public Boolean UpdateSQL(Boolean update_dates = true)
        {
            if (ID < 0)
            {
                return false;
            }
            String cstring = ICEAPI.ConnectionString();
            SQLiteConnection con = new SQLiteConnection(AppData.Current.ConnectionPrefix + cstring);
            try
            {
                if (update_dates)
                {
                    // Changed is set before the parameters are built, so the new stamp is the one
                    // written.
                    Changed = DateTime.Now;
                }
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                String cm =
 "UPDATE Products SET " +
     "name=@name," +
     "vendor=@vendor," +
     "location=@location," +
     "note=@note," +
     "upc=@upc," +
     "quantity=@quantity," +
     "weight=@weight," +
     "minlevel=@minlevel," +
     "ingredientid=@ingredientid," +
     "recipeId=@recipeId," +
     "created=@created," + 
     "changed=@changed," + 
     "image=@image " + 
     "WHERE id=@id";
                cmd.CommandText = cm;
                cmd.Parameters.Add(new SQLiteParameter("@id", ID));
                cmd.Parameters.Add(new SQLiteParameter("@name", Name));
                cmd.Parameters.Add(new SQLiteParameter("@vendor", Vendor));
                cmd.Parameters.Add(new SQLiteParameter("@location", Location));
                cmd.Parameters.Add(new SQLiteParameter("@note", Note));
                cmd.Parameters.Add(new SQLiteParameter("@upc", UPC));
                cmd.Parameters.Add(new SQLiteParameter("@quantity", Quantity));
                cmd.Parameters.Add(new SQLiteParameter("@weight", Weight));
                cmd.Parameters.Add(new SQLiteParameter("@minlevel", MinLevel));
                cmd.Parameters.Add(new SQLiteParameter("@ingredientid", IngredientId));
                cmd.Parameters.Add(new SQLiteParameter("@recipeId", RecipeId));
                cmd.Parameters.Add(new SQLiteParameter("@created", Created));
                cmd.Parameters.Add(new SQLiteParameter("@changed", Changed));
                cmd.Parameters.Add(new SQLiteParameter("@image", AppData.Current.ImageToString(Image)));
                int result = cmd.ExecuteNonQuery();
                if (result != 1)
                    return false;
                // This DELETE still uses the @id parameter added for the UPDATE; parameters are
                // cleared only inside the loop.
                cmd.CommandText = "DELETE FROM ProductTags WHERE productId = @id";
                cmd.ExecuteNonQuery();
                foreach (Tag t in this.Tags)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "INSERT INTO ProductTags(tagId, productId) VALUES(@tagId, @productId)";
                    cmd.Parameters.Add(new SQLiteParameter("@tagId", t.ID));
                    cmd.Parameters.Add(new SQLiteParameter("@productId", ID));
                    cmd.ExecuteNonQuery();
                }
                // The cache gets this instance itself, so later edits to it also show in
                // AppData.Current.Products.
                AppData.Current.Products[ID] = this;
            }
            finally
            {
                con.Close();
            }
            // Lots are saved after the connection is closed. Each lot is first given this
            // product's ID, so the lots of a newly inserted product point at it.
            foreach (var x in Items)
            {
                x.ProductId = ID;
                x.Save();
            }
            return true;
        }
        /// <summary>
        /// Removes the product's BuyDB rows and tag links before the product row, then drops the
        /// product from the cache; the in-memory object and its ID are left unchanged.
        /// </summary>
        public void DeleteSQL()
        {
            String cstring = ICEAPI.ConnectionString();
            SQLiteConnection con = new SQLiteConnection(AppData.Current.ConnectionPrefix + cstring);
            try
            {
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                cmd.CommandText = "DELETE FROM BuyDB WHERE ProductId = @productId";
                cmd.Parameters.Add(new SQLiteParameter("@productId", ID));
                int result = cmd.ExecuteNonQuery();
                cmd.CommandText = "DELETE FROM ProductTags WHERE productId = @productId";
                result = cmd.ExecuteNonQuery();
                cmd.CommandText = "DELETE FROM Products WHERE id = @productId";
                result = cmd.ExecuteNonQuery();
                AppData.Current.Products.Remove(ID);
            }
            finally
            {
                con.Close();
            }
        }
    }
}
