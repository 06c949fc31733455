/*
 * Checks math.Quartiles on evenly spaced arrays of several lengths against hand-worked values. It
 * also checks that KMeans.Cluster finds four well-apart groups and numbers them from the calmest
 * to the roughest, whatever the order of the rows.
 */
using System.Linq;
using ProfilConducteur;
using Xunit;

public class StatisticsTests
{
    [Fact]
    public void QuartilesFollowTheirRuleForEachLength()
    {
        // a[i] = 4(i + 1); n -> Q1, median, Q3 as the comments of math.Quartiles give them.
        var expected = new (int n, double[] quartiles)[]
        {
            (1, new[] { 4d, 4, 4 }),
            (6, new[] { 8d, 14, 20 }),
            (7, new[] { 9d, 16, 23 }),
            (8, new[] { 10d, 18, 26 }),
            (9, new[] { 11d, 20, 29 }),
        };
        foreach (var (n, quartiles) in expected)
            Assert.Equal(quartiles, math.Quartiles(Enumerable.Range(0, n).Select(i => 4d * (i + 1)).ToArray()));
    }

    [Fact]
    public void KMeansGroupsApartRowsFromCalmestToRoughest()
    {
        double[] Row(double g) => new[] { g, g, g, g };
        double[][] rows = { Row(20), Row(1), Row(10.1), Row(5), Row(1.1), Row(10), Row(5.1), Row(20.1) };
        // Traced: the first mean is Row(1), the smallest sum. Next comes Row(20.1), 38.2 away.
        // Then Row(10.1), whose nearest mean is 18.2 away against 18 for Row(10). Then Row(5.1),
        // 8.2 against 8. The pairs settle, and sorting by mean gives 0 to 3.
        int[] expected = { 3, 0, 2, 1, 0, 2, 1, 3 };

        Assert.Equal(expected, KMeans.KMeans.Cluster(rows, 4));
        // Labels come from the sorted means, not from the row order, so reversing the rows only
        // reverses the result.
        Assert.Equal(expected.Reverse(), KMeans.KMeans.Cluster(rows.Reverse().ToArray(), 4));
    }
}
