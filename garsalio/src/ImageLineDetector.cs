/*
 * Holds the thresholds that run_action derives from the page, plus the helpers that it and
 * match_line call: C runtime allocation, the cheapest step of the DP table, 1-based copies of two
 * candidate stretches, and the slope tests of a matched pair. RunFromFile reads the page with
 * __read and then runs run_action, which frees the page at its end, so each search needs a fresh
 * read.
 */
using System;
using System.Runtime.InteropServices;

namespace garsalio
{
    public unsafe partial class ImageLineDetector
    {
        /// <summary>
        /// These are static, so all instances share them; run_action sets them from the measured
        /// line width and spacing before is_staff and match_line read ptmin and ptmax.
        /// </summary>
        public static int vlmin;
        public static int VertLineMax;
        public static int ptmin;
        public static int ptmax;

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void free(void* ptr);

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void* malloc(UIntPtr size);

        /// <summary>
        /// On a tie the lower index wins, since only a strictly smaller cost replaces the best. So
        /// pairing beats leaving a line, which beats leaving a candidate.
        /// </summary>
        public int
        ext_ming(double* ming)
        {
            int i, result = 0;
            double dist;

            dist = *ming;
            for (i = 1; i < 3; i++)
            {
                if (dist > *(ming + i))
                {
                    dist = *(ming + i);
                    result = i;
                }
            }
            return result;
        }

        public void
        set_cand(
        int p1, int p2, ylinks** yp, ylinks** y1,
        ylinks** y2, int* count1, int* count2)
        {
            ylinks* y;
            int i;

            // Both arrays are filled from index 1, leaving 0 for the table's empty row. The walk
            // stops only at yp[2], so yp[2] must follow yp[0] in its list.
            for (i = 1, y = yp[0]; ; y = y->next, i++)
            {
                y1[i] = y;
                if (y == yp[2])
                    break;
            }
            *count1 = i;

            for (i = 1, y = yp[1]; ; y = y->next, i++)
            {
                y2[i] = y;
                if (y == yp[3])
                    break;
            }
            *count2 = i;
        }

        public bool
        angcheck(int x1, int y1, int x2, int y2, double cang)
        {
            double r;

            if (x1 == x2)
                return (false);     /* vertical line */

            r = Math.Atan((double)(y2 - y1) / (x2 - x1)) * 180 / Math.PI;

            if (Math.Abs(r) <= cang)
                return (true);
            else
                return (false);
        }

        public bool
        skewcheck(int x1, int y1, int x2, int y2, double avg, double sang)
        {
            double r, c;

            if (x1 == x2)
                return (false);     /* vertical line */

            r = Math.Atan((double)(y2 - y1) / (x2 - x1)) * 180 / Math.PI;
            c = Math.Atan(avg) * 180 / Math.PI;

            if (((c - sang) <= r) && (r <= (c + sang)))
                return (true);
            else
                return (false);
        }

        public void
        Free_Image(Image* img)
        {
            free(img->imgdata);
            free(img);
        }

        public void
        RunFromFile(sbyte* filename)
        {
            __read(filename);
            front_count = false; end_count = false; chk_count = false; noma_count = false;
            del_count = false;
            run_action();
        }
    }
}
