/*
 * Holds a named chart: a list of DataItem ranges and a list of Formula entries, plus name, author,
 * description and a balance-order flag. Charts are kept as INI files: SaveToFile writes an Info
 * section and numbered InfoN and FormulaN sections, and LoadFromFile reads them back. Three
 * read-only charts are built in code. The SQL methods keep the INI file's bytes in a Charts table.
 * SQLInsert uploads the file at FileName, so the chart must be saved first. The select methods
 * write each stored blob to a temp file and parse it with LoadFromFile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MySqlConnector;

namespace IceCreamCalculator
{
    public class ICCChart
    {
        /// <summary>
        /// Read on each access, so every SQL call uses the current setting.
        /// </summary>
        private static string ConnectionString => LabelSettingsStrings.MySqlConnectionString();

        public string Name = string.Empty;
        public bool ReadOnly = false;
        public bool BalanceOrder = false;
        public DateTime Created;
        public List<DataItem> Data = new List<DataItem>();
        public string Description = string.Empty;
        public string Author = string.Empty;
        public string FileName = string.Empty;
        /// <summary>
        /// -1 marks a chart not read from the database. The select methods set it from the row.
        /// SQLInsert returns the new key but does not assign it here.
        /// </summary>
        public int Id = -1;
        public List<Formula> formulas = new List<Formula>();

        public ICCChart()
        {
        }

        /// <summary>
        /// Compares with the current culture's rules. other must not be null, because other.Name is
        /// read.
        /// </summary>
        public int CompareTo(ICCChart other) => string.Compare(Name, other.Name, StringComparison.CurrentCulture);

        // Copy ctor
        public ICCChart(ICCChart from)
        {
            // The copy is always writable, and Id, FileName and Created keep their defaults, so it
            // is tied to no stored file or row. Each data item and formula is rebuilt through its
            // own copy constructor instead of sharing the source lists.
            this.Name = from.Name;
            this.Description = from.Description;
            this.Author = from.Author;
            this.BalanceOrder = from.BalanceOrder;
            this.ReadOnly = false;
            foreach (var item in from.Data)
            {
                this.Data.Add(new DataItem(item));
            }

            foreach (var item in from.formulas)
            {
                this.formulas.Add(new Formula(item));
            }
        }

        /// <summary>
        /// Reads a chart written by SaveToFile. A missing Name key falls back to the file name
        /// without its extension. Every section whose name begins with Info, other than Info
        /// itself, becomes a DataItem. Every section beginning with Formula becomes a Formula, in
        /// the order ini.Sections yields them.
        /// </summary>
        public static ICCChart LoadFromFile(string fname)
        {
            ICCChart chart = new ICCChart();
            using (IniFile ini = new IniFile(fname))
            {
                var lname = Path.GetFileNameWithoutExtension(fname);
                chart.Name = ini.ReadString("Info", "Name", lname);
                chart.Author = ini.ReadString("Info", "Author", string.Empty);
                chart.Description = ini.ReadString("Info", "Description", string.Empty);
                chart.BalanceOrder = ini.ReadBool("Info", "BalanceOrder", false);

                var list = new List<DataItem>();

                foreach (var sect in ini.Sections)
                {
                    if (sect == "Info")
                    {
                        continue;
                    }

                    // The numeric suffix is never parsed; it only keeps section names distinct.
                    if (sect.StartsWith("Info"))
                    {
                        string name = ini.ReadString(sect, "Id", string.Empty);
                        string cap = ini.ReadString(sect, "Cap", string.Empty);
                        double min = ini.ReadFloat(sect, "Min", 0);
                        double max = ini.ReadFloat(sect, "Max", 0);
                        bool usemin = ini.ReadBool(sect, "UseMin", false);
                        bool usemax = ini.ReadBool(sect, "UseMax", false);
                        double scale = ini.ReadFloat(sect, "Scale", 1.0);
                        bool temp = ini.ReadBool(sect, "Temp", false);
                        // Missing keys fall back to the defaults above: range 0 to 0, both bounds
                        // off, scale 1, not a temperature.
                        list.Add(new DataItem(name, cap, min, max, usemin, usemax, scale, temp, false, true));
                    }
                    else if (sect.StartsWith("Formula"))
                    {
                        string name = ini.ReadString(sect, "Name", string.Empty);
                        int scale = ini.ReadInt(sect, "Scale", 2);
                        string shortname = ini.ReadString(sect, "ShortName", string.Empty);
                        string fm = ini.ReadString(sect, "Formula", string.Empty);
                        string coeffs = ini.ReadString(sect, "Coeffs", string.Empty);
                        chart.formulas.Add(new Formula(name, fm, scale, shortname, coeffs));
                    }
                }

                chart.Data = list;
                chart.FileName = fname;
                return chart;
            }
        }

        /// <summary>
        /// Clears the file before writing, so sections left by an earlier save with more items do
        /// not linger. Sections are numbered from 0 with invariant digits, matching the prefixes
        /// LoadFromFile looks for. Also records fname as FileName, which SQLInsert later reads.
        /// </summary>
        public void SaveToFile(string fname)
        {
            this.FileName = fname;

            using (IniFile ini = new IniFile(fname))
            {
                ini.Clear();
                ini.Write("Info", "Name", this.Name);
                ini.Write("Info", "Author", this.Author);
                ini.Write("Info", "Description", this.Description);
                ini.Write("Info", "BalanceOrder", this.BalanceOrder);

                for (int n = 0; n < Data.Count; n++)
                {
                    string sect = "Info" + n.ToString(CultureInfo.InvariantCulture);
                    ini.Write(sect, "Id", Data[n].DataName);
                    ini.Write(sect, "Cap", Data[n].Caption);
                    ini.Write(sect, "Min", Data[n].Min);
                    ini.Write(sect, "Max", Data[n].Max);
                    ini.Write(sect, "UseMin", Data[n].UseMin);
                    ini.Write(sect, "UseMax", Data[n].UseMax);
                    ini.Write(sect, "Scale", Data[n].Scale);
                    ini.Write(sect, "Temp", Data[n].IsTemperature);
                }

                for (int n = 0; n < formulas.Count; n++)
                {
                    string sect = "Formula" + n.ToString(CultureInfo.InvariantCulture);
                    ini.Write(sect, "Name", formulas[n].name);
                    ini.Write(sect, "Scale", formulas[n].decimals);
                    ini.Write(sect, "ShortName", formulas[n].suffix);
                    ini.Write(sect, "Formula", formulas[n].f);
                    ini.Write(sect, "Coeffs", formulas[n].info);
                }
            }
        }

        /// <summary>
        /// Each component gets a fixed range with both bounds on and scale 1. ReadOnly is set and
        /// FileName points into the data folder, but nothing is written there here.
        /// </summary>
        public static ICCChart GetChartIceCream()
        {
            var dataset = new List<DataItem>();
            dataset.Add(new DataItem(
                "Total fat", LTF.TotalFat, 14, 19, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Sugar", LTF.Sugar, 14, 20, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "MSNF", LTF.MSNF, 5, 12, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Total solids", LTF.TotalSolids, 37, 55, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Water", LTF.Water, 45, 63, true, true, 1.0, false, false, true));

            var chart = new ICCChart();
            chart.Data = dataset;
            chart.Name = "Balanced ice-cream";
            chart.ReadOnly = true;
            chart.Description = "Recommended ingredients for balanced ice-cream";
            chart.Author = "Unknown";
            chart.FileName = Path.Combine(ICEAPI.DataFolder, chart.Name + ".chart");
            return chart;
        }

        public static ICCChart GetChartGelato()
        {
            var dataset = new List<DataItem>();
            dataset.Add(new DataItem(
                "Total fat", LTF.TotalFat, 6, 12, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Sugar", LTF.Sugar, 16, 22, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "MSNF", LTF.MSNF, 8, 12, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Other solids", LTF.OtherSolids, 0.5, 5, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Total solids", LTF.TotalSolids, 32, 42, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Water", LTF.Water, 58, 68, true, true, 1.0, false, false, true));

            var chart = new ICCChart();
            chart.Data = dataset;
            chart.Name = "Gelato";
            chart.ReadOnly = true;
            chart.Description = "Recommended ingredients for gelato";
            chart.Author = "Unknown";
            chart.FileName = Path.Combine(ICEAPI.DataFolder, chart.Name + ".chart");
            return chart;
        }

        /// <summary>
        /// Unlike the other two built-in charts, this one has no fat or MSNF rows. Its last row
        /// uses scale 10 where the rest use 1.
        /// </summary>
        public static ICCChart GetChartSorbet()
        {
            var dataset = new List<DataItem>();
            dataset.Add(new DataItem(
                "Sugar", LTF.Sugar, 20, 35, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Total solids", LTF.TotalSolids, 25, 35, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Water", LTF.Water, 65, 75, true, true, 1.0, false, false, true));
            dataset.Add(new DataItem(
                "Stabilizers/Water", LTF.StabilizersWater, 0.3, 0.7, true, true, 10.0, false, false, true));

            var chart = new ICCChart();
            chart.Data = dataset;
            chart.Name = "Sorbet";
            chart.ReadOnly = true;
            chart.Description = "Recommended ingredients for sorbet";
            chart.Author = "Unknown";
            chart.FileName = Path.Combine(ICEAPI.DataFolder, chart.Name + ".chart");
            return chart;
        }

        /// <summary>
        /// Display text is Name passed through Translator.GetString, so lists of charts show that
        /// result.
        /// </summary>
        public override string ToString()
        {
            return Translator.GetString(this.Name);
        }

        /// <summary>
        /// Deletes the row with a matching Id; an id with no row deletes nothing. Exceptions reach
        /// the caller here, unlike in the select and insert methods.
        /// </summary>
        public static void SQLDelete(int id)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = new MySqlCommand("DELETE FROM Charts WHERE Id = " + id.ToString(CultureInfo.InvariantCulture), connection))
                {
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the chart stored under id, or null when no row matches or any step throws. Each
        /// row's blob is read, written to a fresh temp file, parsed and the temp file removed. Id
        /// and Created come from the row. If several rows matched, the last one wins.
        /// </summary>
        public static ICCChart SQLSelect(int id)
        {
            ICCChart res = null;
            try
            {
                using (MySqlConnection connection = new MySqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (MySqlCommand command = new MySqlCommand("select * from Charts WHERE Id = " + id.ToString(), connection))
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // FileSize, stored at insert time, sizes the buffer so GetBytes
                                // copies exactly the saved file.
                                uint fileSize = reader.GetUInt32(reader.GetOrdinal("FileSize"));
                                byte[] rawData = new byte[fileSize];
                                reader.GetBytes(reader.GetOrdinal("FileData"), 0, rawData, 0, (int)fileSize);

                                string fn = Path.GetTempFileName();
                                File.WriteAllBytes(fn, rawData);
                                // LoadFromFile sets FileName to the temp path, which is deleted
                                // next. SQLInsert on this chart then returns -1 until it is saved
                                // to another file.
                                var chart = ICCChart.LoadFromFile(fn);
                                File.Delete(fn);
                                chart.Id = reader.GetInt32("Id");
                                chart.Created = reader.GetDateTime("Created");
                                res = chart;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return res;
        }

        /// <summary>
        /// Loads every row the same way as SQLSelect. An exception ends the loop and returns the
        /// charts read so far, possibly none.
        /// </summary>
        public static List<ICCChart> SQLSelectAll()
        {
            var list = new List<ICCChart>();

            try
            {
                using (MySqlConnection connection = new MySqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (MySqlCommand command = new MySqlCommand("select * from Charts", connection))
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                uint fileSize = reader.GetUInt32(reader.GetOrdinal("FileSize"));
                                byte[] rawData = new byte[fileSize];
                                reader.GetBytes(reader.GetOrdinal("FileData"), 0, rawData, 0, (int)fileSize);

                                string fn = Path.GetTempFileName();
                                File.WriteAllBytes(fn, rawData);
                                var chart = ICCChart.LoadFromFile(fn);
                                File.Delete(fn);
                                // The chart is added before Id and Created are set. The list holds
                                // the same object, so it still gets both.
                                list.Add(chart);
                                chart.Id = reader.GetInt32("Id");
                                chart.Created = reader.GetDateTime("Created");
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return list;
        }

        /// <summary>
        /// Uploads the bytes of the file at FileName with the name, author, description and current
        /// local time, and returns the new row's key. Returns -1 when the file is absent or any
        /// database step throws. The chart's own Id is left unchanged.
        /// </summary>
        public int SQLInsert()
        {
            int id = -1;
            if (!File.Exists(this.FileName))
            {
                return -1;
            }

            var rawData = File.ReadAllBytes(this.FileName);
            // Stored beside the blob so the select methods can size their read buffer.
            var fileSize = rawData.Length;
            try
            {
                using (MySqlConnection connection = new MySqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (MySqlCommand command = new MySqlCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = "INSERT INTO Charts (ChartName, Author, Description, Created, FileData, FileSize) VALUES (@ChartName,@Author,@Description,@Created,@FileData,@FileSize);";
                        command.Parameters.Add(new MySqlParameter("@ChartName", Name));
                        command.Parameters.Add(new MySqlParameter("@Author", Author));
                        command.Parameters.Add(new MySqlParameter("@Description", Description));
                        command.Parameters.Add(new MySqlParameter("@Created", DateTime.Now));
                        command.Parameters.Add(new MySqlParameter("@FileData", rawData));
                        command.Parameters.Add(new MySqlParameter("@FileSize", fileSize));
                        command.ExecuteNonQuery();
                        id = (int)command.LastInsertedId;
                    }
                }
            }
            catch (Exception)
            {
            }

            return id;
        }
    }
}
