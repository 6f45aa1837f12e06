/*
 * Reads staff geometry from the XML file into an array of Stavedat records, then erases the staves
 * by drawing white lines between neighbouring records. readXml must run before delStaff, because
 * delStaff reads both the DataSet and the sv array that readXml fills; run calls them in that
 * order. The constructor copies the bitmap from the given StaffImage through readBitmap before any
 * drawing happens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.AccessControl;
using System.Windows.Forms;

namespace research
{
    class DeleteStaff:StaffImage
    {
        Stavedat[] sv;
        string szXmlFilePath;
        System.Data.DataSet dataS;

        public DeleteStaff(StaffImage original,string szxmlfilepath)
        {
            readBitmap(original.toBitmap());
            szXmlFilePath = szxmlfilepath;
        }
        
        ~DeleteStaff()
        {
            
        }

        int readXml()
        {
            // Only a SecurityException is turned into NG here; any other failure while reading or
            // parsing reaches the caller.
            int ret = _GlobalConst.OK;
            dataS = new System.Data.DataSet();
            try
            {
                dataS.ReadXml(szXmlFilePath);
            }
            catch (System.Security.SecurityException)
            {
                ret = _GlobalConst.NG;
                return ret;
            }
            dataGridView1.DataSource = dataS.Tables[0];
            int dCnt = dataS.Tables["data"].Rows.Count;//レコード数
            sv = new Stavedat[dCnt];//レコード数の短い配列を作る

            // The y table holds stvn rows per data record, in record order, so record i's values
            // start at row stvn * i. For example, with stvn 5, record 2 reads rows 10 to 14.
            int yn = int.Parse(dataS.Tables["staveinfo"].Rows[0]["stvn"].ToString());
            int[] yy = new int[yn];
            int idx = 0;

            for (int i = 0; i < dCnt; i++)
            {
                yy[0] = int.Parse(dataS.Tables["y"].Rows[yn * i + 0].ItemArray[0].ToString());
                yy[1] = int.Parse(dataS.Tables["y"].Rows[yn * i + 1].ItemArray[0].ToString());
                yy[2] = int.Parse(dataS.Tables["y"].Rows[yn * i + 2].ItemArray[0].ToString());
                yy[3] = int.Parse(dataS.Tables["y"].Rows[yn * i + 3].ItemArray[0].ToString());
                yy[4] = int.Parse(dataS.Tables["y"].Rows[yn * i + 4].ItemArray[0].ToString());



                // Add copies yy into the record's own array, so refilling yy on the next pass
                // leaves earlier records unchanged.
                sv[i] = new Stavedat(yn);
                sv[i].Add
                    (
                        int.Parse(dataS.Tables["data"].Rows[i]["i"].ToString()),
                        int.Parse(dataS.Tables["data"].Rows[i]["j"].ToString()),
                        int.Parse(dataS.Tables["data"].Rows[i]["x"].ToString()),
                        yy
                    );
                idx++;
            }

            return ret;
        }

        public void delStaff()
        {
            // Each white line is drawn three pixels wider than the line width recorded in the XML.
            int sti,lineWidth = int.Parse(dataS.Tables["staveinfo"].Rows[0]["linewidth"].ToString());
            int one_space = int.Parse(dataS.Tables["staveinfo"].Rows[0]["lineintv"].ToString());
            for (int i = 0; i < int.Parse(dataS.Tables["staveinfo"].Rows[0]["stnum"].ToString()); i++)
           {
               for (int j = 0; j < int.Parse(dataS.Tables["staveinfo"].Rows[0]["stdiv"].ToString()); j++)
               {
                   // A segment runs from record sti to the record after it in the array, so each
                   // division's end point must be stored directly after its start.
                   sti = getIndexSv(i, j);
                   drawLine(sv[sti].x, sv[sti].y[0], sv[sti + 1].x, sv[sti + 1].y[0], Color.White, lineWidth + 3);
                   drawLine(sv[sti].x, sv[sti].y[1], sv[sti + 1].x, sv[sti + 1].y[1], Color.White, lineWidth + 3);
                   drawLine(sv[sti].x, sv[sti].y[2], sv[sti + 1].x, sv[sti + 1].y[2], Color.White, lineWidth + 3);
                   drawLine(sv[sti].x, sv[sti].y[3], sv[sti + 1].x, sv[sti + 1].y[3], Color.White, lineWidth + 3);
                   drawLine(sv[sti].x, sv[sti].y[4], sv[sti + 1].x, sv[sti + 1].y[4], Color.White, lineWidth + 3);
               }
           }
            drawLine(709, 100, 680, 105, Color.Red, 5);

        }

        /// <summary>
        /// Searches linearly for the first record with staff i and division j, and returns NG when
        /// none matches.
        /// </summary>
        int getIndexSv(int i,int j)
        {
            int ret = _GlobalConst.NG;
            for (int index = 0; index < sv.Length; index++)
            {
                if (sv[index].i == i && sv[index].j == j)
                {
                    ret = index;
                    break;
                }
            }
            return ret;
        }

        public void run()
        {
            readXml();
            delStaff();

        }
            

        /// <summary>
        /// Holds one staff point: the staff index i, the division j, the x coordinate, and the y
        /// coordinate of each staff line there.
        /// </summary>
        public class Stavedat
        {
            public int i { set; get; }
            public int j { set; get; }
            public int x { set; get; }
            public int[] y { set; get; }

            public Stavedat(int iYNum)
            {
                y = new int[iYNum];
            }

            public void Add(int i, int j, int x, int[] y)
            {
                this.i = i;
                this.j = j;
                this.x = x;
                // The given array must not be longer than the one sized in the constructor.
                y.CopyTo(this.y, 0);
            }

        }

    }
}
