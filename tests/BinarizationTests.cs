/*
 * Writes a two-pixel PNG, one grey of 90 and one of 170, and opens it through StaffImage.
 * Binarising at 128 must turn the dark pixel black and the light one white, and toBitmap must hand
 * back the same Bitmap object.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using research;
using Xunit;

public class BinarizationTests
{
    [Fact]
    public void OpenedImageTurnsBlackAndWhiteAtTheThreshold()
    {
        string path = Path.Combine(Path.GetTempPath(), "binarization.png");
        using (Bitmap page = new Bitmap(2, 1))
        {
            page.SetPixel(0, 0, Color.FromArgb(90, 90, 90));
            page.SetPixel(1, 0, Color.FromArgb(170, 170, 170));
            page.Save(path, ImageFormat.Png);
        }

        StaffImage image = new StaffImage();
        image.readFile(path);
        Bitmap bw = image.toBinarization(128);

        Assert.Equal(Color.Black.ToArgb(), bw.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.White.ToArgb(), bw.GetPixel(1, 0).ToArgb());
        Assert.Same(bw, image.toBitmap());
    }
}
