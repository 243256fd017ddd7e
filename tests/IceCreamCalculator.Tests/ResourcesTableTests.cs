using System.Resources;
using Xunit;

public class ResourcesTableTests
{
    // The program's resource table "a.ResourceTable" (Resources.Designer.cs) is embedded, and the INI section and keys that
    // ICCForm.Start.cs reads through it are the ones its twin files read through baa.bgt.
    [Fact]
    public void ResourceTableNamesTheSameIniSectionAndKeysAsTheStringTable()
    {
        // The base name carries no culture suffix, so lookups fall back to the neutral resources
        // embedded in the assembly that holds baa.bgt.
        var rm = new ResourceManager("a.ResourceTable", typeof(baa.bgt).Assembly);
        Assert.Equal(baa.bgt.Ox(), rm.GetString("sGeneralSection"));
        Assert.Equal(baa.bgt.Oy(), rm.GetString("sDataFolderIsExe"));
        Assert.Equal(baa.bgt.oV(), rm.GetString("sDataName"));
        Assert.Equal(baa.bgt.iX(), rm.GetString("sCaption"));
        Assert.Equal(baa.bgt.ot(), rm.GetString("sPosition"));
        Assert.Equal(baa.bgt.JB(), rm.GetString("sServingTempName"));
        // A non-null object means the image resource is embedded under that name.
        Assert.NotNull(rm.GetObject("save_24"));
        Assert.NotNull(rm.GetObject(baa.bgt.uT()));
    }
}
