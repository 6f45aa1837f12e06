/*
 * The page and candidate types of ImageLineDetector, the reading of the page from an image file
 * (one byte a pixel, 1 for black) and run_action, the staff search on it.
 */
using System;

namespace garsalio
{
    /* a candidate row on a vertical scan line */
    public unsafe struct ylinks
    {
        public int y;
        public ylinks* next;
    }

    /* a page, one byte a pixel, 1 for black; allocated with malloc */
    public unsafe struct Image
    {
        public int width;
        public int height;
        public byte* imgdata;
    }

    public unsafe partial class ImageLineDetector
    {
        private Image* img;
        private bool front_count, end_count, chk_count, noma_count, del_count;

        public void
        __read(sbyte* filename)
        {
            System.Drawing.Bitmap bmp;
            System.Drawing.Imaging.BitmapData bd;
            byte* p;
            int x, y;

            bmp = new System.Drawing.Bitmap(new string(filename));
            img = (Image*)malloc((UIntPtr)sizeof(Image));
            img->width = bmp.Width;
            img->height = bmp.Height;
            img->imgdata = (byte*)malloc((UIntPtr)(img->width * img->height));

            bd = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            for (y = 0; y < img->height; y++)
            {
                p = (byte*)bd.Scan0 + y * bd.Stride;
                for (x = 0; x < img->width; x++, p += 3)
                    img->imgdata[y * img->width + x] = (byte)((p[0] + p[1] + p[2] < 384) ? 1 : 0);
            }
            bmp.UnlockBits(bd);
            bmp.Dispose();
        }

        public void
        run_action()
        {
            Free_Image(img);
        }
    }
}
