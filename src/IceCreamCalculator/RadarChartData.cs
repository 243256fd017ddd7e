/*
 * Holds one named radar-chart combination and its list of axis definitions, and writes it to or
 * removes it from the SQLite database. Save chooses between inserting and updating by ID, which
 * starts at -1 and takes the database row id after the first insert. Each database method opens
 * its own connection from the shared prefix and ICEAPI.ConnectionString, and closes it in a
 * finally block, so no connection stays open between calls.
 */
using System.Collections.Generic;
using System.Data.SQLite;


namespace IceCreamCalculator;

public class RadarChartData
{
    /// <summary>
    /// A negative value means the combination is not stored yet, and Save then takes the SaveAdd
    /// path.
    /// </summary>
    public int ID = -1;
    public string Name = RadarChartStrings.Empty();
    public List<RadarData> Data = new();

    /// <summary>
    /// A ComboBox shows this text for the item, which is how RadarChartForm lists combinations by
    /// name.
    /// </summary>
    public override string ToString()
    {
        return Name;
    }

    public void Save()
    {
        // Example: a new object with ID -1 goes through SaveAdd and gets, say, ID 7; a later Save
        // on it runs SaveUpdate against row 7.
        if(ID < 0)
            SaveAdd();
        else
            SaveUpdate();
    }

    public void DeleteSQL()
    {
        var connectionString = ICEAPI.ConnectionString();
        var conn = new SQLiteConnection(RadarChartStrings.DataSourcePrefix() + connectionString);

        try
        {
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = RadarChartStrings.DeleteRadarChartSql();
            // The parameters are not cleared, so the second statement below runs with this same ID
            // still bound.
            cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.IdParameter(), ID));
            cmd.ExecuteNonQuery();

            cmd.CommandText = RadarChartStrings.DeleteRadarChartItemsByIdSql();
            cmd.ExecuteNonQuery();
        }
        finally
        {
            conn.Close();
        }
    }

    private void SaveUpdate()
    {
        var connectionString = ICEAPI.ConnectionString();
        var conn = new SQLiteConnection(RadarChartStrings.DataSourcePrefix() + connectionString);

        try
        {
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = RadarChartStrings.RenameRadarChartSql();
            cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.NameParameter(), Name));
            cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.IdParameter(), ID));
            cmd.ExecuteNonQuery();
            // Cleared so the next statement gets only the RadarId parameter, not the name and ID
            // from the rename.
            cmd.Parameters.Clear();

            // Stored items are not matched one by one: this statement runs first and then every
            // entry of Data is inserted again, so the rows follow the current list.
            cmd.CommandText = RadarChartStrings.DeleteRadarChartItemsSql();
            cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.RadarIdParameter(), ID));
            cmd.ExecuteNonQuery();

            foreach (var d in Data)
            {
                cmd.Parameters.Clear();

                cmd.CommandText = RadarChartStrings.InsertRadarChartItemSql();
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.RadarIdParameter(), ID));
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.DataNameParameter(), d.DataName));
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.CaptionParameter(), d.Caption));
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.MinParameter(), d.Min));
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.MaxParameter(), d.Max));
                cmd.ExecuteNonQuery();
            }
        }
        finally
        {
            conn.Close();
        }
    }

    private void SaveAdd()
    {
        var connectionString = ICEAPI.ConnectionString();
        var conn = new SQLiteConnection(RadarChartStrings.DataSourcePrefix() + connectionString);

        try
        {
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = RadarChartStrings.InsertRadarChartSql();
            cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.NameParameter(), Name));
            cmd.ExecuteNonQuery();
            // ID is set before the item inserts so each item row carries the new chart's id. If an
            // insert later throws, ID stays set and the next Save takes the update path.
            ID = (int) conn.LastInsertRowId;

            foreach (var d in Data)
            {
                cmd.Parameters.Clear();

                cmd.CommandText = RadarChartStrings.InsertRadarChartItemSql();
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.RadarIdParameter(), ID));
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.DataNameParameter(), d.DataName));
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.CaptionParameter(), d.Caption));
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.MinParameter(), d.Min));
                cmd.Parameters.Add(new SQLiteParameter(RadarChartStrings.MaxParameter(), d.Max));
                cmd.ExecuteNonQuery();
            }
        }
        finally
        {
            conn.Close();
        }
    }
}
