/*
 * A stored batch: Data holds recipe IDs and amounts on alternating lines, alongside a note, tags
 * and a date. GenerateBatchNrString writes that text, and FromBatchNr reads it back into recipes
 * taken from Storage.Recipes. InsertSQL, UpdateSQL and DeleteSQL mirror each change into the
 * SQLite tables stored_batches and batch_tags and into the Storage.Batches cache keyed by DBID,
 * which Get reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using static IceCreamCalculator.ICEAPI;

namespace IceCreamCalculator
{
    public class BatchNr
    {
        /// <summary>
        /// The shown ID is DBID shifted by a fixed offset: DBID 5 reads as 104372, and setting
        /// 104372 gives DBID 5. Any value below the offset, and any negative DBID, maps to -1.
        /// </summary>
        public int ID
        {
            get
            {
                if (DBID < 0) return -1;
                return DBID + 104367;
            }
            set
            {
                if (value < 104367)
                {
                    DBID = -1;
                    return;
                }
                DBID = value - 104367;
            }
        }

        /// <summary>
        /// Stays -1 until InsertSQL stores the batch and takes the SQLite row id.
        /// </summary>
        public int DBID = -1;
        public string Note = String.Empty;
        public List<Tag> Tags = new();
        public string Data = String.Empty;

        /// <summary>
        /// Defaults to the creation time; UpdateSQL does not write it back.
        /// </summary>
        public DateTime Date = DateTime.Now;

        public static List<KeyValuePair<RCPX, double>> FromBatchNrOLD(string batch)
        {
            batch = batch.Replace("\r", "");
            List<KeyValuePair<RCPX, double>> result = new List<KeyValuePair<RCPX, double>>();
            var array = batch.Split('\n');
            // Keys sit on even lines and values on odd ones. A trailing unpaired line, such as the
            // empty one after a final newline, is skipped, and pairs whose key finds no constraint
            // are dropped; parse errors propagate.
            for (int i = 1; i < array.Count(); i += 2)
            {
                Int32 key = int.Parse(array[i - 1]);
                double value = double.Parse(array[i], CultureInfo.InvariantCulture);
                RCPX? constraint = Globals.FindConstraint(key);
                if (constraint != null) result.Add(new KeyValuePair<RCPX, double>(constraint, value));
            }
            return result;
        }

        public List<KeyValuePair<Recipe, double>> FromBatchNr()
        {
            string batch = Data.Replace("\r", "");
            List<KeyValuePair<Recipe, double>> result = new List<KeyValuePair<Recipe, double>>();
            var array = batch.Split('\n');
            for (int i = 1; i < array.Count(); i += 2)
            {
                Int32 key = Int32.Parse(array[i - 1]);
                double value = double.Parse(array[i], CultureInfo.InvariantCulture);
                Recipe? r = new Recipe(Storage.Recipes[key]);
                if (r != null) result.Add(new KeyValuePair<Recipe, double>(r, value));
            }
            return result;
        }

        public static string GenerateBatchNrString(List<KeyValuePair<Recipe, double>> recipes)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < recipes.Count; i++)
            {
                Recipe r = recipes[i].Key;
                double val = recipes[i].Value;
                sb.AppendLine(r.ID.ToString());
                // Amounts are rounded to two decimals with a dot separator, so FromBatchNr can
                // parse them with the invariant culture.
                sb.AppendLine(val.ToString("0.00", CultureInfo.InvariantCulture));
            }

            // AppendLine may add carriage returns; removing them leaves plain newline separators.
            // An empty list gives an empty string.
            return sb.ToString().Replace("\r", "");
        }

        public string ToolTip
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // ID is -1 for a batch not yet inserted.
                sb.AppendLine(BatchNrToolTipHeader + ID.ToString());
                var l = this.FromBatchNr();
                foreach (var key_val_pair in l)
                {
                    sb.AppendLine(key_val_pair.Value.ToString("0.00", CultureInfo.InvariantCulture) + BatchNrToolTipSeparator + key_val_pair.Key.Name);
                }

                return sb.ToString();
            }
        }

        public int InsertSQL()
        {
            string connstr = ICEAPI.ConnectionString();
            var conn = new System.Data.SQLite.SQLiteConnection(SqliteConnectionPrefix + connstr);
            try
            {
                conn.Open();
                var command = conn.CreateCommand();
                command.CommandText = "INSERT INTO stored_batches (data,note,date) VALUES (@data,@note,@date)";
                command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("data", this.Data));
                command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("note", this.Note));
                command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("date", this.Date));
                command.ExecuteNonQuery();
                // The new row id becomes DBID, which both the tag rows and the cache key need, so
                // this must come before the loop.
                this.DBID = (int)conn.LastInsertRowId;
                foreach (var tag in this.Tags)
                {
                    // The command is reused, so earlier parameters are cleared before each tag
                    // insert; OR IGNORE skips rows that violate a table constraint.
                    command.Parameters.Clear();
                    command.CommandText = ("INSERT OR IGNORE INTO batch_tags (tag_id,batch_id) VALUES (@tag_id,@batch_id)");
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("tag_id", tag.ID));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("batch_id", this.DBID));
                    command.ExecuteNonQuery();
                }
                Storage.Batches[this.DBID] = this;
            }
            finally
            {
                // The connection closes even when a statement throws; the exception still reaches
                // the caller.
                conn.Close();
            }
            return this.DBID;
        }

        public void UpdateSQL()
        {
            string connstr = ICEAPI.ConnectionString();
            var conn = new System.Data.SQLite.SQLiteConnection(SqliteConnectionPrefix + connstr);
            try
            {
                conn.Open();
                var command = conn.CreateCommand();
                command.CommandText = ("UPDATE stored_batches SET data=@data,note=@note WHERE rowid=@id");
                command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("id", this.DBID));
                command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("data", this.Data));
                command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("note", this.Note));
                command.ExecuteNonQuery();
                // The id parameter from the update is still attached, so the delete targets the
                // same batch; the tags are then rewritten from the current list.
                command.CommandText = ("DELETE FROM batch_tags WHERE batch_id=@id");
                command.ExecuteNonQuery();

                foreach (var tag in this.Tags)
                {
                    command.Parameters.Clear();
                    command.CommandText = ("INSERT OR IGNORE INTO batch_tags (tag_id,batch_id) VALUES (@tag_id,@batch_id)");
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("tag_id", tag.ID));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("batch_id", this.DBID));
                    command.ExecuteNonQuery();
                }
                Storage.Batches[this.DBID] = this;
            }
            finally
            {
                conn.Close();
            }
        }

        public void DeleteSQL()
        {
            string connstr = ICEAPI.ConnectionString();
            var conn = new System.Data.SQLite.SQLiteConnection(SqliteConnectionPrefix + connstr);
            try
            {
                conn.Open();
                var command = conn.CreateCommand();
                command.CommandText = ("DELETE FROM stored_batches WHERE rowid=@id");
                command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("id", this.DBID));
                command.ExecuteNonQuery();
                command.CommandText = ("DELETE FROM batch_tags WHERE batch_id=@id");
                // Reuses the id parameter to remove the batch's tag links; DBID on the object is
                // left unchanged.
                command.ExecuteNonQuery();
                Storage.Batches.Remove(this.DBID);
            }
            finally
            {
                conn.Close();
            }
        }

        internal static BatchNr? Get(int id)
        {
            // Reads only the cache and returns null for an unknown id without touching the
            // database.
            return (Storage.Batches.ContainsKey(id) ? Storage.Batches[id] : null);
        }
    }
}
