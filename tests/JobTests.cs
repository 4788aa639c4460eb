using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void J17_ShopData_FirstRunDefaults_AndRoundTrip()
    {
        string dir = Path.Combine(Path.GetTempPath(), "cut-tests-" + Path.GetRandomFileName());
        UnityEngine.Application.persistentDataPath = dir;

        ShopData first = AssetsManager.ReadShopData();
        Assert.True(File.Exists(Path.Combine(dir, "StreamingFile", "ShopData.json.txt")));
        Assert.Equal(new[] { 1 }, first.Knifes1);
        Assert.Equal(new[] { 200, 201, 202 }, first.Food1);
        Assert.Equal(203, first.ToUnlockFood);

        first.AddKnifes1(2);
        AssetsManager.SaveShopData(first);
        ShopData again = AssetsManager.ReadShopData();
        Assert.Contains(2, again.Knifes1);
        Assert.DoesNotContain(2, again.NoKnifes1);
    }
}
