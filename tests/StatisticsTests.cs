using System.Linq;
using ProfilConducteur;
using Xunit;

public class StatisticsTests
{
    [Fact]
    public void KMeansGroupsApartRowsFromCalmestToRoughest()
    {
        double[] Row(double g) => new[] { g, g, g, g };
        double[][] rows = { Row(20), Row(1), Row(10.1), Row(5), Row(1.1), Row(10), Row(5.1), Row(20.1) };
        int[] expected = { 3, 0, 2, 1, 0, 2, 1, 3 };

        Assert.Equal(expected, KMeans.KMeans.Cluster(rows, 4));
        Assert.Equal(expected.Reverse(), KMeans.KMeans.Cluster(rows.Reverse().ToArray(), 4));
    }
}
