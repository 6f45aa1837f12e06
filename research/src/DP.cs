/*
 * Runs a dynamic-programming match between neighbouring lists of candidate y positions in R.Pk,
 * with one cost table per pair of lists and their x positions taken from R.iVerticalCandidateAry.
 * calc builds the tables with InitializeReccrntAndCorrespond and fills each cell from its upper,
 * left and diagonal neighbours through getMin. getMin takes the diagonal cost from getD. getD
 * tests the segment's angle against the running predicted slope pr_ang and tests the share of dark
 * pixels along the segment, recording accepted branches in per-step buffers. After each step the
 * averaged angle becomes the prediction for the next step, and the collected branches are drawn
 * onto the working bitmap of the copied image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace research
{
    using R = research._GlobalConst;

    class DP:Form1
    {
        //クラス保持変数

        public StaffImage img;
        /// <summary>
        /// Mean angle in radians of the segments that met condition 1 in the previous step;
        /// getIsCondition1 and getD read it during the following step.
        /// </summary>
        public double pr_ang;                      //予測傾き
        /// <summary>
        /// Sum of the condition-1 angles for the step in progress; calc divides it by iHitNum and
        /// resets both at the end of each step.
        /// </summary>
        private double tempPr_ang;                     //予測傾きのテンポラリ
        private Logger pLog;                  //デバッグ用ログ
        public int iHitNum; 

        private bool isFirstCondition1;
        /// <summary>
        /// y values of start points whose branch was accepted in the current step; parallel to
        /// iCandidatePointNextBuf, which holds the matching index into the next column's R.Pk list.
        /// </summary>
        private List<int> iCandidatePointBuf;               //アドレスやなんやらを防止するためだけのリスト
        private List<int> iCandidatePointNextBuf;

        /// <summary>
        /// Index of the first non-empty table; only at this step is condition 1 judged against a
        /// fixed ±R.Pang window instead of around pr_ang.
        /// </summary>
        private int iFirstK;

        public DP(StaffImage original)
        {
            // readBitmap keeps the original's working bitmap as its source and clones it, and
            // every Graphics here draws on the clone returned by getBitmap, so the caller's image
            // is not marked.
            img = new StaffImage();     
            img.readBitmap(original.toBitmap());
            pr_ang = 0;
            iHitNum = 0;



            pLog = new Logger();
            pLog.startLog("dp.log");
            pLog.WriteLine("DPクラススタート");

            iCandidatePointBuf = new List<int>();
            iCandidatePointNextBuf = new List<int>();
            
            
            isFirstCondition1 = false;
        }

        ~DP()
        {
            pLog = null;
        }

        public Bitmap getBitmap()
        {
            return img.toBitmap();
        }


        //DPテーブルの初期化
        private  void InitializeReccrntAndCorrespond()
        {
            // Appends one table per neighbouring pair of R.Pk lists to R.iRecrrncD and
            // R.iCorrespondNum, with a row per entry of Pk[k] and a column per entry of Pk[k+1];
            // table k lands at index k only if these global lists start empty.
            List<int> tmp = new List<int>();
            tmp.Add(0);
            List<int> tmpCorrespond = new List<int>();
            tmpCorrespond.Add(R.NG); //エラー
            List<List<int>> recrrnc = new List<List<int>>();
            // Only the first pair gets the extra leading row [0] and a row 0 one element longer,
            // because tmp starts with one element and is cleared only after each row; e.g. with 2
            // and 3 entries in Pk[0] and Pk[1], table 0 has rows of 1, 4 and 3 zeros.
            recrrnc.Add(tmp.ToList());
            List<List<int>> correspondNum = new List<List<int>>();
            correspondNum.Add(tmpCorrespond.ToList());


            for (int k = 0; k < R.Pk.Count - 1; k++)
            {
                for (int i = 0; i < R.Pk[k].Count; i++)
                {
                    for (int j = 0; j < R.Pk[k + 1].Count; j++)
                    {
                        tmp.Add(0);
                        tmpCorrespond.Add(0);
                    }
                    recrrnc.Add(tmp.ToList());
                    correspondNum.Add(tmpCorrespond.ToList());
                    tmp.Clear();
                    tmpCorrespond.Clear();
                }
                // ToList copies the outer list before recrrnc is cleared; each row was already
                // copied when it was added.
                R.iRecrrncD.Add(recrrnc.ToList());            //DPテーブルにリストを追加
                R.iCorrespondNum.Add(correspondNum.ToList());
                // tmpCorrespond has just been cleared, so the entry appended here is empty
                // whenever Pk[k] has entries.
                R.iCandidateCorrespond.Add(tmpCorrespond.ToList());
                recrrnc.Clear();
                correspondNum.Clear();
            }

        }

        //DP 本番

        public void calc()
        {

            // Tables are rebuilt on each call and then filled in place; the indexing below takes
            // table k to sit at index k of R.iRecrrncD.
            InitializeReccrntAndCorrespond();


            iFirstK = 0;
            try
            {
                // Finds the first non-empty table from index 1 on; if none is found, iFirstK stays
                // 0 and the origin cell of table 0 is set instead.
                for (int i = 1; i < R.iRecrrncD.Count; i++)
                {
                    if (R.iRecrrncD[i].Count != 0)
                    {
                        iFirstK = i;
                        break;
                    }
                }

                R.iRecrrncD[iFirstK][0][0] = 0;

            }
            catch(OutOfMemoryException e)
            {
                MessageBox.Show("例外発生" + e.Message);
                return;
            }


            tempPr_ang = 0;

            // Receives the correspondence code from getMin for each interior cell.
            int rcp;

            //関数 小大小 の部分
            for (int k = 1; k < R.Pk.Count - 1; k++)
            {

                for (int i = 0; i < R.Pk[k].Count; i++)
                {
                    rcp = R.NG; //エラー

                    for (int j = 0; j < R.Pk[k + 1].Count; j++)
                    {
                        // Border cells cost one per step away from cell [0][0], which keeps its
                        // initial 0, so row i of column 0 gets i and column j of row 0 gets j.
                        // Interior cells go through getMin, whose getD call also updates the angle
                        // sums and branch buffers.
                        if (j == 0 && i >= 1)
                        {
                            R.iRecrrncD[k][i][0] = R.iRecrrncD[k][i - 1][0] + 1;      //右方向からの圧力
                            continue;
                        }
                        else if (i == 0 && j >= 1)
                        {
                            R.iRecrrncD[k][0][j] = R.iRecrrncD[k][0][j - 1] + 1;      //下方向からの圧力
                            continue;
                        }
                        else if (i >= 1 && j >= 1)
                        {
                            R.iRecrrncD[k][i][j] = getMin(k, i, j, ref rcp);    //それ以外
                            R.iCorrespondNum[k][i][j] = rcp;
                        }
                    }
                }

                // The mean over this step's condition-1 hits becomes the prediction for step k +
                // 1, falling back to 0 (horizontal) with no hits; e.g. hits at 0.02 and 0.04 rad
                // give pr_ang 0.03.
                if(iHitNum != 0)
                    pr_ang = tempPr_ang / iHitNum;
                else
                {
                    pr_ang = 0;
                }
                pLog.WriteLine("■pr_ang={0} tmpPr_ang={1} ihitNum={2}", pr_ang, tempPr_ang, iHitNum);
                tempPr_ang = 0;
                iHitNum = 0;
                // Snapshots of both buffers are stored per step before they are emptied, so entry
                // n of R.iCandidatePoint belongs to step n + 1 when that list started empty.
                R.iCandidatePoint.Add(iCandidatePointBuf.ToList());
                R.iCandidatePointNext.Add(iCandidatePointNextBuf.ToList());

                for (int removeCount = iCandidatePointBuf.Count; removeCount > 0; removeCount--)
                {
                    iCandidatePointBuf.RemoveAt(0);
                    iCandidatePointNextBuf.RemoveAt(0);
                }
            }

            //次DPの引数の候補のを描画

            Graphics g = Graphics.FromImage(getBitmap());

            // Each stored branch is drawn as a 5×5 blue circle whose box ends at its start point,
            // plus a light green line to the chosen next point. Step n spans x from
            // iVerticalCandidateAry[n] to [n + 1] and y list Pk[n + 2], matching the k − 1, k and
            // k + 1 indices in getD.
            for (int i = 0; i < R.iCandidatePoint.Count; i++)
            {
                for (int j = 0; j < R.iCandidatePoint[i].Count; j++)
                {
                    g.DrawEllipse(Pens.Blue, (int)R.iVerticalCandidateAry[i] - 5, R.iCandidatePoint[i][j] - 5, 5, 5);

                    g.DrawLine(Pens.LightGreen, (int)R.iVerticalCandidateAry[i], R.iCandidatePoint[i][j], (int)R.iVerticalCandidateAry[i + 1], R.Pk[i + 2][R.iCandidatePointNext[i][j]]);
                }
            }

            g.Dispose();
            g = null;


        }

        public void interPolation()
        {


        }

        private void makeDraw()
        {
            // Scans each step's table for its smallest cost; min is reset per step but not per
            // row, so a row reads a correspondence only when it holds a value below every earlier
            // row's cells.
            Graphics gf = Graphics.FromImage(getBitmap());
            //descを引数でもらうのではなく、探したほうが早い

            int corNum1, descNum = 1999;
            bool isHitCond1 = false;

            int min;

            for (int k = 1; k < R.Pk.Count - 1; k++)
            {
                min = int.MaxValue;
                descNum = 1999;
                for (int i = 0; i < R.Pk[k].Count; i++)
                {
                    isHitCond1 = false;
                    for (int j = 0; j < R.Pk[k + 1].Count; j++)
                    {

                        if (min > R.iRecrrncD[k][i][j])
                        {
                            min = R.iRecrrncD[k][i][j];
                            descNum = j;
                            isHitCond1 = true;
                        }
                    }
                    if (isHitCond1)
                    {
                        corNum1 = R.iCorrespondNum[k][i][descNum];
                    }
                }

            }
            gf.Dispose();
            gf = null;
        }

        private static int minimum(params int[] nums)
        {
            // Returns the smallest argument, or 0 when none are given.
            int ret = nums.Length > 0 ? nums[0] : 0;

            foreach (int i in nums)
            {
                ret = Math.Min(i, ret);
            }

            return ret;
        }
        private int getMin(int k, int i, int j, ref int iCorrespond)
        {
            int ret;

            // a is the diagonal move, priced by getD at 0 or 2, while b and c are the vertical and
            // horizontal moves at a flat 1.
            int a = R.iRecrrncD[k][i - 1][j - 1] + this.getD(k, i, j);
            int b = R.iRecrrncD[k][i - 1][j] + 1;
            int c = R.iRecrrncD[k][i][j - 1] + 1;

            ret = 1000;
            // A tie counts as diagonal, since the minimum then equals a. E.g. neighbours 3, 3, 5
            // with getD 0 give a = 3, b = 4, c = 6 and code 2; with getD 2, a = 5 loses to b = 4
            // and the code is R.NG.
            if (minimum(new[] { a, b, c }) != a)
                iCorrespond = R.NG; //エラー
            else
                iCorrespond = 2;

            ret = minimum(new[] { a, b, c });



            return ret;
        }


        private bool getIsCondition1(int k, int i, int j)
        {
            // At the first step the segment must lie within ±R.Pang of horizontal, and later
            // within ±R.Sang of the previous mean; e.g. pr_ang 0.1 and Sang 0.05 accept 0.05 to
            // 0.15 rad. Each hit adds its angle to tempPr_ang and counts in iHitNum.
            bool retuFlag = false;
            double iangleTemp = getAngle(k, i, j);
            if (k == iFirstK)
            {
                if (iangleTemp >= -R.Pang && iangleTemp <= R.Pang)
                {
                    retuFlag = true;
                    tempPr_ang += iangleTemp;
                    iHitNum++;
                    isFirstCondition1 = true;
                }
                else
                {
                    retuFlag = false;
                }
            }
            else
            {
                pLog.WriteLine("〇if前ANGLE={0} pr_ang={1} Sang={2}",iangleTemp, pr_ang, R.Sang);
               
                if (iangleTemp >= pr_ang - R.Sang && iangleTemp <= pr_ang + R.Sang)
                {
                    pLog.WriteLine("○if内ANGLE={0}", iangleTemp);
                    retuFlag = true;
                    tempPr_ang += iangleTemp;
                    iHitNum++;

                    pLog.WriteLine("♪tempPt_ang = {0} angle = {1}",tempPr_ang, iangleTemp);
                    
                }
                else
                {
                    retuFlag = false;
                }
            }

            pLog.WriteLine("☆ temp = {0}", tempPr_ang);
            return retuFlag;
        }

        private int getD(int k, int i, int j)
        {
            // Diagonal cost for getMin: 0 when both the angle test and the darkness test pass,
            // otherwise 2.
            int ret = int.MaxValue;

            bool isHitCondition1 = false;
            bool isHitCondition2 = false;

            isHitCondition1 = getIsCondition1(k,i,j); //条件1の判定

            

            Graphics g = Graphics.FromImage(getBitmap());

            //条件2を満たすための,求めた傾きを基準にした半直線が黒を通るか
            double dwAngCondition2 = (double)(R.Pk[k + 1][j] - R.Pk[k][i]) / ((int)R.iVerticalCandidateAry[k] - (int)R.iVerticalCandidateAry[k - 1]);
            int y;
            int count = 0;
            int black = 0;
            // Walks from Pk[k][i] at column k − 1 toward Pk[k+1][j] at column k, sampling one
            // truncated y per x, excluding the end column and skipping points outside the image.
            // E.g. 100 to 120 over x 50 to 90 gives slope 0.5 and y 105 at x 60.
            for (int x = (int)R.iVerticalCandidateAry[k - 1]; x < (int)R.iVerticalCandidateAry[k]; x++)
            {

                y = (int)(R.Pk[k][i] + dwAngCondition2 * (x - (int)R.iVerticalCandidateAry[k - 1]));

                if (x < 0 || x >= img.Width || y < 0 || y >= img.Height)
                    continue;

                checkBlack(x, y, ref count, ref black);
            }

            // With no sample inside the image, black is 0 and dividing by int.MinValue gives zero
            // rather than NaN, so condition 2 then holds only if R.Brate is not above zero.
            if (count == 0)
                count = int.MinValue;

            double dwScore = (double)black / count;

            // Condition 2 needs at least the fraction R.Brate of samples to be dark, where
            // checkBlack treats a pixel as dark if it or a vertical neighbour is.
            if (dwScore >= R.Brate)
                isHitCondition2 = true;

            //枝の描画
            if (isHitCondition2)
            {
                pLog.WriteLine("k-1={0}, i={1}, pk[k-1][i]={2}, pk[k+1][j]={3}", k - 1, i, R.Pk[k][i], R.Pk[k + 1][j]);

                // dw is where the line reaches column k, Pk[k+1][j] up to rounding, and
                // getNearPoint maps it back to the nearest index o in Pk[k+1].
                double dw = R.Pk[k][i] + dwAngCondition2 * ((int)R.iVerticalCandidateAry[k] - (int)R.iVerticalCandidateAry[k - 1]);
                int o = getNearPoint(dw , k);

                double angle = getAngle(k, i, o);
                // A branch is kept only if its angle is within ±R.Pang of pr_ang and no branch
                // from the same start y was kept earlier in this step, so each start point adds at
                // most one branch per step.
                if (angle >= (pr_ang - R.Pang) && angle <= (pr_ang + R.Pang))
                {
                    if (iCandidatePointBuf.Contains(R.Pk[k][i]) == false)
                    {
                        iCandidatePointBuf.Add(R.Pk[k][i]);
                        iCandidatePointNextBuf.Add(o);
                        g.DrawLine(Pens.Red, (int)R.iVerticalCandidateAry[k - 1], R.Pk[k][i], (int)R.iVerticalCandidateAry[k], R.Pk[k + 1][o]);
                    }


                }
            }

            //コストの決定
            if ((isHitCondition1) && (isHitCondition2) != false)
            {
                pLog.WriteLine("㌔\t");
                ret = 0;
            }
            else
                ret = 2;

            g.Dispose();
            g = null;
            return ret;

        }

        private int getNearPoint(double dwPoint ,int k)
        {
            // Returns the index in Pk[k+1] whose value is closest to the truncated dwPoint,
            // keeping the first on ties, or 1 if the list is empty. E.g. values 40, 80, 130 and
            // 100.7 give distances 60, 20, 30 and index 1.
            int rtn = 1;
            int min = int.MaxValue;
            int sub = int.MaxValue;

            for (int i = 0; i < R.Pk[k + 1].Count; i++)
            {
                sub = Math.Abs(R.Pk[k + 1][i] - (int)dwPoint);
                if (sub < min)
                {
                    min = sub;
                    rtn = i;
                }
            }

            return rtn;
        }

        private void checkBlack(int x, int y, ref int iTotalCount, ref int iBlackPixcel)
        {
            // Counts one sample per call and one dark hit when green is 0 at (x, y) or directly
            // above or below it; at the top and bottom rows only the neighbour inside the image is
            // read.
            bool isExit = false;

            if (y == 0)
            {
                Color col = img.getPixel(x, y);
                if (col.G == 0)
                    isExit = true;
                col = img.getPixel(x, y + 1);
                if (col.G == 0)
                    isExit = true;
            }
            else
            {
                if (y == img.Height - 1)
                {
                    Color col = img.getPixel(x, y - 1);
                    if (col.G == 0)
                        isExit = true;
                    col = img.getPixel(x, y);
                    if (col.G == 0)
                        isExit = true;
                }
                else
                {
                    Color col = img.getPixel(x, y - 1);
                    if (col.G == 0)
                        isExit = true;
                    col = img.getPixel(x, y);
                    if (col.G == 0)
                        isExit = true;
                    col = img.getPixel(x, y + 1);
                    if (col.G == 0)
                        isExit = true;
                }
            }

            if (isExit)
                iBlackPixcel = iBlackPixcel + 1;

            iTotalCount = iTotalCount + 1;
        }

        private double getAngle(int k, int i, int j)
        {
            // Angle in radians, within [−π/2, π/2], from Pk[k][i] at column k − 1 to Pk[k+1][j] at
            // column k; positive when y grows, which is downward in image coordinates.
            double angle = 0;
            double diff, diff2;


            try
            {
                double dx = (int)R.iVerticalCandidateAry[k];
                double dx2 = (int)R.iVerticalCandidateAry[k - 1];
                diff = dx - dx2;
                diff2 = R.Pk[k + 1][j] - R.Pk[k][i];
                // The operands are doubles, so a zero column gap gives an infinite ratio and ±π/2,
                // or NaN when dy is also 0.
                angle = Math.Atan(diff2 / diff);
            }
            catch (DivideByZeroException e)
            {
                MessageBox.Show("エラー" + e.Message + "\nAt DP::getAngle");
                angle = -9999;
                Application.Exit();
            }

            return angle;
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxOriginal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctFindStaff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDP)).BeginInit();
            this.SuspendLayout();
            // 
            // DP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(908, 734);
            this.Name = "DP";
            this.Load += new System.EventHandler(this.DP_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxOriginal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctFindStaff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDP)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void DP_Load(object sender, EventArgs e)
        {

        }





    }
}
