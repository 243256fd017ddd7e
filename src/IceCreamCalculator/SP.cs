// String table of the radar charts (RadarChartData, RadarChartForm); its first entries are those of baa.bgt.
namespace IceCreamCalculator
{
  public static class SP
  {
    public static string E() => baa.bgt.E();
    public static string HN() => baa.bgt.HN();
    public static string T() => baa.bgt.T();
    public static string u() => baa.bgt.u();
    public static string CU() => baa.bgt.CU();
    public static string CV() => baa.bgt.CV();
    public static string TM() => baa.bgt.TM();
    public static string Ne() => baa.bgt.Ne();
    public static string lg() => baa.bgt.lg();
    public static string ttw() => "Data Source=";
    public static string asA() => "DELETE FROM RadarCharts WHERE ID=@ID";
    public static string asB() => "DELETE FROM RadarChartItems WHERE RadarID=@ID";
    public static string asC() => "UPDATE RadarCharts SET Name=@Name WHERE ID=@ID";
    public static string asD() => "DELETE FROM RadarChartItems WHERE RadarID=@RadarID";
    public static string asF() => "INSERT INTO RadarChartItems(RadarID, DataName, Caption, Min, Max) VALUES(@RadarID, @DataName, @Caption, @Min, @Max)";
    public static string asH() => "INSERT INTO RadarCharts(Name) VALUES(@Name)";
    public static string asT() => "SELECT RadarID, DataName, Caption, Min, Max FROM RadarChartItems ORDER BY ID";
    public static string asV() => "SELECT ID, Name FROM RadarCharts ORDER BY ID";
    public static string sf() => "@ID";
    public static string asE() => "@RadarID";
    public static string si() => "@DataName";
    public static string sk() => "@Caption";
    public static string se() => "@Min";
    public static string sg() => "@Max";
    public static string asU() => "RadarID";
    public static string ri() => "DataName";
    public static string rk() => "Caption";
    public static string re() => "Min";
    public static string rg() => "Max";
    public static string rt() => "Name";
    public static string xm() => "ID";
    public static string at() => "Standard";
    public static string asW() => baa.bgt.hK();
    public static string auD() => baa.bgt.hK();
    public static string asX() => baa.bgt.Hj();
    public static string aug() => baa.bgt.Hj();
    public static string asY() => baa.bgt.ho();
    public static string atA() => baa.bgt.ho();
    public static string atB() => baa.bgt.aUk();
    public static string asZ() => "https://docs.example/icecreamcalculator/help/radar-chart.html";
    public static string lu() => "autoAdjust";
    public static string aSv() => "showLegend";
    public static string Cw() => "cbCombination";
    public static string aSW() => "radarChart";
    public static string aSw() => "RadarChartForm";
  }
}
