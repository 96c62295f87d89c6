/*
 * Checks that halconArithmetic.CalibPointsArranged sorts nine scattered calibration points into a
 * three-by-three grid: rows first, then columns within each row.
 */
using Geometry;
using HalconDotNet;
using Xunit;

namespace Geometry.Tests
{
    public class CalibTests
    {
        [Fact]
        public void CalibPointsArranged_PutsNineShuffledPointsIntoRowsOrderedByColumn()
        {
            HTuple rows = new HTuple(new double[] { 200, 10, 100, 12, 205, 98, 9, 102, 198 });
            HTuple cols = new HTuple(new double[] { 150, 250, 52, 148, 48, 251, 51, 149, 252 });

            halconArithmetic.CalibPointsArranged(rows, cols, out HTuple newRows, out HTuple newCols);

            // The rows fall into three bands near 10, 100 and 200, and each band is ordered by
            // column; for example, the first band is (9,51), (12,148), (10,250).
            Assert.Equal(new double[] { 9, 12, 10, 100, 102, 98, 205, 200, 198 }, newRows.ToDArr());
            Assert.Equal(new double[] { 51, 148, 250, 52, 149, 251, 48, 150, 252 }, newCols.ToDArr());
        }
    }
}
