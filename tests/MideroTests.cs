/*
 * Runs ImageLineDetector on a drawn page and checks the stave.dat it writes. It also tests
 * ext_ming, angcheck, skewcheck and set_cand on hand-made inputs. Parallel runs are turned off for
 * the whole assembly because tests here change Environment.CurrentDirectory, which the whole
 * process shares.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using garsalio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class MideroTests
{
    [Fact]
    public void FindsEveryStaffLineOnADrawnPage()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "midero-test")).FullName;
        string cwd = Environment.CurrentDirectory;
        int[] tops = { 80, 220, 360 };
        Page.Draw(Path.Combine(dir, "page.bmp"), 800, 500, tops, 2, 12, 1);
        try
        {
            Environment.CurrentDirectory = dir;
            // The file name is relative and run_action writes stave.dat into the working folder,
            // so the call runs inside the temporary folder.
            new ImageLineDetector().RunFromFile((sbyte*)Marshal.StringToHGlobalAnsi("page.bmp"));
        }
        finally { Environment.CurrentDirectory = cwd; }

        XElement stave = XElement.Load(Path.Combine(dir, "stave.dat"));
        XElement info = stave.Element("staveinfo");
        Assert.Equal("3", (string)info.Element("stnum"));
        Assert.Equal("2", (string)info.Element("linewidth"));
        Assert.Equal("12", (string)info.Element("lineintv"));
        var data = stave.Elements("data").ToList();
        // Each staff gives stdiv + 1 data rows, j from 0 to stdiv. The first is at x 0 and the
        // last at the right edge, 799, which is why data[stdiv] is staff 0's last row.
        Assert.Equal(3 * ((int)info.Element("stdiv") + 1), data.Count);
        Assert.Equal(0, (int)data[0].Element("x"));
        Assert.Equal(799, (int)data[(int)info.Element("stdiv")].Element("x"));
        foreach (XElement d in data)
        {
            int[] ys = d.Elements("y").Select(y => (int)y).ToArray();
            for (int l = 0; l < 5; l++)
                Assert.InRange(ys[l] - Page.Row(tops[(int)d.Element("i")], l, 12, 1, (int)d.Element("x")), -0.5, 1.5);
        }
    }

    [Fact]
    public void ExtMingPicksTheFirstSmallest()
    {
        ImageLineDetector finder = new ImageLineDetector();
        double* ming = stackalloc double[3];
        // Each step moves the smallest cost: 1 at index 1, then 0.5 at index 2. Last, 0.5 sits at
        // both 0 and 2, where index 0 wins the tie.
        ming[0] = 3; ming[1] = 1; ming[2] = 2;
        Assert.Equal(1, finder.ext_ming(ming));
        ming[2] = 0.5;
        Assert.Equal(2, finder.ext_ming(ming));
        ming[0] = 0.5;
        Assert.Equal(0, finder.ext_ming(ming));
    }

    [Fact]
    public void AngcheckAndSkewcheckBoundTheSlope()
    {
        ImageLineDetector finder = new ImageLineDetector();
        Assert.True(finder.angcheck(0, 0, 100, 5, 3));          // 2.9 degrees
        Assert.True(finder.angcheck(100, 5, 0, 0, 3));          // the same leftwards
        Assert.False(finder.angcheck(0, 0, 100, 6, 3));         // 3.4 degrees
        Assert.False(finder.angcheck(0, 0, 100, -6, 3));
        Assert.False(finder.angcheck(5, 0, 5, 1, 90));          // vertical

        // An avg of 0.1 is a slope of about 5.7 degrees. With sang 1 the window is roughly 4.7 to
        // 6.7 degrees.
        Assert.True(finder.skewcheck(0, 0, 100, 11, 0.1, 1));   // 6.3 against 5.7 degrees
        Assert.False(finder.skewcheck(0, 0, 100, 13, 0.1, 1));  // 7.4 degrees
        Assert.False(finder.skewcheck(0, 0, 100, 0, 0.1, 1));   // level against a slope
        Assert.False(finder.skewcheck(5, 0, 5, 1, 0, 90));      // vertical
    }

    [Fact]
    public void SetCandWalksBothListsFromTheFirstToTheLastNode()
    {
        ylinks* a = stackalloc ylinks[3];
        ylinks* b = stackalloc ylinks[4];
        for (int i = 0; i < 3; i++) { a[i].y = 10 * i; a[i].next = i < 2 ? &a[i + 1] : null; }
        for (int i = 0; i < 4; i++) { b[i].y = 10 * i + 1; b[i].next = i < 3 ? &b[i + 1] : null; }
        ylinks** yp = stackalloc ylinks*[4];
        // yp[0] and yp[2] span all of a, while yp[1] and yp[3] pick only b[1] and b[2]. So c2 is
        // 2, and b[0] and b[3] are left out.
        yp[0] = &a[0]; yp[2] = &a[2]; yp[1] = &b[1]; yp[3] = &b[2];
        ylinks** y1 = stackalloc ylinks*[4];
        // set_cand writes from index 1, so each array needs a spare slot 0 beyond the nodes it
        // will hold.
        ylinks** y2 = stackalloc ylinks*[5];
        int c1, c2;

        new ImageLineDetector().set_cand(0, 1, yp, y1, y2, &c1, &c2);

        Assert.Equal(3, c1);
        Assert.Equal(2, c2);
        Assert.Equal(new[] { 0, 10, 20 }, new[] { y1[1]->y, y1[2]->y, y1[3]->y });
        Assert.Equal(new[] { 11, 21 }, new[] { y2[1]->y, y2[2]->y });
    }
}
