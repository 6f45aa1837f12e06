/*
 * Main window. Choosing an image file loads it and shows it in black and white at the track bar's
 * threshold, and a change in the bar or the threshold box redoes that conversion. The find-staff
 * button needs a loaded image. It logs to dp.log, copies pixel red values into an array, saves the
 * image for midero.exe and starts it, then shows and runs a DeleteStaff built from stave.dat.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace research
{
    public partial class Form1 : Form
    {

        private StaffImage original;

        public Form1()
        {
            InitializeComponent();
            _GlobalConst.iVerticalDivide = 10;                                  //区切り線の本数を変更したらここを更新
        }

        ~Form1()
        {
            // Sets the shared value to 14 only when the garbage collector finalizes this form, at
            // no fixed point in time.
            _GlobalConst.iVerticalDivide = 14;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            
        }

        //ファイルを開くボタン
        private void btnSearch_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "jpgファイル(*.jpg;*.jpeg)|*.jpg;*.jpeg|" +
                                        "bmpファイル(*.bmp)|*.bmp|" +
                                        "pngファイル(*.png)|*.png|" +
                                        "すべてのファイル(*.*)|*.*";
            //はじめのファイルの種類を指定
            openFileDialog1.FilterIndex = 2;
            //タイトルを設定 
            openFileDialog1.Title = "解析するファイルを選択してください。";
            //ダイアログボックスを閉じる前に現在のディレクトリを復元
            openFileDialog1.RestoreDirectory = true;

            //「参照」ボタンが押されたら
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                //指定されたファイル名のパスを返す
                txtFilePath.Text =  openFileDialog1.FileName;
                //バイナリ化
                binarization();
                
            }
        }

        /// <summary>
        /// Always reloads the file named in the open dialog before converting. Until a file is
        /// chosen, that name is the designer default "openFileDialog1".
        /// </summary>
        private void binarization()
        {
            original = null;
            original = new StaffImage();
            original.readFile(openFileDialog1.FileName);    //BitmapImageをファイルから読み込み
            original.toBinarization(trkBarThreshould.Value);        //selThreshouldValueで与えられた境界から与えられた境界でモノクロ化

            pctBoxOriginal.Image = original.toBitmap();         //bitmap化
        }


        //しきい値の変更
        private void trkBarThreshould_Scroll(object sender, EventArgs e)
        {
            //しきい値をテキストボックスに表示
            txtThreshould.Text = trkBarThreshould.Value.ToString();
            //バイナリ化
            binarization();

        }

        //しきい値フィールドが編集されたら
        private void txtThreshould_TextChanged(object sender, EventArgs e)
        {
            // A non-number makes int.Parse throw, and a value outside the bar's 0..256 range makes
            // setting Value throw. The catch resets both controls, and setting the text to "0"
            // raises this handler again, which converts at threshold 0.
            try
            {
                //しきい値の正当性を検査（範囲外ならエラー）
                trkBarThreshould.Value = int.Parse(txtThreshould.Text);

                //バイナリ化
                binarization();
            }
            catch (Exception err)
            {
                //エラーメッセージを表示
                MessageBox.Show("エラー：\n" + err.Message, "ERROR");

                //しきい値を0にリセット
                trkBarThreshould.Value = 0;
                txtThreshould.Text = "0";
            }

        }

        //＊＊＊＊＊＊＊　五線検出ルーチンここから　＊＊＊＊＊＊＊

        //五線認識ルーチン
        private void btnFindStaff_Click(object sender, EventArgs e)
        {
            if (original == null) return;

            _GlobalConst.iRecrrncD.Clear();
            _GlobalConst.iCorrespondNum.Clear();
            _GlobalConst.iCandidateCorrespond.Clear();
            _GlobalConst.iCandidatePoint.Clear();
            _GlobalConst.iCandidatePointNext.Clear();
            tab1.SelectTab(tabPageFindCandidateStaff);
            //五線抽出結果表示用の画像あらかじめ初期化
            pctDPInterPolation.Image = original.toBitmap();

            FindStaffInfo p = new FindStaffInfo(original);
            //五線探索示開始
            p.runAction();
            pctDP.Image = p.img.toBitmap();

            int x = original.Width;
            int y = original.Height;

            // Indexed [y, x], row first, so the loop stores each pixel at [b, a].
            int[,] imgdata = new int[y, x];      //縦×横初期化
            original.bitmapBeginAccessEx();
            for (int a = 0; a < original.Width; a++)
            {
                for (int b = 0; b < original.Height; b++)
                {
                    imgdata[b, a] = original.getPixelEx(a, b).R;
                }
            }
            original.bitmapEndAccessEx();

            // Saved in the working directory under the name passed below as midero.exe's
            // argument.
            original.save24bmp("midero.bmp");


            string cmd2 = "midero.exe";          //動作をさせたいプログラム
            string opt2 = "midero.bmp";       //画像

            System.Diagnostics.Process p2 = new System.Diagnostics.Process();

            p2.StartInfo.CreateNoWindow = true;
            p2.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            p2.StartInfo.FileName = cmd2;
            p2.StartInfo.Arguments = opt2;
            // DeleteStaff is built from the stave.dat that midero.exe writes, so wait for it to exit.
            p2.Start();
            p2.WaitForExit();
            p2.Close();

            DeleteStaff q2 = new DeleteStaff(original, "stave.dat");
            pctFindStaff.Image = q2.toBitmap();
    
            q2.run();
            dataGridView1.DataSource = q2.dataGridView1.DataSource;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Opens Explorer with dp.log, which FindStaffInfo writes in the working directory, selected.
            Process.Start("EXPLORER.EXE", "/select," + System.IO.Path.GetFullPath("dp.log"));
        }
    }
    //＊＊＊＊＊＊＊　五線検出ルーチンここまで　＊＊＊＊＊＊＊

}
