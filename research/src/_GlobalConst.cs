/*
 * Holds static state shared by Form1, StaffInfo and the staff-detection steps: the x positions of
 * the divider and candidate lines, the average black and white run lengths, the candidate y points
 * in Pk, and nested lists for the DP stage. Nothing here resets itself. StaffInfo clears Pk and the
 * x positions before it fills them, and the find-staff button clears iRecrrncD and the other lists
 * that DP only ever appends to.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace research
{
    public static class _GlobalConst
    {
        #region 定数宣言

        public static readonly int NG = -1;
        public static readonly int OK = 0;

        public static ArrayList iVerticalDivideAry = new ArrayList();       // 垂直方向の区切り線（更新）
        /// <summary>
        /// Number of candidate lines getCandidatePoints spreads across the width; a zero value
        /// makes it return right after clearing Pk.
        /// </summary>
        public static readonly int iScdiv = 34;                     //垂直区切り線候補点取得数（更新）
        public static ArrayList iVerticalCandidateAry = new ArrayList();    // 垂直方向の候補点(x座標のみ)（更新）

        /// <summary>
        /// getCandidatePoints fills this: entry 0 holds the single value -5000, and each later
        /// entry holds the middle y of every accepted black run on the next candidate line that
        /// call visits.
        /// </summary>
        public static List<List<int>> Pk = new List<List<int>>();
        //Pk[i][*]
        //  図に付加した*の値を扱います。100*N番目の行のみ五線の見つかった座標が記録されます。~はずです。
        //  *は区切り線上で下部から数えて１～５。６は五線記号の一番上から引いた頂点。
        //  -1: 五線記号の一番下の点の検出。-100*N : N段目の五線が2本線，-1000*N : N段目の五線が1本線
        //  おおむね５段揃うので0, 100, 200, 300, 400, -1, -100, -200, -300, -400を記録しておいてＤＰポイント決定

        public static readonly int iLad = 2;                       //黒線の長さの補正値

        //垂直区切り線の座標:dp[垂直区切り線番号][五線候補の順（下から何番目か）][直前の五線候補の座標]
        //格納:五線候補の距離
        public static List<List<List<int>>> iRecrrncD = new List<List<List<int>>>();
        //目印:各[,,]に対して五線候補がどのくらい違うかを格納
        public static List<List<List<int>>> iCorrespondNum = new List<List<List<int>>>();
        //候補点に対して五線(correspond)の数だけ格納
        public static List<List<int>> iCandidateCorrespond = new List<List<int>>();
        //DP(1)結果取得
        //  K, Score, 候補: iCandidateCorrespond[CorrespondMax][k][iScdiv]
        //         i番目の五線に関してそのScore（差分と差分からのスコア）を詰める。
        //         差＆-100の確率を記録しソート為、わざとCorrespondMaxは五線の数よりかさ高に取っている。
        //  K, Score                         : iCandidateCorrespond[CorrespondMax][2]

        public static readonly double Pang = Math.Atan(20.0 / 360 * 2 * Math.PI);           //許容する候補点（Δｙ）20°
        /// <summary>
        /// As with Pang, the degree value is first converted to radians (1/360*2π ≈ 0.01745) and
        /// then passed to Math.Atan, giving about 0.01745; unlike Pang it is writable.
        /// </summary>
        public static double Sang = Math.Atan(1.0 / 360 * 2 * Math.PI);
        public static readonly double Brate = 0.9;                         //黒五線と判断する割合
        public static List<List<int>> iCandidatePoint = new List<List<int>>();               //DPを計算するための分頂点候補
        public static List<List<int>> iCandidatePointNext = new List<List<int>>();           //DPを計算するための分頂点候補


        /// <summary>
        /// Writes each iRecrrncD[i][j] as "iReccrrncD[i][j][k]=" followed by its values, each
        /// trailed by ", ", with CRLF ending each row; an empty list returns "".
        /// </summary>
        public static string showiRecrrncD()
        {
            string strbuf = "";

            for (int i = 0; i < iRecrrncD.Count; i++)
            {
                for (int j = 0; j < iRecrrncD[i].Count; j++)
                {
                    strbuf += string.Format("iReccrrncD[{0}][{1}][k]=", i, j);
                    for (int k = 0; k < iRecrrncD[i][j].Count; k++)
                    {
                        strbuf += iRecrrncD[i][j][k].ToString();
                        strbuf += ", ";
                    }
                    strbuf += "\r\n";
                }
            }
            return strbuf;
        }

        #region 変数の宣言
        private static int iverticaldivide;                     //垂直方向の区切り線数
        #endregion

        /// <summary>
        /// The setter keeps the absolute value, so -10 is stored as 10; do10Divides reads it to
        /// space the dividers.
        /// </summary>
        public static int iVerticalDivide
        {
            get
            {
                return iverticaldivide;
            }
            set
            {
                if (value < 0) value *= -1;
                iverticaldivide = value;
            }
        }

        public static double dwBlackLen;    //平均的な黒の長さ
        public static double dwWhiteLen;    //平均的な白の長さ

        public static double dwBaseWidth { get; set; }    //垂直区切り線平均
        #endregion
    }
}
