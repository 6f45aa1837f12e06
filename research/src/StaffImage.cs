/*
 * Wraps one image as a source bitmap plus a working copy, tempBitmap, used by the pixel accessors,
 * drawLine and save24bmp. Loading is done either by readFile, which fills img and bitmap from a
 * file, or by readBitmap, which clones a given bitmap. toBinarization rebuilds tempBitmap as black
 * and white from img. The Ex accessors touch tempBitmap's raw memory and work only between
 * bitmapBeginAccessEx and bitmapEndAccessEx, which drawLine calls itself.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;

namespace research
{
    class StaffImage : Form1
    {
        //保持クラス
        private int width;          //画像の横の長さ
        private int height;         //画像の縦の長さ

        private Image img;          //Imageクラス型
        private Bitmap bitmap;      //Bitmapクラス型
        public Bitmap tempBitmap;     //Bitmap処理に必要なBitmapクラス型

        private BitmapData bitmapDT;    //テンプレート用
        private BitmapData bitmapLap;   //二値化用

        /// <summary>
        /// Setters discard the value; width and height change only when readFile or readBitmap
        /// loads an image.
        /// </summary>
        public int Width
        {
            get { return width; }
            set { }
        }
        public int Height
        {
            get { return height; }
            set { }
        }

        /// <summary>
        /// 指定したパスのファイルの取得
        /// </summary>
        /// <param name="strFilePath">読み込むファイルのフルパス</param>
        public void readFile(string strFilePath)
        {
            // tempBitmap is not set here, so after a file load toBinarization is what produces a
            // working bitmap.
            FileStream ef = File.OpenRead(strFilePath);
            img = Image.FromStream(ef, false, false);

            //画像情報の格納
            bitmap = (Bitmap)img;     //Bitmapに変換
            height = bitmap.Height;
            width = bitmap.Width;
        }

        public void readBitmap(Bitmap obitmap)
        {
            // Keeps a reference to the given bitmap as the source and works on a clone, so drawing
            // on tempBitmap leaves the caller's bitmap unchanged.
            bitmap = obitmap;
            tempBitmap = (Bitmap)bitmap.Clone();

            height = tempBitmap.Height;
            width = tempBitmap.Width;
        }

        /// <summary>
        /// 二値化を行う
        /// </summary>
        /// <param name="iThreshould">与えられた閾値</param>
        public unsafe Bitmap toBinarization(int iThreshould)
        {
            tempBitmap = null;
            bitmap = null;
            try
            {
                // Reads from img, so this needs a prior readFile; a bitmap supplied through
                // readBitmap is not used.
                bitmap = (Bitmap)img;     //Bitmapにキャスト
            }
            catch (Exception e)
            {
                MessageBox.Show("エラー\n" + e.Message, "ERROR");
            }

            int tmpL; //変わる数

            tmpL = bitmap.Width;

            int tmpH;
            tmpH = bitmap.Height;

            tempBitmap = new Bitmap(tmpL, tmpH, PixelFormat.Format32bppRgb);      //tempBitmap宣言（32*width　1ビット描画画像)

            try
            {
                // Locked as 32-bit ARGB, so each pixel is 4 bytes in B, G, R, A order and rows are
                // Stride bytes apart; if locking fails, the unconverted source is returned.
                bitmapLap = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),    //bitmapLapにビットマップをロック
                                    ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }
            catch (Exception e)
            {
                MessageBox.Show("エラー" + e.Message, "ERROR");
                return bitmap;
            }

            int w, h;

            for (h = 0; h < tmpH; h++)
            {
                for (w = 0; w < tmpL; w++)
                {
                    byte* ptr = (byte*)bitmapLap.Scan0;
                    int idx = w * 4 + bitmapLap.Stride * h;
                    byte b = ptr[idx], g = ptr[idx + 1], r = ptr[idx + 2];

                    // Luma weights are 0.3, 0.59 and 0.11, and white needs Y strictly above the
                    // threshold; e.g. grey 128 with threshold 128 gives Y = 128 and becomes black.
                    double Y = 0.3 * r + 0.59 * g + 0.11 * b;

                    if (Y > iThreshould)
                        tempBitmap.SetPixel(w, h, Color.White);
                    else
                        tempBitmap.SetPixel(w, h, Color.Black);

                }
            }
            bitmap.UnlockBits(bitmapLap);  //bitmapのロックを解除
            bitmapLap = null;              //bitmapLapをnullにする

            return tempBitmap;

        }

        public unsafe Color getPixelEx(int x, int y)
        {
            // Reads the memory locked by bitmapBeginAccessEx with no bounds check, so x and y must
            // lie inside the image; alpha is ignored and the result is opaque.
            byte* ptr = (byte*)bitmapDT.Scan0;

            int idx = x * 4 + bitmapDT.Stride * y;

            byte b = ptr[idx], g = ptr[idx + 1], r = ptr[idx + 2];

            return Color.FromArgb(r, g, b);
        }

        public Color getPixel(int x, int y)
        {
            // GetPixel and SetPixel fail while the bitmap is locked, so these must not run between
            // bitmapBeginAccessEx and bitmapEndAccessEx.
            return tempBitmap.GetPixel(x, y);
        }

        public void setPixel(int x, int y, Color col)
        {
            tempBitmap.SetPixel(x, y, col);
        }

        public unsafe void setPixelEx(int x, int y, Color col)
        {
            // Writes blue, green and red in place and leaves the alpha byte as it was; same lock
            // and bounds rules as getPixelEx.
            byte* ptr = (byte*)bitmapDT.Scan0;

            int idx = x * 4 + bitmapDT.Stride * y;

            //各ピクセルに指定された色を代入する
            ptr[idx] = col.B;
            ptr[idx + 1] = col.G;
            ptr[idx + 2] = col.R;
        }

        public void bitmapBeginAccessEx()
        {
            // Each call must be matched by bitmapEndAccessEx before another lock or any GetPixel
            // or SetPixel on tempBitmap.
            bitmapDT = tempBitmap.LockBits(new Rectangle(0, 0, tempBitmap.Width, tempBitmap.Height),
                            ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
        }

        public void bitmapEndAccessEx()
        {
            tempBitmap.UnlockBits(bitmapDT);
        }

        public void save24bmp(string filename)
        {

            Color col;

            // Copies the working bitmap into a 24-bit image of the stored size, dropping alpha,
            // then writes it as BMP.
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);    //一時保存用のBitmap

            //ピクセルの取得と書込み
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    col = getPixel(x, y);
                    bmp.SetPixel(x, y, col);
                }
            }
            bmp.Save(filename, ImageFormat.Bmp);
            bmp.Dispose();

        }

        public bool isAlotOfBlack(int x, int y, int iWidth)
        {
            // Measures the vertical run of pixels with red 0 through (x, y) under the Ex lock and
            // returns false when it exceeds iWidth + 1; both loops count (x, y), hence the
            // subtraction. E.g. dark rows y − 2 to y + 3 give 3 + 4 − 1 = 6, above 4 for iWidth 3.
            bool bJudge = true;
            int iBlackCount = 0;
            int yTemp = y;
            //上半分のyからループを始める
            while (true)
            {
                Color col = getPixelEx(x, yTemp);
                if (col.R != 0)//白色
                    break;
                iBlackCount++;
                yTemp -= 1;
                if (yTemp < 0)
                    break;
            }

            //下半分のyからループを始める
            yTemp = y;
            while (getPixelEx(x, yTemp).R == 0)
            {
                iBlackCount++;
                yTemp++;
                if (yTemp >= height)
                    break;
            }

            iBlackCount--;

            if (iBlackCount > iWidth + 1)
                bJudge = false;
            else
                bJudge = true;

            return bJudge;
        }

        public void drawLine(int x1, int y1, int x2, int y2, Color col,int iWidth)
        {
            // Takes the raw lock itself, so the caller must not already hold it.
            bitmapBeginAccessEx();

            int xd = x2 - x1;

            if (xd != 0)
            {
                // The band is shifted up by half the width and iWidth + 1 rows are painted; e.g.
                // iWidth 3 covers one row above the line to two below.
                int iH = iWidth / 2;
                y1 -= iH;
                y2 -= iH;
                double a = (double)(y2 - y1) / xd;
                // Only left-to-right lines are painted, and columns whose dark run is thicker than
                // iWidth + 1 are skipped, so the band lands only on thin runs or light pixels.
                if (x1 < x2)
                {
                    for (int x = x1; x <= x2; x++)
                    {
                        a = (double)(y2 - y1) / xd;
                        int y = (int)(y1 + a * (x - x1));
                        if (isAlotOfBlack(x, Math.Max(y, 0), iWidth) == false)
                            continue;
                        for (int i = 0; i <= iWidth; i++)
                            if (y + i >= 0 && y + i < height)
                                setPixelEx(x, y + i, col);
                    }
                }

                bitmapEndAccessEx();
                return;
            }
            else if (y1 < y2)
            {
                for (int y = y1; y <= y2; y++)
                {
                    setPixelEx(x1, y, col);
                }
            }
            else if (y1 > y2)
            {
                for (int y = y1; y >= y2; y--)
                {
                    setPixelEx(x1, y, col);
                }
            }
            else
            {
                setPixelEx(x1, y1, col);
            }
            bitmapEndAccessEx();
        }
        public Image getImage()
        {
            return img;
        }

        /// <summary>
        /// Returns the working bitmap itself, so drawing on the result changes this image.
        /// </summary>
        public Bitmap toBitmap()
        {
            return tempBitmap;
        }

        public Bitmap toOriginalBitmap()
        {
            return bitmap;
        }


    }
}
