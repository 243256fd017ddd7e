// String table of the radar charts (RadarChartData, RadarChartForm); its first entries are those of baa.bgt.
namespace IceCreamCalculator
{
  /// <summary>
  /// Supplies the fixed strings of the radar charts. These are SQL for the RadarCharts table (ID,
  /// Name) and the RadarChartItems table (RadarID, DataName, Caption, Min, Max), whose rows belong
  /// to a chart through RadarID, plus the matching parameter and column names.
  /// </summary>
  public static class RadarChartStrings
  {
    public static string Empty() => baa.bgt.E();
    public static string NameParameter() => baa.bgt.HN();
    public static string TitlePanelName() => baa.bgt.T();
    public static string FormResourceName() => baa.bgt.u();
    public static string ClampMaxName() => baa.bgt.CU();
    public static string CombinationLabelName() => baa.bgt.CV();
    public static string EditButtonName() => baa.bgt.TM();
    public static string DeleteButtonName() => baa.bgt.Ne();
    public static string AddButtonName() => baa.bgt.lg();
    public static string DataSourcePrefix() => "Data Source=";
    public static string DeleteRadarChartSql() => "DELETE FROM RadarCharts WHERE ID=@ID";
    public static string DeleteRadarChartItemsByIdSql() => "DELETE FROM RadarChartItems WHERE RadarID=@ID";
    public static string RenameRadarChartSql() => "UPDATE RadarCharts SET Name=@Name WHERE ID=@ID";
    public static string DeleteRadarChartItemsSql() => "DELETE FROM RadarChartItems WHERE RadarID=@RadarID";
    /// <summary>
    /// Items point to their chart by RadarID, so a chart's ID must be known before its items are
    /// inserted.
    /// </summary>
    public static string InsertRadarChartItemSql() => "INSERT INTO RadarChartItems(RadarID, DataName, Caption, Min, Max) VALUES(@RadarID, @DataName, @Caption, @Min, @Max)";
    public static string InsertRadarChartSql() => "INSERT INTO RadarCharts(Name) VALUES(@Name)";
    /// <summary>
    /// Both selects return rows in ascending ID order; the items of all charts come back in one
    /// result, each carrying its RadarID.
    /// </summary>
    public static string SelectRadarChartItemsSql() => "SELECT RadarID, DataName, Caption, Min, Max FROM RadarChartItems ORDER BY ID";
    public static string SelectRadarChartsSql() => "SELECT ID, Name FROM RadarCharts ORDER BY ID";
    public static string IdParameter() => "@ID";
    public static string RadarIdParameter() => "@RadarID";
    public static string DataNameParameter() => "@DataName";
    public static string CaptionParameter() => "@Caption";
    public static string MinParameter() => "@Min";
    public static string MaxParameter() => "@Max";
    public static string RadarIdColumn() => "RadarID";
    public static string DataNameColumn() => "DataName";
    public static string CaptionColumn() => "Caption";
    public static string MinColumn() => "Min";
    public static string MaxColumn() => "Max";
    public static string NameColumn() => "Name";
    public static string IdColumn() => "ID";
    public static string StandardName() => "Standard";
    /// <summary>
    /// asW and auD return the same string, as do asX and aug, and asY and atA.
    /// </summary>
    public static string asW() => baa.bgt.hK();
    public static string auD() => baa.bgt.hK();
    public static string asX() => baa.bgt.Hj();
    public static string aug() => baa.bgt.Hj();
    public static string asY() => baa.bgt.ho();
    public static string atA() => baa.bgt.ho();
    public static string atB() => baa.bgt.aUk();
    public static string HelpUrl() => "https://docs.example/icecreamcalculator/help/radar-chart.html";
    public static string AutoAdjustName() => "autoAdjust";
    public static string ShowLegendName() => "showLegend";
    public static string CombinationComboBoxName() => "cbCombination";
    public static string RadarChartName() => "radarChart";
    public static string FormName() => "RadarChartForm";
  }
}
