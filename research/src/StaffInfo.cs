/*
 * Works on a copy of a black-and-white score, where black means a red value of 0, in three steps
 * that calc must run in this order. do10Divides places the dividers. getBlackWhiteLength averages
 * run lengths along those dividers into dwBlackLen and dwWhiteLen. getCandidatePoints then records
 * in Pk the middle of each black run near dwBlackLen. Because the class derives from Form1, every
 * instance also builds a full form.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace research
{
    class StaffInfo : Form1
    {

        //五線認識用に拡張されたクラス
        //分割線を求める（MMAP）
        //分割線上の白黒を求める
        //候補点を求める
        //DPに向けて頂点を整理する
        //以上の拡張所属

        //公開用の変数の宣言
        public StaffImage img;

        public StaffInfo(StaffImage original)
        {
            img = new StaffImage();
            img.readBitmap(original.toBitmap());

        }

        public void calc()
        {
            do10Divides();

            getBlackWhiteLength();

            getCandidatePoints();
        }

        private void getCandidatePoints()
        {
            _GlobalConst.Pk.Clear();                       // 初期化
            _GlobalConst.iVerticalCandidateAry.Clear();

            if (_GlobalConst.iScdiv == 0)
                return;

            int w = img.Width;
            // The integer division happens before the conversion to double: a width of 1000 with
            // iScdiv 34 gives 1000/35 = 28, so lines fall at x = 28, 56, …, 952.
            double div = w / (_GlobalConst.iScdiv + 1);	// 区切り線の間隔(x座標)

            _GlobalConst.dwBaseWidth = div;		      // 絶対座標取っとく

            int k = 1;
            // At least one line is added; the loop stops after iScdiv lines or once the next x
            // would reach the width.
            do
            {
                _GlobalConst.iVerticalCandidateAry.Add((int)(k * div));
                k++;
            } while (k <= _GlobalConst.iScdiv && (int)(k * div) < w);

            int cnt = 0;
            int LineCount = 1;
            List<int> P = new List<int>();
            //default:0
            P.Add(-5000);

            // Entry 0 holds only -5000, so Pk[i] for i ≥ 1 belongs to the i-th line visited below.
            _GlobalConst.Pk.Add(P.ToList<int>());//五線検出の区切り線番号(垂直方向）
            P.Clear();

            Graphics gc = Graphics.FromImage(this.getBitmap());

            foreach (int x in _GlobalConst.iVerticalCandidateAry)                 //(1)
            {
                for (int y = 0; y < img.Height; y++)                        //(2)
                {
                    if (img.getPixel(x, y).R == 0)                     //黒画素                
                        cnt++;
                    else                                                //白画素
                    {
                        // With dwBlackLen 3.4 and iLad 2, runs of 2 to 5 pixels pass (1.4 ≤ cnt ≤
                        // 5.4).
                        if (cnt > 0         //True
                            && cnt >= _GlobalConst.dwBlackLen - _GlobalConst.iLad        //la足す引くLadまで，つまり平均的な黒の長さを基準に判断
                            && cnt <= _GlobalConst.dwBlackLen + _GlobalConst.iLad)
                        {
                            // The run covered rows y-cnt to y-1, so black rows 100..103 ended by
                            // white row 104 give cnt 4 and p = 102.
                            int p = y - cnt / 2;               //点を決定
                            P.Add(p);

                            //五線候補暫定描画
                            gc.DrawEllipse(Pens.Red, new Rectangle(x - 2, p - 2, 4, 4));
                        }
                        cnt = 0;            //白色が出たときにいったんリセット
                    }//if p
                }//for 2
                cnt = 0;
                _GlobalConst.Pk.Add(P.ToList<int>());               //更新,垂直方向の区切り線番号
                P.Clear();

                LineCount++;
            }//for 1
            gc.Dispose();
            gc = null;
        }

        //垂直方向の黒・白の長さを調べる
        //１０箇所の垂直区切り線上で黒・白の長さを調べ、平均値を取る
        private void getBlackWhiteLength()
        {
            // cnt totals the pixels of each colour and interval counts the runs of each colour,
            // except a black run at the very start. W,W,B,W,B,B gives 3 black in 2 runs and 3 white
            // in 2 runs, so both averages are 1.5. A colour with no counted run yields Infinity or NaN.
            int[] cnt = new int[2];   //{黒の長さ、白の長さ}
            int[] interval = new int[2];   //{黒の数、白の数}
            bool blackwhite = false;    //最初の１点は黒（前回が白はFALSE）

            foreach (int x in _GlobalConst.iVerticalDivideAry)  //10回繰り返す           (1)
            {
                for (int y = 0; y < img.Height; y++)            //全ての黒白画素を数える  (2)
                {
                    if (img.getPixel(x, y).R == 0)         //黒画素の時
                    {
                        cnt[0]++;

                        if (blackwhite == true)
                            interval[0]++;

                        blackwhite = false;
                    }
                    else
                    {
                        cnt[1]++;
                        if (blackwhite == false)
                            interval[1]++;

                        blackwhite = true;
                    }
                }
            }

            //平均値を求める
            _GlobalConst.dwBlackLen = (double)cnt[0] / interval[0];//黒の平均
            _GlobalConst.dwWhiteLen = (double)cnt[1] / interval[1];//白の平均

        }

        //垂直方向区切り線を求める
        private void do10Divides()
        {
            int w = img.Width;
            // This is also integer division: a width of 1000 with iVerticalDivide 10 gives spacing
            // 90, so x = 90 … 900.
            double div = (img.Width / (_GlobalConst.iVerticalDivide + 1));	// 区切り線の間隔（x座標）

            _GlobalConst.iVerticalDivideAry.Clear();
            int k = 1;                  //区切り線の数
            do
            {
                _GlobalConst.iVerticalDivideAry.Add((int)(k * div));

                for (int y = 0; y < img.Height; y++)                        //使われていない変数
                {
                }
                k++;
                // Caps the dividers at 10 whatever iVerticalDivide is; with 14 the spacing becomes
                // width/15, but only 10 lines are made.
                if (k > 10) return;
            } while ((int)(k * div) < img.Width);
        }


        public Bitmap getBitmap()
        {
            return img.toBitmap();
        }
    }
}
