/*
 * Represents one production run: a copy of a recipe, a target weight, a date, a produced count and
 * a note, stored in the Production table. w holds the weight of one recipe batch and weight holds
 * the run's total, so Qty is the number of batches. GetRecipe and GetIngredients give recipe
 * copies worked out for this run's weight; rows without a recipe carry only their note text. Save
 * inserts or updates by ID, and both paths put a copy of this object into
 * AppData.Current.Productions.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Drawing.Imaging;
using System.Numerics;
using System.Windows.Forms;
using System.Globalization;


using System.Data.SQLite;

namespace IceCreamCalculator
{
    public class Production
	{
        /// <summary>
        /// -1 until InsertSQL reads back the row id.
        /// </summary>
        public int ID = -1;
        public int pos = 0;
        public DateTime date = DateTime.Now;
        public String info = "";
        public int produced = 0;
        /// <summary>
        /// Total weight of the run; w is the weight of the recipe once, e.g. weight 1500 and w 500
        /// give Qty 3.
        /// </summary>
        public double weight = 0;
        public double w = 0;
        /// <summary>
        /// Null for a row that only holds a note. Name, Info, Info2, GetIngredients and UpdateSQL
        /// check for null, but GetRecipe needs it set.
        /// </summary>
        public Recipe r = null;

		public Production()
        {
        }
        /// <summary>
        /// Starts a run of one batch, so Qty is 1 when the recipe weight is positive; r holds a new
        /// Recipe built from the argument.
        /// </summary>
        public Production(Recipe r)
        {
            w = r.Weight();
            this.weight = w;
            this.r = new Recipe(r);
        }
        public Production(Production p)
        {
            this.ID = p.ID;
            this.pos = p.pos;
            this.date = p.date;
            this.info = p.info;
            this.weight = p.weight;
            this.w = p.w;
            if (p.r != null)
                this.r = new Recipe(p.r);
            this.produced = p.produced;
        }
        /// <summary>
        /// Builds a run from stored values. When rid is not among the loaded recipes, r stays null
        /// and w stays 0, so Qty reads 0.
        /// </summary>
        public Production(int id, int rid, DateTime dt, String info, double w, int produced, int pos)
        {
            this.ID = id;
            this.pos = pos;
            this.date = dt;
            this.info = info;
            this.weight = w;
            this.produced = produced;
            if (AppData.Current.Recipes.ContainsKey(rid))
            {
                r = new Recipe(AppData.Current.Recipes[rid]);
                this.w = r.Weight();
            }
        }
        public String Name { get
            {
                if (r != null)
                    return r.Name;
                // Without a recipe, the name comes from LTF.Note.
                return LTF.Note;
            } 
        }
        public double Qty 
        { 
            get 
            {
                // Guards the division: no recipe or a zero-weight recipe yields 0.
                if (w <= 0)
                    return 0;
                return this.weight / w; 
            } 
        }

        /// <summary>
        /// Ingredients of the recipe worked out by GetRecipe for this run. With all true it returns
        /// whatever AllIngredients(true) gives; otherwise only the direct ingredients followed by
        /// the add-ins. Empty when there is no recipe.
        /// </summary>
        internal List<Ingredient> GetIngredients(Boolean all = true, Boolean Lebensmittelverarbeitung = true)
        {
            List<Ingredient> ret = new();
            if (r != null)
            {
                Recipe r2 = GetRecipe(Lebensmittelverarbeitung);
                if (all)
                {
                    foreach (var i in r2.AllIngredients(true))
                        ret.Add(i);
                }
                else
                {
                    foreach (var i in r2.Ingredients)
                        ret.Add(i);
                    foreach (var i in r2.AddIns)
                        ret.Add(i);
                }
            }
            return ret;
        }

        /// <summary>
        /// With a recipe: ID, name, batch count and weight to three decimals in invariant culture,
        /// the ingredient list and the note; without one, just the note.
        /// </summary>
        internal string Info(Boolean compact = false)
        {
            if (r != null)
            { 
                return ID.ToString() + " " + r.Name + " als " + Qty.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + " Stück á " + weight.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + "g mit " + r.AllIngredientsString + " " + info;
            }
            return info;
        }
        internal string Info2()
        {
            if (r == null)
                return "";
            return r.Name + " als " + Qty.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + " Stück á " + weight.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + "g mit " + info;
        }
        /// <summary>
        /// Works on a copy, either of the stored recipe or, when Lebensmittelverarbeitung is true
        /// and AppData.Current.Recipes has its ID, of the current version from there. BalanceWeight
        /// is then called with this run's weight. Every ingredient without sub-ingredients gets one
        /// default entry at 100, so callers find at least one.
        /// </summary>
        internal Recipe GetRecipe(Boolean Lebensmittelverarbeitung = true)
        {
            Recipe newRecipe = new Recipe(r);
            if (Lebensmittelverarbeitung && AppData.Current.Recipes.ContainsKey(r.ID)) 
                newRecipe = new Recipe(AppData.Current.Recipes[r.ID]);
                 
            newRecipe.BalanceWeight(weight, -1);
             
            foreach (var i in newRecipe.Ingredients)
            {
                if (i.SubIngredients.Count <= 0)
                    i.SubIngredients.Add(new SubIngredientItem(i.Name, 100, false, "default"));
            }

            return newRecipe;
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

        public Boolean UpdateSQL()
        {
            if (ID < 0)
            {
                return false;
            }
            String cstring = ICEAPI.ConnectionString();
            SQLiteConnection con = new SQLiteConnection(AppData.Current.ConnectionPrefix + cstring);
            try
            {
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                string cm = "UPDATE Production SET recipeId=@recipeId, date=@date, weight=@weight, produced=@produced, note=@note, position=@position WHERE id=@id";
                cmd.CommandText = cm;
                cmd.Parameters.Add(new SQLiteParameter("@id", ID));
                // A run without a recipe is stored with recipeId -1.
                cmd.Parameters.Add(new SQLiteParameter("@recipeId", r == null ? -1 : r.ID));
                cmd.Parameters.Add(new SQLiteParameter("@date", date));
                cmd.Parameters.Add(new SQLiteParameter("@weight", weight));
                cmd.Parameters.Add(new SQLiteParameter("@produced", produced));
                cmd.Parameters.Add(new SQLiteParameter("@note", info));
                cmd.Parameters.Add(new SQLiteParameter("@position", pos));
                cmd.ExecuteNonQuery();
                // Stores a copy, so later edits to this object reach the cache only through
                // another save. Returns true even when no row matched.
                AppData.Current.Productions[ID] = new Production(this);
                return true;
            }
            finally
            {
                con.Close();
            }
        }
        public void InsertSQL()
        {
            String cstring = ICEAPI.ConnectionString();
            SQLiteConnection con = new SQLiteConnection(AppData.Current.ConnectionPrefix + cstring);
            try
            {
                int recId = -1;
                if (r != null)
                    recId = r.ID;
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                cmd.CommandText = "INSERT INTO Production(id, recipeId, date, weight, produced, note, position) VALUES(@id, @recipeId, @date, @weight, @produced, @note, @position)";
                cmd.Parameters.Add(new SQLiteParameter("@id", ID));
                cmd.Parameters.Add(new SQLiteParameter("@recipeId", recId));
                cmd.Parameters.Add(new SQLiteParameter("@date", this.date));
                cmd.Parameters.Add(new SQLiteParameter("@weight", this.weight));
                cmd.Parameters.Add(new SQLiteParameter("@produced", this.produced));
                cmd.Parameters.Add(new SQLiteParameter("@note", this.info));
                cmd.Parameters.Add(new SQLiteParameter("@position", this.pos));
                cmd.ExecuteNonQuery();
                // The id from the connection's last insert is read back into ID, and the cache
                // gets a copy under it.
                ID = (int)con.LastInsertRowId;
                AppData.Current.Productions[ID] = new Production(this);
            }
            finally
            {
                con.Close();
            }
        }
        public void DeleteSQL()
        {
            String cstring = ICEAPI.ConnectionString();
            SQLiteConnection con = new SQLiteConnection(AppData.Current.ConnectionPrefix + cstring);
            try
            {
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                cmd.CommandText = "DELETE FROM Production WHERE id = @id";
                cmd.Parameters.Add(new SQLiteParameter("@id", ID));
                cmd.ExecuteNonQuery();
                // ID is not reset here.
                AppData.Current.Productions.Remove(ID);
            }
            finally
            {
                con.Close();
            }
        }
    }
}
