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

        private const int SCAN = 11;        /* vertical scan lines; stdiv is SCAN + 1 */
        private const double CANG = 10.0;   /* steepest staff line, in degrees */

        /* index of line l of staff s on scan line k */
        private static int
        at(int s, int k, int l)
        {
            return ((s * SCAN + k) * 5 + l);
        }

        /* finds the next black run at or below *y on column x; returns its length, 0 at the end */
        private int
        next_run(int x, int* y, int* len)
        {
            while (*y < img->height && img->imgdata[*y * img->width + x] == 0)
                (*y)++;
            for (*len = 0; *y + *len < img->height && img->imgdata[(*y + *len) * img->width + x] == 1; (*len)++)
                ;
            return (*len);
        }

        /* five successive candidates from y whose four gaps lie within ptmin..ptmax */
        private bool
        is_staff(ylinks* y)
        {
            int i;

            for (i = 0; i < 4; i++, y = y->next)
                if (y->next == null || y->next->y - y->y < ptmin || y->next->y - y->y > ptmax)
                    return (false);
            return (true);
        }

        /*
         * matches a staff's five lines (from, at x1) to the candidates of the scan line at x2 and
         * sets its lines there (to); a line not matched is carried over with the others' shift
         */
        private void
        match_line(int* from, int* to, byte* found, int x1, int x2, ylinks* cand, double* sum, int* cnt)
        {
            ylinks* sl = stackalloc ylinks[5];
            ylinks** yp = stackalloc ylinks*[4];
            ylinks** y1 = stackalloc ylinks*[6];
            double* ming = stackalloc double[3];
            int* match = stackalloc int[6];
            ylinks* y;
            double avg, gap, shift, cang, sang;
            int i, j, n, c1, c2, dx, top, bottom, moved;

            dx = x2 - x1;
            avg = (*cnt > 0) ? *sum / *cnt : 0;
            gap = ptmin / 2.0;
            for (i = 0; i < 5; i++)
            {
                sl[i].y = from[i];
                sl[i].next = (i < 4) ? &sl[i + 1] : null;
                match[i + 1] = -1;
            }
            yp[0] = &sl[0];
            yp[2] = &sl[4];
            yp[1] = yp[3] = null;
            top = (int)Math.Floor(from[0] + avg * dx - gap);
            bottom = (int)Math.Ceiling(from[4] + avg * dx + gap);
            for (y = cand, n = 0; y != null && y->y <= bottom; y = y->next)
                if (y->y >= top)
                {
                    if (yp[1] == null)
                        yp[1] = y;
                    yp[3] = y;
                    n++;
                }

            if (n > 0)
            {
                ylinks** y2 = stackalloc ylinks*[n + 1];
                set_cand(x1, x2, yp, y1, y2, &c1, &c2);
                double* d = stackalloc double[(c1 + 1) * (c2 + 1)];
                byte* dir = stackalloc byte[(c1 + 1) * (c2 + 1)];

                /* DP table: 0 pairs y1[i] with y2[j], 1 leaves y1[i], 2 leaves y2[j] */
                d[0] = 0;
                for (i = 0; i <= c1; i++)
                    for (j = (i == 0) ? 1 : 0; j <= c2; j++)
                    {
                        ming[0] = ming[1] = ming[2] = double.MaxValue;
                        if (i > 0 && j > 0)
                            ming[0] = d[(i - 1) * (c2 + 1) + j - 1] + Math.Abs(y2[j]->y - (y1[i]->y + avg * dx));
                        if (i > 0)
                            ming[1] = d[(i - 1) * (c2 + 1) + j] + gap;
                        if (j > 0)
                            ming[2] = d[i * (c2 + 1) + j - 1] + gap;
                        dir[i * (c2 + 1) + j] = (byte)ext_ming(ming);
                        d[i * (c2 + 1) + j] = ming[dir[i * (c2 + 1) + j]];
                    }
                for (i = c1, j = c2; i > 0 && j > 0; )
                {
                    if (dir[i * (c2 + 1) + j] == 0)
                        match[i--] = y2[j--]->y;
                    else if (dir[i * (c2 + 1) + j] == 1)
                        i--;
                    else
                        j--;
                }
            }

            /* a pair stands where its angle and its skew against the pairs so far hold */
            cang = CANG + Math.Atan(1.0 / Math.Abs(dx)) * 180 / Math.PI;
            sang = Math.Atan(1.5 / Math.Abs(dx)) * 180 / Math.PI;
            shift = 0;
            moved = 0;
            for (i = 0; i < 5; i++)
            {
                found[i] = 0;
                if (match[i + 1] < 0 || !angcheck(x1, from[i], x2, match[i + 1], cang))
                    continue;
                if (*cnt > 0 && !skewcheck(x1, from[i], x2, match[i + 1], *sum / *cnt, sang))
                    continue;
                to[i] = match[i + 1];
                found[i] = 1;
                *sum += (double)(to[i] - from[i]) / dx;
                (*cnt)++;
                shift += to[i] - from[i];
                moved++;
            }
            shift = (moved > 0) ? shift / moved : avg * dx;
            for (i = 0; i < 5; i++)
                if (found[i] == 0)
                    to[i] = from[i] + (int)Math.Round(shift);
        }

        /*
         * y of line l of staff s on scan line k from a line of the staff found there, at their
         * distance on the nearest scan line where both were found; -1 where there is none
         */
        private static int
        from_line(int* sy, byte* real, int s, int k, int l)
        {
            int n, i, j, k2;

            for (n = 1; n < 5; n++)                                 /* lines l - n and l + n */
                for (i = l - n; i <= l + n; i += 2 * n)
                {
                    if (i < 0 || i >= 5 || real[at(s, k, i)] == 0)
                        continue;
                    for (j = 1; j < SCAN; j++)                      /* scan lines k - j and k + j */
                        for (k2 = k - j; k2 <= k + j; k2 += 2 * j)
                            if (k2 >= 0 && k2 < SCAN && real[at(s, k2, l)] != 0 && real[at(s, k2, i)] != 0)
                                return (sy[at(s, k, i)] + sy[at(s, k2, l)] - sy[at(s, k2, i)]);
                }
            return (-1);
        }

        /* y of line l of staff s at x, carried along the staff's slope from scan line k and kept inside the page */
        private int
        carry(int* sy, double* sum, int* cnt, int s, int k, int l, int x, int* xs)
        {
            int y;

            y = sy[at(s, k, l)] + (int)Math.Round(((cnt[s] > 0) ? sum[s] / cnt[s] : 0) * (x - xs[k]));
            return ((y < 0) ? 0 : (y >= img->height) ? img->height - 1 : y);
        }

        public void
        run_action()
        {
            int w, h, i, j, k, k1, k2, l, n, s, sup, len, start, mid, prev, ncand, ncr, nst, x;
            int linewidth, lineintv, t;
            int* xs = stackalloc int[SCAN];
            ylinks** head = stackalloc ylinks*[SCAN];
            int[] runh, disth, crossk, support, ord;
            ylinks*[] cross;
            ylinks* y, tail;
            int* sy, cnt;
            byte* real;
            double* sum;
            System.IO.StreamWriter fp;

            w = img->width;
            h = img->height;
            for (k = 0; k < SCAN; k++)
                xs[k] = (k + 1) * w / (SCAN + 1);

            /* the most frequent black run and distance between successive runs' middles */
            runh = new int[h + 1];
            disth = new int[h + 1];
            for (k = 0; k < SCAN; k++)
                for (start = 0, prev = -1; next_run(xs[k], &start, &len) > 0; start += len)
                {
                    runh[len]++;
                    mid = start + (len - 1) / 2;
                    if (prev >= 0)
                        disth[mid - prev]++;
                    prev = mid;
                }
            for (linewidth = 1, n = 2; n <= h; n++)
                if (runh[n] > runh[linewidth])
                    linewidth = n;
            for (lineintv = 1, n = 2; n <= h; n++)
                if (disth[n] > disth[lineintv])
                    lineintv = n;
            vlmin = (linewidth / 2 > 0) ? linewidth / 2 : 1;
            VertLineMax = linewidth + linewidth / 2 + 1;
            ptmin = lineintv - lineintv / 6 - 1;
            ptmax = lineintv + lineintv / 6 + 1;

            /* candidates: the middle rows of the runs within vlmin..VertLineMax */
            ncand = 0;
            for (k = 0; k < SCAN; k++)
            {
                head[k] = tail = null;
                for (start = 0; next_run(xs[k], &start, &len) > 0; start += len)
                {
                    if (len < vlmin || len > VertLineMax)
                        continue;
                    y = (ylinks*)malloc((UIntPtr)sizeof(ylinks));
                    y->y = start + (len - 1) / 2;
                    y->next = null;
                    if (tail == null)
                        head[k] = y;
                    else
                        tail->next = y;
                    tail = y;
                    ncand++;
                }
            }

            /* staves' crossings of each scan line */
            crossk = new int[ncand + 1];
            cross = new ylinks*[ncand + 1];
            ncr = 0;
            for (k = 0; k < SCAN; k++)
                for (y = head[k]; y != null; y = y->next)
                    if (is_staff(y))
                    {
                        crossk[ncr] = k;
                        cross[ncr++] = y;
                        y = y->next->next->next->next;
                    }

            /* how many neighbouring scan lines confirm each crossing */
            support = new int[ncr];
            for (n = 0; n < ncr; n++)
                for (i = 0; i < ncr; i++)
                    if (Math.Abs(crossk[i] - crossk[n]) == 1 && Math.Abs(cross[i]->y - cross[n]->y) <= ptmin / 2)
                        support[n]++;

            /*
             * each crossing not on a staff found so far starts a staff, followed to both sides;
             * crossings that their neighbouring scan lines confirm start first
             */
            sy = (int*)malloc((UIntPtr)(sizeof(int) * at(ncr + 1, 0, 0)));
            real = (byte*)malloc((UIntPtr)at(ncr + 1, 0, 0));
            sum = (double*)malloc((UIntPtr)(sizeof(double) * (ncr + 1)));
            cnt = (int*)malloc((UIntPtr)(sizeof(int) * (ncr + 1)));
            nst = 0;
            for (sup = 2; sup >= 0; sup--)
                for (n = 0; n < ncr; n++)
                {
                    if (support[n] != sup)
                        continue;
                    k = crossk[n];
                    for (s = 0; s < nst; s++)
                        if (cross[n]->y <= sy[at(s, k, 4)] + ptmin / 2
                            && cross[n]->next->next->next->next->y >= sy[at(s, k, 0)] - ptmin / 2)
                            break;
                    if (s < nst)
                        continue;

                    nst++;
                    sum[s] = 0;
                    cnt[s] = 0;
                    for (l = 0, y = cross[n]; l < 5; l++, y = y->next)
                    {
                        sy[at(s, k, l)] = y->y;
                        real[at(s, k, l)] = 1;
                    }
                    for (i = k + 1; i < SCAN; i++)
                        match_line(&sy[at(s, i - 1, 0)], &sy[at(s, i, 0)], &real[at(s, i, 0)],
                            xs[i - 1], xs[i], head[i], &sum[s], &cnt[s]);
                    for (i = k - 1; i >= 0; i--)
                        match_line(&sy[at(s, i + 1, 0)], &sy[at(s, i, 0)], &real[at(s, i, 0)],
                            xs[i + 1], xs[i], head[i], &sum[s], &cnt[s]);
                }

            /*
             * a line hidden on a scan line is carried over from its neighbours: from a line of the
             * staff found there, at their distance on the nearest scan line where both were found,
             * else from the scan lines on both sides, else along the staff's slope
             */
            for (s = 0; s < nst; s++)
                for (l = 0; l < 5; l++)
                    for (k = 0; k < SCAN; k++)
                    {
                        if (real[at(s, k, l)] != 0)
                            continue;
                        if ((t = from_line(sy, real, s, k, l)) >= 0)
                        {
                            sy[at(s, k, l)] = t;
                            continue;
                        }
                        for (k1 = k - 1; k1 >= 0 && real[at(s, k1, l)] == 0; k1--)
                            ;
                        for (k2 = k + 1; k2 < SCAN && real[at(s, k2, l)] == 0; k2++)
                            ;
                        if (k1 >= 0 && k2 < SCAN)
                            sy[at(s, k, l)] = sy[at(s, k1, l)] + (int)Math.Round((double)(sy[at(s, k2, l)] - sy[at(s, k1, l)])
                                * (xs[k] - xs[k1]) / (xs[k2] - xs[k1]));
                        else if (k1 >= 0)
                            sy[at(s, k, l)] = carry(sy, sum, cnt, s, k1, l, xs[k], xs);
                        else if (k2 < SCAN)
                            sy[at(s, k, l)] = carry(sy, sum, cnt, s, k2, l, xs[k], xs);
                    }

            /* staves numbered from the top */
            ord = new int[nst];
            for (s = 0; s < nst; s++)
                ord[s] = s;
            for (i = 0; i < nst; i++)
                for (j = i + 1; j < nst; j++)
                    if (sy[at(ord[j], SCAN / 2, 0)] < sy[at(ord[i], SCAN / 2, 0)])
                    {
                        t = ord[i];
                        ord[i] = ord[j];
                        ord[j] = t;
                    }

            fp = new System.IO.StreamWriter("stave.dat");
            fp.WriteLine("<stave>");
            fp.WriteLine("  <staveinfo><stnum>{0}</stnum><stdiv>{1}</stdiv><stvn>5</stvn><linewidth>{2}</linewidth><lineintv>{3}</lineintv></staveinfo>",
                nst, SCAN + 1, linewidth, lineintv);
            for (i = 0; i < nst; i++)
                for (j = 0; j <= SCAN + 1; j++)
                {
                    s = ord[i];
                    x = (j == 0) ? 0 : (j == SCAN + 1) ? w - 1 : xs[j - 1];
                    k = (j == 0) ? 0 : (j == SCAN + 1) ? SCAN - 1 : j - 1;
                    fp.Write("  <data><i>{0}</i><j>{1}</j><x>{2}</x>", i, j, x);
                    for (l = 0; l < 5; l++)
                        fp.Write("<y>{0}</y>", carry(sy, sum, cnt, s, k, l, x, xs));
                    fp.WriteLine("</data>");
                }
            fp.WriteLine("</stave>");
            fp.Close();

            for (k = 0; k < SCAN; k++)
                for (y = head[k]; y != null; y = tail)
                {
                    tail = y->next;
                    free(y);
                }
            free(sy);
            free(real);
            free(sum);
            free(cnt);
            Free_Image(img);
        }
    }
}
