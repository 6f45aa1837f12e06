/*
 * Appends timestamped lines to a text file in code page 932. startLog(path) passes the name
 * through strPath, then opens a StreamWriter in append mode, shared with the other loggers that
 * append to the same file. WriteLine and Write flush after every
 * call, and endLog closes the writer. Any write or endLog before startLog dereferences a null sw.
 */
using System;
using System.Text;

namespace research
{
    public class Logger
    {
        #region ログ出力の変数
        private DateTime dt;
        public System.IO.StreamWriter sw;
        private string strpath;
        #endregion

        #region プロパティ
        protected string strPath
        {
            set
            {
                // Each reserved character becomes its full-width form, so the result names one
                // file in the working directory: "logs\dp.log" becomes "logs￥dp.log" and "C:"
                // becomes "C：".
                value = value.Replace("\\", "￥");   //バックスラッシュを全角￥に変換
                value = value.Replace("<", "＜");     //キャレットを全角に変換
                value = value.Replace(">", "＞");     //キャレットを全角に変換
                value = value.Replace(",", "、");     //コンマを全角に変換
                value = value.Replace(":", "：");     //コロンを全角に変換
                value = value.Replace(";", "；");     //セミコロンを全角に変換
                value = value.Replace("?", "？");     //クエスチョンマークを全角に変換
                value = value.Replace("|", "｜");     //縦棒を全角に変換
                value = value.Replace("*", "＊");     //アスタリスクを全角に変換
                strpath = value;
            }
            get { return strpath; }
        }
        #endregion

        #region コンストラクタ・デストラクタ
        public Logger()
        {
            strpath = "";
        }

        ~Logger()
        {

        }
        #endregion

        //ログ出力先を指定して開始
        public void startLog()
        {
            //実際のファイル
            sw = new System.IO.StreamWriter(new System.IO.FileStream(strpath, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite), System.Text.Encoding.GetEncoding(932));
        }

        //ログ出力先を指定して開始（デバックの時に使う）
        public void startLog(string strpath)
        {
            // The parameter hides the field, so the value is assigned through the property, which
            // applies the replacements.
            strPath = strpath;
            startLog();
        }

        //ログ出力を終了
        public void endLog()
        {
            sw.Close();
        }

        #region Writeライン
        //WriteLine
        public void WriteLine(string format, params object[] args)
        {
            dt = DateTime.Now;
            // The prefix is year/month/day hour:minute:second.millisecond, with two-digit fields
            // and a three-digit millisecond field, then "||". It is prepended to the caller's
            // format string and contains no braces, so the args still line up.
            string strbuf = string.Format("{0}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}.{6:000}||",
                                        dt.Year, dt.Month, dt.Day,
                                        dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
            sw.WriteLine(strbuf + format, args);
            sw.Flush();               //バッファをクリア
        }

        /// <summary>
        /// 書式と１つまたは複数の引数を指定して文字列を文字列出力ストリームに書き込む
        /// </summary>
        public void Write(string format, params object[] args)
        {
            // Adds no timestamp and no newline.
            sw.Write(format, args);
            sw.Flush();               //バッファをクリア
        }

        /// <summary>
        /// 現在時刻だけを自分のログに書き込み（デバッグのみで使う）
        /// </summary>
        public void WriteTime()
        {
            dt = DateTime.Now;
            string str = string.Format("X{0}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}.{6:000}||",
                                    dt.Year, dt.Month, dt.Day,
                                    dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
            // The leading "X" marks time-only entries; str has no placeholder, so the "" argument
            // is ignored.
            this.Write(str, "");
        }
        #endregion

    }     //クラスの終わり

}
