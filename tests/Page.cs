using System.Drawing;
using System.Drawing.Imaging;

// Draws a page of staves for the tests: five lines of width lw, sp apart, rising 1 px in every
// 200 / rise, with note heads and stems crossing them, and bar lines at a third and two thirds of
// the width. Line l of staff top t has its first row at t + l * sp - x * rise / 200.
static class Page
{
    public static int Row(int top, int l, int sp, int rise, int x) { return top + l * sp - x * rise / 200; }

    public static void Draw(string path, int w, int h, int[] tops, int lw, int sp, int rise)
    {
        using (Bitmap page = new Bitmap(w, h))
        using (Graphics g = Graphics.FromImage(page))
        {
            g.Clear(Color.White);
            foreach (int t in tops)
            {
                for (int l = 0; l < 5; l++)
                    for (int x = 0; x < w; x++)
                        g.FillRectangle(Brushes.Black, x, Row(t, l, sp, rise, x), 1, lw);
                for (int n = 0, x = 60; x < w - 40; n++, x += 70)
                {
                    int y = Row(t, 0, sp, rise, x) + n % 9 * sp / 2;
                    g.FillEllipse(Brushes.Black, x - sp / 2 - 2, y - sp / 2, sp + 4, sp);
                    g.FillRectangle(Brushes.Black, x + sp / 2, y - 3 * sp, 2, 3 * sp);
                }
                foreach (int x in new[] { w / 3, 2 * w / 3 })
                    g.FillRectangle(Brushes.Black, x, Row(t, 0, sp, rise, x), 2, 4 * sp + lw);
            }
            page.Save(path, ImageFormat.Bmp);
        }
    }
}
