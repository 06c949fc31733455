using System;
using System.Linq;

namespace KMeans
{
    public static class KMeans
    {
        /// <summary>
        /// Groups the rows in numClusters clusters by k-means (Euclidean distance, Lloyd's iterations until
        /// no row changes cluster) and returns each row's cluster. The clusters are numbered in ascending
        /// order of their means, by the sum of a mean's figures: 0 is the calmest.
        /// </summary>
        public static int[] Cluster(double[][] data, int numClusters)
        {
            // Fixed start: the row of smallest sum, then each time the row farthest from the means chosen.
            double[][] means = new double[numClusters][];
            means[0] = data.OrderBy(row => row.Sum()).First();
            for (int c = 1; c < numClusters; c++)
                means[c] = data.OrderByDescending(row => means.Take(c).Min(mean => Distance(row, mean))).First();

            int[] clustering = Enumerable.Repeat(-1, data.Length).ToArray();
            bool changed = true;
            while (changed)
            {
                changed = false;
                for (int i = 0; i < data.Length; i++)
                {
                    int nearest = Enumerable.Range(0, numClusters).OrderBy(c => Distance(data[i], means[c])).First();
                    changed |= nearest != clustering[i];
                    clustering[i] = nearest;
                }
                for (int c = 0; c < numClusters; c++)
                {
                    // An empty cluster keeps its mean.
                    double[][] members = data.Where((row, i) => clustering[i] == c).ToArray();
                    if (members.Length > 0)
                        means[c] = Enumerable.Range(0, data[0].Length).Select(f => members.Average(row => row[f])).ToArray();
                }
            }

            int[] byMean = Enumerable.Range(0, numClusters).OrderBy(c => means[c].Sum()).ToArray();
            return clustering.Select(c => Array.IndexOf(byMean, c)).ToArray();
        }

        private static double Distance(double[] a, double[] b)
        {
            return Math.Sqrt(a.Zip(b, (x, y) => (x - y) * (x - y)).Sum());
        }
    }
}
