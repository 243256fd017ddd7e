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
					return;
				}
				byte[] data = File.ReadAllBytes(filePath);
				int length = data.Length;
				using (MySqlConnection connection = new MySqlConnection(sbk.fjB()))
				{
					connection.Open();
					using (MySqlCommand prepareCommand = new MySqlCommand(Tr1.B_HZI, connection))
					{
						prepareCommand.CommandType = CommandType.Text;
						prepareCommand.ExecuteNonQuery();
					}
					using (MySqlCommand insertCommand = new MySqlCommand())
					{
						insertCommand.Connection = connection;
						insertCommand.CommandText = Tr1.B_Pga;
						MySqlParameter dateParameter = new MySqlParameter(Tr1.B_BG, MySqlDbType.Date);
						MySqlParameter dataParameter = new MySqlParameter(Tr1.B_Bha, MySqlDbType.LongBlob, data.Length);
						MySqlParameter versionParameter = new MySqlParameter(Tr1.B_Bia, MySqlDbType.Int32);
						MySqlParameter lengthParameter = new MySqlParameter(Tr1.B_Bix, MySqlDbType.Int32);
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
				File.Delete(filePath);
			}
			try
			{
				using (MySqlConnection connection = new MySqlConnection(sbk.fjB()))
				{
					connection.Open();
					using (MySqlCommand command = new MySqlCommand(Tr1.B_Bje, connection))
					{
						using (MySqlDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								uint size = reader.GetUInt32(reader.GetOrdinal(Tr1.B_Bih));
								byte[] data = new byte[size];
								reader.GetBytes(reader.GetOrdinal(Tr1.B_Bij), 0L, data, 0, (int)size);
								FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
								fileStream.Write(data, 0, (int)size);
								fileStream.Close();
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
			int result = -1;
			try
			{
				using (MySqlConnection connection = new MySqlConnection(sbk.fjB()))
				{
					connection.Open();
					using (MySqlCommand command = new MySqlCommand(Tr1.B_Bjj, connection))
					{
						using (MySqlDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								result = reader.GetInt32(Tr1.B_Bjn);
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
