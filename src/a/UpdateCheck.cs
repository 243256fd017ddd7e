/*
 * Stores and fetches binary files in a MySQL database. The SQL text, parameter names and column
 * names come from LabelSettingsTexts, and the connection string comes from LabelSettingsStrings.
 * Upload reads a whole file, runs a preparatory statement, then inserts the bytes with today's
 * date, a version number and the byte count. DownloadLatest deletes the local file and writes out
 * the first row its query returns, and LatestVersion reads one int. Each method opens its own
 * connection and swallows any exception, so a failure shows up only as a missing file or -1.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using MySqlConnector;
using IceCreamCalculator;

namespace a
{ 
	internal class UpdateCheck
	{
		public static void Upload(string filePath, int version)
		{
			try
			{
				if (!File.Exists(filePath))
				{
					// A missing source file uploads nothing and raises no error.
					return;
				}
				byte[] data = File.ReadAllBytes(filePath);
				// The byte count is stored in its own column so DownloadLatest can size its buffer
				// from it.
				int length = data.Length;
				using (MySqlConnection connection = new MySqlConnection(LabelSettingsStrings.MySqlConnectionString()))
				{
					connection.Open();
					// Runs on every upload before the insert; if this statement throws, the empty
					// catch below means the insert is skipped as well.
					using (MySqlCommand prepareCommand = new MySqlCommand(LabelSettingsTexts.CreateFilesTableSql, connection))
					{
						prepareCommand.CommandType = CommandType.Text;
						prepareCommand.ExecuteNonQuery();
					}
					using (MySqlCommand insertCommand = new MySqlCommand())
					{
						insertCommand.Connection = connection;
						insertCommand.CommandText = LabelSettingsTexts.InsertFileSql;
						MySqlParameter dateParameter = new MySqlParameter(LabelSettingsTexts.DateParameter, MySqlDbType.Date);
						MySqlParameter dataParameter = new MySqlParameter(LabelSettingsTexts.DataParameter, MySqlDbType.LongBlob, data.Length);
						MySqlParameter versionParameter = new MySqlParameter(LabelSettingsTexts.VersionParameter, MySqlDbType.Int32);
						MySqlParameter lengthParameter = new MySqlParameter(LabelSettingsTexts.LengthParameter, MySqlDbType.Int32);
						// Only the date is kept; the time of day is dropped.
						dateParameter.Value = DateTime.Now.Date;
						versionParameter.Value = version;
						dataParameter.Value = data;
						lengthParameter.Value = length;
						insertCommand.Parameters.Add(dateParameter);
						insertCommand.Parameters.Add(versionParameter);
						insertCommand.Parameters.Add(dataParameter);
						insertCommand.Parameters.Add(lengthParameter);
						insertCommand.ExecuteNonQuery();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public static void DownloadLatest(string filePath)
		{
			if (File.Exists(filePath))
			{
				// The delete happens before connecting, so a failed or empty download leaves no
				// file rather than the previous copy.
				File.Delete(filePath);
			}
			try
			{
				using (MySqlConnection connection = new MySqlConnection(LabelSettingsStrings.MySqlConnectionString()))
				{
					connection.Open();
					using (MySqlCommand command = new MySqlCommand(LabelSettingsTexts.SelectLatestFileSql, connection))
					{
						using (MySqlDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								// The buffer is sized from the stored length column, so that value
								// must match the blob; Upload writes both from the same array.
								uint size = reader.GetUInt32(reader.GetOrdinal(LabelSettingsTexts.LengthColumn));
								byte[] data = new byte[size];
								reader.GetBytes(reader.GetOrdinal(LabelSettingsTexts.DataColumn), 0L, data, 0, (int)size);
								FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
								fileStream.Write(data, 0, (int)size);
								fileStream.Close();
								// Only the first row is written; any further rows are ignored.
								break;
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		public static int LatestVersion()
		{
			// -1 is returned both when no row comes back and on any exception.
			int result = -1;
			try
			{
				using (MySqlConnection connection = new MySqlConnection(LabelSettingsStrings.MySqlConnectionString()))
				{
					connection.Open();
					using (MySqlCommand command = new MySqlCommand(LabelSettingsTexts.SelectMaxVersionSql, connection))
					{
						using (MySqlDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								// A database NULL in this column makes GetInt32 throw, which lands
								// in the catch and yields -1.
								result = reader.GetInt32(LabelSettingsTexts.VersionColumn);
								break;
							}
						}
					}
				}
			}
			catch
			{
				result = -1;
			}
			return result;
		}
	}
}
