using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using research;
using Xunit;

public class DeleteStaffTests
{
    [Fact]
    public void RemovesTheStaffLinesOfStaveDatAndKeepsTheStem()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "deletestaff-test")).FullName;
        using (Bitmap page = new Bitmap(100, 34))
        using (Graphics g = Graphics.FromImage(page))
        {
            g.Clear(Color.White);
            for (int l = 0; l < 5; l++)
                g.FillRectangle(Brushes.Black, 0, 8 * l, 100, 2);
            g.FillRectangle(Brushes.Black, 50, 0, 2, 34);
            page.Save(Path.Combine(dir, "page.png"), ImageFormat.Png);
        }
        // Gives the first row of each of the five lines, matching the rectangles drawn at rows 0,
        // 8, 16, 24 and 32.
        string ys = "<y>0</y><y>8</y><y>16</y><y>24</y><y>32</y>";
        File.WriteAllText(Path.Combine(dir, "stave.dat"), "<stave>" +
            "<staveinfo><stnum>1</stnum><stdiv>2</stdiv><stvn>5</stvn><linewidth>2</linewidth><lineintv>8</lineintv></staveinfo>" +
            "<data><i>0</i><j>0</j><x>0</x>" + ys + "</data><data><i>0</i><j>1</j><x>50</x>" + ys + "</data>" +
            "<data><i>0</i><j>2</j><x>99</x>" + ys + "</data></stave>");
        StaffImage original = new StaffImage();
        original.readFile(Path.Combine(dir, "page.png"));
        original.toBinarization(128);

        DeleteStaff q2 = new DeleteStaff(original, Path.Combine(dir, "stave.dat"));
        q2.run();

        Bitmap result = q2.toBitmap();
        for (int l = 0; l < 5; l++)
        {
            Assert.Equal(Color.White.ToArgb(), result.GetPixel(20, 8 * l).ToArgb());
            Assert.Equal(Color.White.ToArgb(), result.GetPixel(80, 1 + 8 * l).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), result.GetPixel(50, 8 * l).ToArgb());
        }
        Assert.Equal("1", ((DataTable)q2.dataGridView1.DataSource).Rows[0]["stnum"]);
    }
}
