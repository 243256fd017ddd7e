/*
 * Holds one machine's name, info and three volumes, formats the volumes in the currently selected
 * unit, and inserts, updates or deletes its row in the SQLite table Machines. After each database
 * change the in-memory dictionary A.DataStore.MachinesById is changed to match.
 */
using System.Data.SQLite;
using System.Globalization;
using System.Linq;

namespace IceCreamCalculator
{
  // an ice cream machine (table Machines, store A.DataStore.MachinesById): its batch volumes in litres, shown in the chosen volume unit
  public class Machine
  {
    /// <summary>
    /// -1 marks a machine not yet stored; UpdateBowls chooses INSERT or UPDATE on it.
    /// </summary>
    public int ID = -1;
    public string Name = "";
    public string Info = "";
    public double Optimal;
    public double MinVol;
    public double MaxVol;

    public Machine(int id, string name, string info, double optimal, double minVol, double maxVol)
    {
      ID = id; Name = name; Info = info; Optimal = optimal; MinVol = minVol; MaxVol = maxVol;
    }

    /// <summary>
    /// Multiplies by the selected unit's factor before formatting, e.g. 1.5 with a factor of 1000
    /// gives 1500.
    /// </summary>
    static string Str(double v) => (v * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value).ToString(ICEAPI.DoubleToStrFormat, CultureInfo.InvariantCulture);
    public string OptimalStr => Str(Optimal);
    public string MinStr => Str(MinVol);
    public string MaxStr => Str(MaxVol);

    // saves the machine (a new one gets its ID)
    public void UpdateBowls()
    {
      using (SQLiteConnection con = new SQLiteConnection(ICEAPI.SqliteConnectionPrefix + ICEAPI.ConnectionString()))
      {
        con.Open();
        SQLiteCommand cmd = con.CreateCommand();
        cmd.CommandText = ID < 0 ? "INSERT INTO Machines(Name, Info, Optimal, MinVol, MaxVol) VALUES(@Name, @Info, @Optimal, @MinVol, @MaxVol)"
          : "UPDATE Machines SET Name=@Name, Info=@Info, Optimal=@Optimal, MinVol=@MinVol, MaxVol=@MaxVol WHERE ID=@ID";
        // @ID is bound for INSERT too, where the statement does not use it.
        cmd.Parameters.AddWithValue("@ID", ID);
        cmd.Parameters.AddWithValue("@Name", Name);
        cmd.Parameters.AddWithValue("@Info", Info);
        cmd.Parameters.AddWithValue("@Optimal", Optimal);
        cmd.Parameters.AddWithValue("@MinVol", MinVol);
        cmd.Parameters.AddWithValue("@MaxVol", MaxVol);
        cmd.ExecuteNonQuery();
        // LastInsertRowId is read before the connection closes and gives the rowid of this
        // connection's latest insert.
        if (ID < 0) ID = (int)con.LastInsertRowId;
      }
      // Adds or replaces the dictionary entry under the now known ID.
      global::A.DataStore.MachinesById[ID] = this;
    }

    // deletes the machine; the production data that used it (ICCForm.CurrentMachine) goes to the first machine left
    public void DeleteAndReassign()
    {
      using (SQLiteConnection con = new SQLiteConnection(ICEAPI.SqliteConnectionPrefix + ICEAPI.ConnectionString()))
      {
        con.Open();
        SQLiteCommand cmd = new SQLiteCommand("DELETE FROM Machines WHERE ID=@ID", con);
        cmd.Parameters.AddWithValue("@ID", ID);
        cmd.ExecuteNonQuery();
      }
      global::A.DataStore.MachinesById.Remove(ID);
      // The current machine becomes whichever remaining machine the dictionary enumerates first,
      // or null when none is left.
      if (ICCForm.CurrentMachine?.ID == ID)
        ICCForm.CurrentMachine = global::A.DataStore.MachinesById.Values.FirstOrDefault();
    }
  }
}
