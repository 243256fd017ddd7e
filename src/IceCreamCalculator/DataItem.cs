using System;
using System.Data.SQLite;
using System.Globalization;

namespace IceCreamCalculator
{
  // one figure of a chart or a panel layout: a recipe data name with its caption, wished range and bar scale (table DataItems)
  public class DataItem
  {
    public string DataName = "";
    public string Caption = "";
    public double Min;
    public double Max;
    public bool UseMin;
    public bool UseMax;
    public double Scale = 1;
    public bool IsTemperature;
    public bool Feedback;
    public bool LimitErr = true;
    public bool UseInBalancing = true;
    public bool Priority;
    public int ChartID = -1;
    public int PanelLayoutID = -1;
    public int Pos;
    public int Left = -1;
    public int Top = -1;

    /// <summary>
    /// positive sets UseMin, flimit UseMax and extreme IsTemperature; UseInBalancing, Priority,
    /// ChartID, PanelLayoutID, Pos, Left and Top keep their defaults (true, false, -1, -1, 0, -1,
    /// -1).
    /// </summary>
    public DataItem(string dataName, string caption, double min, double max, bool positive, bool flimit, double scale, bool extreme, bool feedback, bool flimiterr)
    {
      DataName = dataName;
      Caption = caption;
      Min = min;
      Max = max;
      UseMin = positive;
      UseMax = flimit;
      Scale = scale;
      IsTemperature = extreme;
      Feedback = feedback;
      LimitErr = flimiterr;
    }

    /// <summary>
    /// Copies every field, including the ones the other constructor leaves at their defaults.
    /// </summary>
    public DataItem(DataItem d)
      : this(d.DataName, d.Caption, d.Min, d.Max, d.UseMin, d.UseMax, d.Scale, d.IsTemperature, d.Feedback, d.LimitErr)
    {
      UseInBalancing = d.UseInBalancing;
      Priority = d.Priority;
      ChartID = d.ChartID;
      PanelLayoutID = d.PanelLayoutID;
      Pos = d.Pos;
      Left = d.Left;
      Top = d.Top;
    }

    // the bar's name: the caption (else the translated data name), with the factor its bar is drawn with
    public string GetDisplayName()
    {
      string s = Caption != "" ? Caption : Translator.GetString(DataName);
      // E.g. caption "Fat" with Scale 2 gives "Fat (x2)"; Scale 1 adds nothing.
      return Scale == 1 ? s : s + " (x" + Scale.ToString(ICEAPI.Locale, CultureInfo.InvariantCulture) + ")";
    }

    // 1: the value (rounded to decimals) lies in the range, -1: outside it, 0: no range set; temperatures in the shown unit
    public int CheckRange(double value, int decimals)
    {
      if (!UseMin && !UseMax) return 0;
      // The value and both limits round to the same decimals, so with 2 decimals 5.004 against a
      // Max of 5 counts as inside.
      value = Math.Round(value, decimals);
      // Min and Max are stored in °C and converted before comparing, so value must already be in
      // the shown unit.
      double min = IsTemperature ? ICEAPI.CtoF(Min) : Min;
      double max = IsTemperature ? ICEAPI.CtoF(Max) : Max;
      if (UseMin && value < Math.Round(min, decimals)) return -1;
      if (UseMax && value > Math.Round(max, decimals)) return -1;
      return 1;
    }

    // a row of its chart or panel layout (whose rows were deleted before they are written again)
    public void AddInsertUpdate()
    {
      // Always an INSERT: a second call, through SaveToDatabase as well, adds a second row.
      using (SQLiteConnection con = new SQLiteConnection(baa.bgt.HM() + ICEAPI.ConnectionString()))
      {
        con.Open();
        SQLiteCommand cmd = con.CreateCommand();
        cmd.CommandText = "INSERT INTO DataItems(ChartID, PanelLayoutID, DataName, Caption, Min, Max, UseMin, UseMax, Scale, IsTemperature, Feedback, "
          + "LimitErr, UseInBalancing, Priority, Pos, Left, Top) VALUES(@ChartID, @PanelLayoutID, @DataName, @Caption, @Min, @Max, @UseMin, @UseMax, "
          + "@Scale, @IsTemperature, @Feedback, @LimitErr, @UseInBalancing, @Priority, @Pos, @Left, @Top)";
        cmd.Parameters.AddWithValue(baa.bgt.Lr(), ChartID);
        cmd.Parameters.AddWithValue(baa.bgt.LR(), PanelLayoutID);
        cmd.Parameters.AddWithValue("@DataName", DataName);
        cmd.Parameters.AddWithValue("@Caption", Caption);
        cmd.Parameters.AddWithValue("@Min", Min);
        cmd.Parameters.AddWithValue("@Max", Max);
        cmd.Parameters.AddWithValue("@UseMin", UseMin);
        cmd.Parameters.AddWithValue("@UseMax", UseMax);
        cmd.Parameters.AddWithValue("@Scale", Scale);
        cmd.Parameters.AddWithValue("@IsTemperature", IsTemperature);
        cmd.Parameters.AddWithValue("@Feedback", Feedback);
        cmd.Parameters.AddWithValue("@LimitErr", LimitErr);
        cmd.Parameters.AddWithValue("@UseInBalancing", UseInBalancing);
        cmd.Parameters.AddWithValue("@Priority", Priority);
        cmd.Parameters.AddWithValue("@Pos", Pos);
        cmd.Parameters.AddWithValue("@Left", Left);
        cmd.Parameters.AddWithValue("@Top", Top);
        cmd.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Same as AddInsertUpdate: it inserts and never updates.
    /// </summary>
    public void SaveToDatabase() => AddInsertUpdate();
  }
}
