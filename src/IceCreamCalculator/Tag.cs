/*
 * Tag is a named label that writes itself to SQLite, keeping an ID of -1 until InsertSQL stores
 * the assigned row id and puts a copy into DataStore.Tags. Deleting runs two commands bound to the
 * same ID and then removes the cache entry. TagItem connects a tag ID with recipe, batch and
 * product IDs and looks its Tag up in DataStore.Tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Microsoft.Win32;
using System.Data.SQLite;
using A;

namespace IceCreamCalculator
{
	public class Tag
	{
		public int ID = -1;
		public string Name = "";

		public Tag()
		{}

		public Tag(string name)
		{
			Name = name;
		}

		public Tag(Tag t)
		{
			Name = t.Name;
			ID = t.ID;
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Only tags whose ID is in DataStore.Tags are listed, each by the Name on the passed
		/// object; for IDs 3 and -1 with only 3 cached, just the first name appears, and an empty
		/// list gives "".
		/// </summary>
		static public string ToString(List<Tag> tags)
		{
			List<string> tagNames = new List<string>();

			foreach(Tag t in tags)
			{
				if(DataStore.Tags.ContainsKey(t.ID))
				{
					tagNames.Add(t.Name);
				}
			}

			return String.Join(", ", tagNames);
		}

		public void InsertSQL()
		{
			string sqlstring = ICEAPI.ConnectionString();

			SQLiteConnection conn = new SQLiteConnection("Data Source=" + LayoutAndTagSql.FORMAT + sqlstring);

			try
			{
				conn.Open();

				SQLiteCommand comm = conn.CreateCommand();

				comm.CommandText = LayoutAndTagSql.SQL_TAG_F_INSERT();
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TAG_NAME(), Name));

				comm.ExecuteNonQuery();

				ID = (int)conn.LastInsertRowId;

				// A copy is cached, so later changes to this instance's Name do not reach
				// DataStore.Tags.
				DataStore.Tags[ID] = new Tag(this);
			}
			finally
			{
				conn.Close();
			}
		}

		internal void DeleteFromSQL()
		{
			string sqlstring = ICEAPI.ConnectionString();

			SQLiteConnection conn = new SQLiteConnection("Data Source=" + LayoutAndTagSql.FORMAT + sqlstring);

			try
			{
				conn.Open();

				SQLiteCommand comm = conn.CreateCommand();

				comm.CommandText = LayoutAndTagSql.SQL_TAG_F_DELETE();
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TAG_ID(), ID));

				comm.ExecuteNonQuery();

				comm.Parameters.Clear();

				comm.CommandText = LayoutAndTagSql.SQL_TAG_I_DELETE();
				comm.Parameters.Add(new SQLiteParameter(LayoutAndTagSql.SQL_TAG_ID(), ID));

				comm.ExecuteNonQuery();

				DataStore.Tags.Remove(ID);
			}
			finally
			{
				conn.Close();
			}
		}
	}

	public class TagItem
	{
		public Tag Tag
		{
			// Returns null for a TagID that is not cached, including the default -1.
			get
			{
				if(DataStore.Tags.ContainsKey(TagID))
				{
					return DataStore.Tags[TagID];
				}

				return null;
			}
			// Only the ID is kept, so a null value throws a NullReferenceException.
			set
			{
				TagID = value.ID;
			}
		}

		public int ID = -1;

		public int RecipeID = -1;
		public int BatchnrID = -1;
		public int ProductID = -1;
		public int TagID = -1;
	}
}
