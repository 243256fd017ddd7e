using IceCreamCalculator;
using Xunit;

public class StringTableTests
{
    [Fact]
    public void FileMasksMatchTheExtensionsTheFilesAreWrittenWith()
    {
        Assert.Equal("*" + baa.bgt.RS(), baa.bgt.Rr());          // panel layouts: ICCForm.Layouts lists Rr, saves name + RS
        Assert.Equal("*" + baa.bgt.Rw(), LTF.CSVFileMask());     // grid layouts: ICCForm.ResultsPanel lists, ICCForm.Layouts saves name + Rw
        Assert.Equal("*" + baa.bgt.pI(), baa.bgt.pJ());          // backups: written with pI, pruned by pJ
        // The upper-cased backup name ends with pj, so pj is how backups are recognised and left
        // out of the next backup.
        Assert.EndsWith(baa.bgt.pj(), ("x" + baa.bgt.pI()).ToUpperInvariant()); // backups are kept out of the next backup
    }

    [Fact]
    public void GridLayoutNamesMatchWhatLoadGridTests()
    {
        Assert.Equal(baa.bgt.gR(), LTF.SimpleCSVFileName);
        Assert.Equal(baa.bgt.RR(), LTF.Simple2CSVFileName);
        // Its length must equal the 5 characters that Substring(5) strips.
        Assert.Equal(5, baa.bgt.RV().Length);                    // ICCForm.Layouts: section.Substring(5) is the column name
    }

    [Fact]
    public void FreezingChartSeriesAreFoundByTheNamesTheCodeUses()
    {
        // Paired by position: each name the code uses must equal the string-table entry at the
        // same place.
        Assert.Equal(new[] { baa.bgt.iS(), baa.bgt.QE(), baa.bgt.Qe(), baa.bgt.QF(), baa.bgt.Qf(), baa.bgt.QG() },
            new[] { LTF.FreezingCurve, LTF.HardnessCurve, LTF.P1, LTF.P2, LTF.P3, LTF.P4 });
    }
}
