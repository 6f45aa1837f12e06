/*
 * Drives Form1's staff search by reflection on two drawn pages in turn with the same form, so the
 * second page's checks also catch values left over from the first. AssertSearched checks the found
 * black run length, that the candidate rows of each scan column lie on drawn lines, and that the
 * DP links between neighbouring columns follow the lines' slope. It also checks the blue and light
 * green marks of the DP picture and the staff count in the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using research;
using Xunit;

public class FindStaffTests
{
    // Opens the page as 参照(S) does and presses 五線抽出.
    static void OpenAndFindStaff(Form1 form, string page)
    {
        form.openFileDialog1.FileName = page;
        // Both methods are private, so they are invoked by name; the dialog is never shown, only
        // its FileName is set.
        typeof(Form1).GetMethod("binarization", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        typeof(Form1).GetMethod("btnFindStaff_Click", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(form, new object[] { null, EventArgs.Empty });
    }

    static void AssertSearched(Form1 form, int[] tops, int lw, int sp, int rise, int staves)
    {
        // A row counts as on a line within 4 rows of a line's middle row, its first row plus half
        // the width. For example, top 110, l 1, sp 12, rise 20, x 100: first row 110 + 12 - 10 =
        // 112, middle 113, so 109 to 117 pass.
        Func<int, int, bool> onLine = (x, y) => tops.Any(t => Enumerable.Range(0, 5).Any(l => Math.Abs(y - Page.Row(t, l, sp, rise, x) - lw / 2) <= 4));
        Assert.True(_GlobalConst.dwBlackLen >= lw);
        // Pk[k] holds the candidate rows of the column at iVerticalCandidateAry[k - 1], so Pk[0]
        // is left out. At least three rows per staff and column are required in all.
        Assert.True(_GlobalConst.Pk.Skip(1).Sum(p => p.Count) >= _GlobalConst.iScdiv * staves * 3);
        for (int k = 1; k < _GlobalConst.Pk.Count; k++)
            Assert.All(_GlobalConst.Pk[k], y => Assert.True(onLine((int)_GlobalConst.iVerticalCandidateAry[k - 1], y)));
        // in every column DP links two or more lines of each staff, each along its line to the next column
        for (int i = 0; i < _GlobalConst.iCandidatePoint.Count; i++)
        {
            int x = (int)_GlobalConst.iVerticalCandidateAry[i], x2 = (int)_GlobalConst.iVerticalCandidateAry[i + 1];
            Assert.True(_GlobalConst.iCandidatePoint[i].Count >= staves * 2);
            for (int j = 0; j < _GlobalConst.iCandidatePoint[i].Count; j++)
                Assert.InRange(_GlobalConst.Pk[i + 2][_GlobalConst.iCandidatePointNext[i][j]] - _GlobalConst.iCandidatePoint[i][j] + (x2 - x) * rise / 200.0, -2, 2);
        }
        Bitmap dp = (Bitmap)form.pctDP.Image;
        int blue = 0, green = 0;
        for (int x = 0; x < dp.Width; x++)
            for (int y = 0; y < dp.Height; y++)
            {
                Color c = dp.GetPixel(x, y);
                if (c.ToArgb() == Color.Blue.ToArgb()) blue++;
                if (c.ToArgb() == Color.LightGreen.ToArgb()) green++;
            }
        Assert.True(blue > 0 && green > 0);
        Assert.Equal(staves.ToString(), ((DataTable)form.dataGridView1.DataSource).Rows[0]["stnum"]);
    }

    [Fact]
    public void FindStaffRunsTheSearchAndDrawsTheDpMatchingTwice()
    {
        string bin = AppDomain.CurrentDomain.BaseDirectory, cwd = Environment.CurrentDirectory;
        string large = Path.Combine(bin, "large.bmp"), small = Path.Combine(bin, "small.bmp");
        Page.Draw(large, 800, 500, new[] { 110, 250, 390 }, 2, 12, 20);
        Page.Draw(small, 500, 250, new[] { 60, 160 }, 1, 10, 0);
        try
        {
            // Form1 runs with the build output folder as working folder, and finally restores the
            // old one for the tests that follow.
            Environment.CurrentDirectory = bin;
            Form1 form = new Form1();
            OpenAndFindStaff(form, large);
            AssertSearched(form, new[] { 110, 250, 390 }, 2, 12, 20, 3);
            OpenAndFindStaff(form, small);
            AssertSearched(form, new[] { 60, 160 }, 1, 10, 0, 2);
        }
        finally { Environment.CurrentDirectory = cwd; }
    }
}
