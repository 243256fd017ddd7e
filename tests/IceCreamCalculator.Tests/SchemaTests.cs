/*
 * Creates a fresh SQLite file with A.DataStore.CreateSchema and runs each of the program's
 * statements in the list against it. Any table or column a statement names that the schema lacks
 * then fails the test.
 */
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace IceCreamCalculator.Tests
{
    public class SchemaTests
    {
        // A.DataStore.CreateSchema on a new file gives the tables and columns that the program's own statements use.
        [Fact]
        public void CreateSchemaLetsTheProgramsStatementsRun()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            try
            {
                A.DataStore.CreateSchema(file);
                // The second call on an existing file must not fail on tables that are already
                // there.
                A.DataStore.CreateSchema(file);
                // HM() is put in front of the file path to form the connection string.
                using (var con = new SQLiteConnection(baa.bgt.HM() + file))
                {
                    con.Open();
                    foreach (string sql in new[] { baa.bgt.aTo(), baa.bgt.aTQ(), baa.bgt.ate(), baa.bgt.atF(), baa.bgt.atg(), baa.bgt.atJ(),
                        baa.bgt.iQ(), baa.bgt.ip(), baa.bgt.aqD(), LayoutAndTagSql.SQL_TABLE_F_INSERT(), LayoutAndTagSql.SQL_TAG_I_DELETE(), RadarChartStrings.InsertRadarChartItemSql(), RadarChartStrings.SelectRadarChartItemsSql(),
                        "INSERT INTO RecipeItems(OwnerID,RecipeID,IngredientID,Weight,Calc,Comment,AddIn,Infusion,Locked,Scale,MinVal,MaxVal) VALUES(@OwnerID,@RecipeID,@IngredientID,@Weight,@Calc,@Comment,@AddIn,@Infusion,@Locked,@Scale,@MinVal,@MaxVal)",
                        "select * from InputRecipes where isStandard=1 order by ID" })
                    using (var cmd = new SQLiteCommand(sql, con))
                    {
                        // Every @name in the text gets the value 1, added once even when it
                        // recurs, so a statement can only fail on the schema. A select run through
                        // ExecuteNonQuery still executes.
                        foreach (Match m in Regex.Matches(sql, @"@\w+"))
                            if (!cmd.Parameters.Contains(m.Value)) cmd.Parameters.AddWithValue(m.Value, 1);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                // Pooled connections keep the file open, so the pools are cleared before Delete.
                SQLiteConnection.ClearAllPools();
                File.Delete(file);
            }
        }
    }
}
