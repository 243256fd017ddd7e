using System.Collections.Generic;
using System.Data.SQLite;


namespace IceCreamCalculator;

public class RadarChartData
{
    public int ID = -1;
    public string Name = SP.E();
    public List<RadarData> Data = new();

    public override string ToString()
    {
        return Name;
    }

    public void Save()
    {
        if(ID < 0)
            SaveAdd();
        else
            SaveUpdate();
    }

    public void DeleteSQL()
    {
        var connectionString = ICEAPI.ConnectionString();
        var conn = new SQLiteConnection(SP.ttw() + connectionString);

        try
        {
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = SP.asA();
            cmd.Parameters.Add(new SQLiteParameter(SP.sf(), ID));
            cmd.ExecuteNonQuery();

            cmd.CommandText = SP.asB();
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
        var conn = new SQLiteConnection(SP.ttw() + connectionString);

        try
        {
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = SP.asC();
            cmd.Parameters.Add(new SQLiteParameter(SP.HN(), Name));
            cmd.Parameters.Add(new SQLiteParameter(SP.sf(), ID));
            cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();

            cmd.CommandText = SP.asD();
            cmd.Parameters.Add(new SQLiteParameter(SP.asE(), ID));
            cmd.ExecuteNonQuery();

            foreach (var d in Data)
            {
                cmd.Parameters.Clear();

                cmd.CommandText = SP.asF();
                cmd.Parameters.Add(new SQLiteParameter(SP.asE(), ID));
                cmd.Parameters.Add(new SQLiteParameter(SP.si(), d.DataName));
                cmd.Parameters.Add(new SQLiteParameter(SP.sk(), d.Caption));
                cmd.Parameters.Add(new SQLiteParameter(SP.se(), d.Min));
                cmd.Parameters.Add(new SQLiteParameter(SP.sg(), d.Max));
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
        var conn = new SQLiteConnection(SP.ttw() + connectionString);

        try
        {
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = SP.asH();
            cmd.Parameters.Add(new SQLiteParameter(SP.HN(), Name));
            cmd.ExecuteNonQuery();
            ID = (int) conn.LastInsertRowId;

            foreach (var d in Data)
            {
                cmd.Parameters.Clear();

                cmd.CommandText = SP.asF();
                cmd.Parameters.Add(new SQLiteParameter(SP.asE(), ID));
                cmd.Parameters.Add(new SQLiteParameter(SP.si(), d.DataName));
                cmd.Parameters.Add(new SQLiteParameter(SP.sk(), d.Caption));
                cmd.Parameters.Add(new SQLiteParameter(SP.se(), d.Min));
                cmd.Parameters.Add(new SQLiteParameter(SP.sg(), d.Max));
                cmd.ExecuteNonQuery();
            }
        }
        finally
        {
            conn.Close();
        }
    }
}
