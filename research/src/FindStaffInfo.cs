/*
 * Builds its own StaffImage from the given image's bitmap, records its width and height, and opens
 * dp.log in append mode to write a start line. runAction runs the staff search on that copy:
 * StaffInfo's candidate points, then DP's matching, whose drawing img then holds.
 */
namespace research
{
    class FindStaffInfo
    {
        #region 固有の変数
        private const int LENGTH = 50;               //線の認識用		急がば直線＆線から線の画素数 < 50（50*50の枠に収まる線を右上か左上から）
        private const int LINE_DIV = 50;		//これは相変わらずわからない。”ボリューム”。分割数？
        private const int SCMAX = 300;               //各点から取得できる分割線、読んだ分割線数（300）
        private const int SCDIV = 35;                //次の分割線を取得するまでに見る点数
        private const int LAD = 2;
        #endregion
        #region 変数の宣言
        uint ImageWidth;
        uint ImageLength;
        #endregion

        #region 公開用の変数の宣言
        public StaffImage img;
        #endregion

        Logger pLog;

        #region コンストラクタ、デストラクタ
        public FindStaffInfo(StaffImage original)
        {
            img = new StaffImage();
            img.readBitmap(original.toBitmap());

            pLog = new Logger();
            pLog.startLog("dp.log");
            pLog.WriteLine("五線認識クラススタート");

            ImageWidth = (uint)img.Width;
            ImageLength = (uint)img.Height;
        }

        /// <summary>
        /// The finalizer only drops the Logger reference and endLog is never called, so output
        /// reaches the file only because each WriteLine flushes.
        /// </summary>
        ~FindStaffInfo()
        {
            pLog = null;

        }
        #endregion

        #region 関数定義
        public void runAction()
        {
            StaffInfo si = new StaffInfo(img);
            si.calc();

            // DPはStaffInfoの赤い印のない元の画像で行う
            DP dp = new DP(img);
            dp.calc();
            img = dp.img;
        }
    }
    #endregion

}
