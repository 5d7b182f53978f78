/*
 * Generates shifted, resized and rotated copies of a pattern held in a char array and records each
 * copy in the lists on the shared GlobalData. In the array, '0' marks an empty cell and '1' or
 * above marks a set cell carrying a digit value. Cells before gd.bm_SymStart or after gd.bm_SymEnd
 * are generally carried over as they are, and only the symbol region between them is moved. The
 * scaling paths crop the pattern to the region's corner, shrink it by block sampling to a small
 * prototype, then stretch that prototype over a range of sizes and offsets. The rotation paths
 * centre the pattern, which fills the size fields, and set the angle field before each translation
 * pass, which copies both into its records. Each recorded copy adds a count to gd.bm_order,
 * usually five values to gd.bm_aux, and its set cells to gd.bm_index.
 */
using System;
using Peldador.TransApplet70.Helper70;

namespace Peldador.PolyApplet70
{
    /// <summary>
    /// Extends SymLow. The helpers called here without a definition (xmin1D, xmax1D, xmin2D,
    /// ymin2D, ptox, ptoy, xytop, setText and so on) therefore come from the base class chain, and
    /// their results are used as bounds, coordinates and cell indices.
    /// </summary>
    class SymHigh : SymLow
    {
        /// <summary>
        /// The same GlobalData the base receives. All grid sizes, region bounds, option switches
        /// and output lists are read or written through it.
        /// </summary>
        GlobalData gd;
        /// <summary>
        /// Column where D2rotatepreprocessing places the left edge of the centred pattern;
        /// bm_SymzRotate2D resets it to 0 before each run.
        /// </summary>
        int xStarteldefen;
        /// <summary>
        /// Row counterpart of xStarteldefen, also set by D2rotatepreprocessing.
        /// </summary>
        int yStarteldefen;
        /// <summary>
        /// Width of the pattern's bounding box as D2rotatepreprocessing measures it before any
        /// rotation; bm_Symxytranslation2DEldefen stores it as the third aux value of every record
        /// it writes.
        /// </summary>
        int xLengtheldefen;
        /// <summary>
        /// Height of that same bounding box, stored as the fourth aux value by
        /// bm_Symxytranslation2DEldefen.
        /// </summary>
        int yLengtheldefen;
        /// <summary>
        /// Angle of the rotation currently being recorded, in whole degrees. bm_SymzRotate2D sets
        /// it before each call to bm_Symxytranslation2DEldefen, which stores it as the fifth aux
        /// value. D2rotatepreprocessing resets it to 0.
        /// </summary>
        int zAngleeldefen;
        public SymHigh(Helper70 h70a, GlobalData gd)
            : base(h70a, gd)
        {
            this.gd = gd;
        }

        /// <summary>
        /// initialize a char[] 
        /// </summary>
        /// <param name="c">char[]</param>
        void initc(char[] c)
        {
            // Clears exactly gd.N cells, the whole logical array including cells outside the
            // symbol region. Callers use it to empty an output buffer between recorded copies,
            // because the builders only set cells and would otherwise leave traces of the previous
            // copy.
            for (int i = 0; i < gd.N; i++)
            {
                c[i] = '0';
            }
        }
        /// <summary>
        /// Crops a one-dimensional row in place. It returns -1 when bm_SymxDim is 0 or the first
        /// bm_SymxDim cells hold no set cell. Otherwise it shifts the span from the first to the
        /// last set cell down to index 0, pads the rest with '0' and returns the span length.
        /// Example with bm_SymxDim 8 and "00110100": the trailing scan leaves xmax at 6, the
        /// leading scan finds xmin 2, the span is 4 and the row becomes "11010000".
        /// </summary>
        private int D1preprocessing(char[] bbb)
        {
            int xmax, i;
            int counter = 0;
            int k;
            if (gd.bm_SymxDim == 0)
            {
                return -1;
            }
            // Counting first guarantees at least one set cell, which is what stops both while
            // loops below before they pass either end of the row.
            for (i = 0; i < gd.bm_SymxDim; i++)
            {
                if (bbb[i] >= '1')
                {
                    counter++;
                }
            }
            if (counter == 0)
            {
                return -1;
            }
            //parse the array and crop the nonzero parts, which can
            //force to smaller scaling segment smallestSegmentLength;
            xmax = gd.bm_SymxDim;
            // xmax ends one past the last set cell, not on it.
            while (bbb[xmax - 1] == '0')
            {
                xmax--;
            }
            int xmin = 0;
            while (bbb[xmin] == '0')
            {
                xmin++;
            }
            // From here on xmax holds the span length rather than an index.
            xmax = xmax - xmin;

            //move the nonzero part to the front of the array
            for (i = 0; i < xmax; i++)
            {
                bbb[i] = bbb[i + xmin];
            }
            for (i = xmax; i < gd.bm_SymxDim; i++)
            {
                bbb[i] = '0';
            }
            return xmax;
        }

        /// <summary>
        /// Returns the length of the shortest run inside the cropped row, counting runs of '0'
        /// cells and runs of set cells alike, or -1 when the row has no set cell. It crops bbb in
        /// place through D1preprocessing first, so the caller's array changes. A row that is set
        /// throughout returns its whole length.
        /// </summary>
        private int D1smallestSegmentLength(char[] bbb)
        {
            int i;
            int ccount = 0;
            int length;

            // A -1 from preprocessing leaves the counting loop below empty, so ccount stays 0 and
            // the method returns -1 through that check.
            length = D1preprocessing(bbb);
            if (length == 0)
            {
                return -1;
            }
            for (i = 0; i < length; i++)
            {
                if (bbb[i] >= '1')
                {
                    ccount++;
                }
            }
            if (ccount == 0)
            {
                return -1;
            }
            //this is speical case which cropped out the 
            //segment from xmin to xmax; it does no
            //harm if  we add it to all  the cases
            if (ccount == length)
            {
                return length;
            }

            // State machine. State 0 reads the first cell, state 1 walks a run of '0' cells
            // counting in count0, state 2 walks a run of set cells counting in count, and state 3
            // returns. flag is the index just read, and when it reaches length the open run is
            // closed and measured. Example with "1101": the runs measure 2, 1 and 1, so minsize
            // ends at 1.
            int state = 0;
            int flag = -1;
            int count = 0;
            int count0 = 0;
            char current = bbb[0];
            //the minimum segment length is size -- 
            //the size of the pattern
            int minsize = length;
            while (true)
            {
                switch (state)
                {
                    case 0:
                        flag++;
                        if (flag < length)
                        {
                            current = bbb[flag];
                        }
                        if (current == '0' && flag < length)
                        {
                            state = 1;
                        }
                        else if (current >= '1' && flag < length)
                        {
                            state = 2;
                        }
                        else if (flag == length)
                        {
                            state = 3;
                        }
                        else
                        {
                            // Reached only for a cell that is neither '0' nor '1' or above. The
                            // message goes to setText, the state stays 0 and scanning continues
                            // with the next cell.
                            setText("\nScaling error: smallestSegment, state 0 \n ");
                        }
                        break;
                    case 1:
                        // count0 is raised before flag moves on, so it counts the cell read on the
                        // previous step; when the run ends it equals the run length.
                        count0++;
                        flag++;
                        if (flag < length)
                        {
                            current = bbb[flag];
                        }
                        if (current == '0' && flag < length)
                        {
                            state = 1;
                        }
                        else if (current >= '1' && flag < length)
                        {
                            // A set cell ends the zero run, so the run's length competes for
                            // minsize and the counter restarts for the next zero run.
                            if (minsize > count0)
                            {
                                minsize = count0;
                            }
                            count0 = 0;
                            state = 2;
                        }
                        else if (flag == length)
                        {
                            if (minsize > count0)
                            {
                                minsize = count0;
                            }
                            count0 = 0;
                            state = 3;
                        }
                        else
                        {
                            setText("Scaling error: smallestSegemnt, state 1 \n ");
                        }
                        break;
                    case 2:
                        // Same counting as count0 in state 1, applied to a run of set cells.
                        count++;
                        flag++;
                        if (flag < length)
                        {
                            current = bbb[flag];
                        }
                        if (current >= '1' && flag < length)
                        {
                            state = 2;
                        }
                        else if (current == '0' && flag < length)
                        {
                            // A '0' cell ends the set run, so its length competes for minsize.
                            if (minsize > count)
                            {
                                minsize = count;
                            }
                            count = 0;
                            state = 1;
                        }
                        else if (flag == length)
                        {
                            // Reaching the end also closes the last run and measures it. Without
                            // this, a short final run such as the single '1' in "1101" would never
                            // count.
                            if (minsize > count)
                            {
                                minsize = count;
                            }
                            count = 0;
                            state = 3;
                        }
                        else
                        {
                            setText("scaling error: smallestSegemnt, state 2 \n ");
                        }
                        break;
                    case 3:
                        return minsize;
                    default:
                        setText("scaling error: smallestSegment, state default \n ");
                        break;
                }
            }
        }
        /// <summary>
        /// Builds a reduced copy b of the row bbb and returns its cropped length, or -1 when bbb
        /// has no set cell. The block size comes from D1smallestSegmentLength, which also crops bbb
        /// in place, and is capped at 2. Size 1 means no reduction: b is bbb cropped, and the
        /// method returns 1 when every cropped cell is set. For size 2, each pair of bbb cells
        /// becomes one b cell, and b is cropped to its set span at the end.
        /// </summary>
        private int D1smallestPattern(char[] bbb, char[] b)
        {
            int size = gd.bm_SymxDim;
            int i, j, k, counter2, lx;

            int smallSegLengthx;
            int length = 0;
            smallSegLengthx = D1smallestSegmentLength(bbb);
            if (smallSegLengthx == -1)
            {
                return -1;
            }
            if (smallSegLengthx == 1)
            {
                for (j = 0; j < size; j++)
                {
                    b[j] = bbb[j];
                }
                length = size;
                //parse the array and crop the nonzero parts	
                lx = length;
                // Same trailing and leading trim as D1preprocessing, done on b so that bbb keeps
                // its content.
                while (b[lx - 1] == '0')
                {
                    lx--;
                }
                i = 0;
                while (b[i] == '0')
                {
                    i++;
                }
                lx = lx - i;

                //move the nonzero part to the front of the array
                for (j = 0; j < lx; j++)
                {
                    b[j] = b[j + i];
                }
                counter2 = 0;
                for (j = 0; j < lx; j++)
                {
                    if (b[j] >= '1')
                    {
                        counter2++;
                    }
                }
                // A fully set span reports 1 rather than its length.
                if (counter2 == lx)
                {
                    return 1;
                }
                else
                {
                    return lx;
                }
            }
            if (smallSegLengthx > 1)
            {
                if (smallSegLengthx > 2)
                {
                    smallSegLengthx = 2;
                }
                length = size / smallSegLengthx;
                length = size / smallSegLengthx;
                for (j = 0; j < length; j++)
                {
                    // With the block size capped at 2, the threshold is 1, so both cells of a pair
                    // must be set. Example: "110011" gives pair counts 2, 0 and 2, so b starts
                    // "101".
                    int threshold = smallSegLengthx / 2;
                    counter2 = 0;
                    for (i = 0; i < smallSegLengthx; i++)
                    {
                        if (bbb[j * smallSegLengthx + i] >= '1')
                        {
                            counter2++;
                        }
                    }
                    if (counter2 > threshold)
                    {
                        b[j] = '1';
                    }
                    else
                    {
                        b[j] = '0';
                    }
                }
            }
            //given true and sampling factor, the pattern may be
            //blank, in that case we need to scale back dimensions
            //if this happens in x-dir
            int counter = 0;
            for (k = 0; k < length; k++)
            {
                if (b[k] >= '1')
                {
                    counter++;
                }
            }
            // If the strict rule left every cell blank, the pass is redone with threshold 1, so
            // any set cell in a pair is enough. Example: "100100" then becomes "110" instead of
            // nothing.
            if (counter == 0)
            {
                length = size / smallSegLengthx;
                for (j = 0; j < length; j++)
                {
                    int threshold = 1;
                    counter2 = 0;
                    for (i = 0; i < smallSegLengthx; i++)
                    {
                        if (bbb[j * smallSegLengthx + i] >= '1')
                        {
                            counter2++;
                        }
                    }
                    if (counter2 >= threshold)
                    {
                        b[j] = '1';
                    }
                    else
                    {
                        b[j] = '0';
                    }
                }
            }
            else
            {
                // When the strict pass kept something, the crop below scans up to size cells
                // rather than up to the reduced length.
                length = size;
            }
            counter = 0;
            for (k = 0; k < length; k++)
            {
                if (b[k] >= '1')
                {
                    counter++;
                }
            }
            //parse the array and crop the nonzero parts	
            lx = length;
            while (b[lx - 1] == '0')
            {
                lx--;
            }
            i = 0;
            while (b[i] == '0')
            {
                i++;
            }
            lx = lx - i;
            for (j = 0; j < lx; j++)
            {
                b[j] = b[j + i];
            }
            return lx;
        }

        /// <summary>
        /// Stretches the first minSegLength cells of b by SegLength / minSegLength and marks the
        /// result in c from index start. A run of count set cells beginning at xx becomes
        /// (int)(count * ratio) '1' cells from start + (int)(xx * ratio), so digit values are not
        /// kept. Example: b "101" with minSegLength 3 and SegLength 6 gives ratio 2 and marks
        /// offsets 0, 1, 4 and 5. It only sets cells, so c must be blank beforehand. It returns 0,
        /// also when minSegLength is -1.
        /// </summary>
        private int D1Scalingx1(char[] b, char[] c, int minSegLength, int SegLength, int start)
        {
            double scalingRatio = 1;
            if (minSegLength == -1)
            {
                return 0;
            }
            scalingRatio = (double)SegLength / (double)minSegLength;

            // State 0 scans '0' cells, state 1 walks a run of set cells, and state 2 returns. A
            // run is written out either when a '0' ends it or when flag reaches minSegLength.
            int state = 0;
            int i, j, k, l;
            int flag = -1;
            int number = 0;
            int count = 0;
            char current = b[0];
            int xx = 0;
            int yy = 0;
            while (true)
            {
                switch (state)
                {
                    case 0:
                        flag++;
                        if (flag < minSegLength)
                        {
                            current = b[flag];
                        }
                        if (current == '0' && flag < minSegLength)
                        {
                            state = 0;
                        }
                        else if (current >= '1' && flag < minSegLength)
                        {
                            state = 1;
                            // xx remembers where the run starts; that position is scaled to find
                            // where the stretched run begins.
                            xx = flag;
                        }
                        else if (flag == minSegLength)
                        {
                            state = 2;
                        }
                        else
                        {
                            setText("Scaling error: scalingx1, state 0 \n ");
                        }
                        break;
                    case 1:
                        flag++;
                        if (flag < minSegLength)
                        {
                            current = b[flag];
                        }
                        // count is raised after flag advances, so it counts the cell read on the
                        // previous step and equals the run length when the run ends.
                        count++;
                        if (current >= '1' && flag < minSegLength)
                        {
                            state = 1;
                        }
                        else if (current == '0' && flag < minSegLength)
                        {
                            state = 0;
                            // Truncating both the start and the length can widen the gaps between
                            // runs unevenly when the ratio is not a whole number.
                            yy = (int)(((float)xx) * scalingRatio);
                            number = (int)(((float)count) * scalingRatio);
                            count = 0;
                            for (i = yy; i < yy + number; i++)
                            {
                                c[i + start] = '1';
                            }
                        }
                        else if (flag == minSegLength)
                        {
                            state = 2;
                            yy = (int)(((float)xx) * scalingRatio);
                            number = (int)(((float)count) * scalingRatio);
                            count = 0;
                            for (i = yy; i < yy + number; i++)
                            {
                                c[i + start] = '1';
                            }
                        }
                        else
                        {
                            setText("Scaling error: scalingx1, state 1 \n ");
                        }
                        break;
                    case 2:
                        return 0;
                    default:
                        setText("Scaling error: scalingx1, state default \n ");
                        break;
                }
            }
        }
        /// <summary>
        /// Produces every stretched copy of the prototype b and records each through printarray.
        /// Target lengths run from seglength up to NN - 1 in steps of step. For each length, start
        /// offsets run from 0 to NN - j in steps of 1 + NN / 30; for NN 90 that step is 4. Returns
        /// -1 only when seglength is -1, else 0.
        /// </summary>
        private int D1Scalingx(char[] b, char[] c, char[] position, int seglength, int NN, int step)
        {
            int size = gd.bm_SymxDim;
            int seglengthx = seglength;
            if (seglengthx == -1)
            {
                return -1;
            }
            int i, j;
            int increment = 1 + NN / 30;
            for (j = seglengthx; j < NN; j += step)
            {
                for (i = 0; i < NN - j + 1; i += increment)
                {
                    // D1Scalingx1 writes relative to index 0. The loops below therefore move the
                    // first size cells up by bm_SymStart and fill the cells outside the symbol
                    // region from position.
                    D1Scalingx1(b, c, seglengthx, j, i);
                    // Copying from the top down keeps each source cell intact until it has been
                    // moved, since the target k + bm_SymStart is never below k.
                    for (int k = size - 1; k >= 0; k--)
                    {
                        c[k + gd.bm_SymStart] = c[k];
                    }
                    for (int k = 0; k < gd.bm_SymStart; k++)
                    {
                        c[k] = position[k];
                    }
                    for (int k = gd.bm_SymStart + gd.bm_SymxDim; k < gd.N; k++)
                    {
                        c[k] = position[k];
                    }

                    printarray(c);
                    // c must be blank before the next D1Scalingx1 call, which only sets cells.
                    initc(c);
                }
            }
            return 0;
        }
        /// <summary>
        /// One-dimensional crop used by bm_SymxScaling1D. It copies position into temp with the set
        /// span shifted left by xmin so that it starts at bm_SymStart, and copies cells outside the
        /// region as they are. It reports the span width in smallSegLengthxy[0] and 1 in [1], then
        /// returns 1. When bm_SymxDim is 0 or the region has no set cell, it leaves both values at
        /// -1, returns -1 and does not touch temp.
        /// </summary>
        private int D2preprocessinga(char[] position, char[] temp, int[] smallSegLengthxy)
        {
            int i;
            int count = 0;
            smallSegLengthxy[0] = -1;
            smallSegLengthxy[1] = -1;
            if (gd.bm_SymxDim == 0)
            {
                return -1;
            }
            for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
            {
                if (position[i] >= '1')
                {
                    count++;
                }
            }
            if (count == 0)
            {
                return -1;
            }
            int xmin = xmin1D(position);
            int xmax = xmax1D(position);
            int xxmin, xxmax, yymin, yymax;
            int size = xmax - xmin + 1;
            smallSegLengthxy[0] = size;
            smallSegLengthxy[1] = 1;
            // Clearing temp first is what leaves the cells before the span, and those vacated at
            // the end by the shift, as '0'.
            for (i = 0; i < gd.N; i++)
            {
                temp[i] = '0';
            }
            for (i = 0; i < gd.N; i++)
            {
                if (i < gd.bm_SymStart)
                {
                    temp[i] = position[i];
                }
                else if (i > gd.bm_SymEnd)
                {
                    temp[i] = position[i];
                }
                else if (i >= gd.bm_SymStart + xmin)
                {
                    temp[i - xmin] = position[i];
                    //look at the center part;
                }
            }
            return 1;
        }

        /// <summary>
        /// Halves the cropped 1D pattern. Output cell i takes cells 2i and 2i + 1 of bbb. It is set
        /// when at least one of them is set and carries the digit temp / 2 when that exceeds 1,
        /// where temp is the sum of the two digits. Example: '3' and '1' give '2', while '2' and
        /// '0' give '1'. On a non-blank result, lengthxy becomes (length / 2, 1) and the method
        /// returns 1. Otherwise lengthxy is left as it was and it returns 0.
        /// </summary>
        private int D2smallestPatterna(char[] bbb, char[] b, int[] lengthxy)
        {
            int i, j, k, counter2;

            int length = lengthxy[0];
            for (i = 0; i < gd.N; i++)
            {
                if (i < gd.bm_SymStart)
                {
                    b[i] = bbb[i];
                }
                else if (i > gd.bm_SymEnd)
                {
                    b[i] = bbb[i];
                }
                else
                {
                    b[i] = '0';
                }
            }
            // Integer halving drops an odd last cell: a span of 7 reduces to 3 output cells, and
            // the seventh input cell is never read.
            int newsize = length / 2;
            /**
             * notice threshold=1 is more conservative mode, i.e.,
             * it takes more pixels, while threshold=
             * segmentxsize*segementysize is more agressive.
             * Experiment shows that threshold=1 gives better 
             * performance. For faces, the performance will be
             * better with threshold=1. 
             *
             */
            int threshold = 1;
            if (threshold < 1)
            {
                threshold = 1;
            }

            for (i = 0; i < newsize; i++)
            {
                //these few lines are the key to compress successfully
                counter2 = 0;
                int temp = 0;
                for (j = 0; j < 2; j++)
                {
                    int ii = 2 * i + j;
                    int jj = 0;
                    int top = xytop(ii, jj);
                    if (bbb[top] >= '1')
                    {
                        counter2++;
                        // temp accumulates digit values so the reduced cell can keep an average
                        // weight rather than a plain '1'.
                        temp = temp + bbb[top] - '0';
                    }
                }
                int index = xytop(i, 0);
                if (counter2 >= threshold)
                {
                    // Output positions outside the symbol region are not written, so the outer
                    // cells copied above survive.
                    if (index >= gd.bm_SymStart && index <= gd.bm_SymEnd)
                    {
                        b[index] = '1';
                        if ((temp / 2) > 1)
                        {
                            b[index] = (char)('0' + (temp / 2));
                        }
                    }
                }
                else
                {
                    b[index] = '0';
                }
            }
            // Counts set cells from bm_SymStart up to but not including bm_SymEnd to decide
            // whether the halving kept anything.
            int temporary1 = 0;
            for (j = gd.bm_SymStart; j < gd.bm_SymEnd; j++)
            {
                if (b[j] >= '1')
                {
                    temporary1++;
                }
            }
            if (temporary1 > 0)
            {
                length = newsize;
                lengthxy[0] = length;
                lengthxy[1] = 1;
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Records stretched copies of the 1D prototype b. The target width i starts at seglengthx
        /// times 1.5, truncated, and grows by bm_SymxDim / 10 while it is below bm_SymxDim. Each
        /// width is tried at every even offset from 0 to bm_SymxDim - i, with the height kept at
        /// seglengthy. Example: seglengthx 20 and bm_SymxDim 100 give widths 30, 40 up to 90, and
        /// width 30 is placed at 36 offsets. Each copy is built by D2Scalingxy1, recorded by
        /// D2printarray1, then cleared.
        /// </summary>
        private int D2Scalingxya(char[] b, char[] c, int seglengthx, int seglengthy)
        {
            if (seglengthx == -1 || seglengthy == -1)
            {
                return -1;
            }
            int i, j, k, l;
            int increment = gd.bm_SymxDim / 10;
            int increment1 = 2;
            i = (int)(seglengthx * 1.5);
            j = seglengthy;

            while (i < gd.bm_SymxDim)
            {
                l = 0;
                for (k = 0; k < gd.bm_SymxDim - i + 1; k += increment1)
                {
                    // D2Scalingxy1 leaves c unchanged when a ratio falls below 1. Here widths
                    // never start below seglengthx, and the height ratio stays 1.
                    D2Scalingxy1(b, c, seglengthx, seglengthy, i, j, k, l);
                    D2printarray1(c);
                    initc(c);
                }
                i += increment;
            }
            return 0;
        }

        /**
         * The scaling routine for the 1D data.
         *
         *@param sum the decodeed number
         *@param position the data 
         */
        public void bm_SymxScaling1D(int sum, char[] position)
        {
            // All shifted copies of the unscaled pattern are recorded first; the scaling records
            // follow in the same lists.
            bm_SymxTranslation1D(sum, position);
            // The 1D path works on a single row, and D2printarray1 compares its count against
            // bm_SymxDim * bm_SymyDim / 2, so the height is forced to 1. This change to gd
            // persists after the call.
            gd.bm_SymyDim = 1;
            int seglengthx = 0, seglengthy = 0;
            int i;
            // The work buffers hold a fixed 65000 cells while the loops run to gd.N, so gd.N must
            // not exceed 65000.
            int maxsize = 65000;
            char[] bm_aPattern = new char[maxsize];
            char[] tempchar = new char[maxsize];
            for (i = 0; i < gd.N; i++)
            {
                bm_aPattern[i] = '0';
                tempchar[i] = bm_aPattern[i];
            }
            // The uncropped input is recorded once, before any reduction.
            D2printarray1(position);
            int[] segtemp = new int[3];
            // Crops into tempchar; segtemp[0] receives the cropped width and segtemp[1] the height
            // 1.
            D2preprocessinga(position, tempchar, segtemp);
            seglengthx = segtemp[0];
            seglengthy = segtemp[1];

            //finds out the minimum segment length
            int[] mini = new int[3];
            // The block sizes land in mini. segtemp is then set back to the cropped sizes, which
            // D2smallestPatterna reads as its starting length.
            D2smallestSegmentLength(tempchar, seglengthx, seglengthy, mini);
            segtemp[0] = seglengthx;
            segtemp[1] = seglengthy;

            /*find out the smallest pattern;*/
            D2smallestPatterna(tempchar, bm_aPattern, segtemp);
            // After halving, segtemp holds the prototype width, or still the cropped width when
            // the halving left nothing.
            seglengthx = segtemp[0];
            seglengthy = segtemp[1];
            // tempchar becomes the output buffer for the stretched copies, so it is cleared first.
            for (i = 0; i < gd.N; i++)
            {
                tempchar[i] = '0';
            }
            D2Scalingxya(bm_aPattern, tempchar, seglengthx, seglengthy);
        }
        /// <summary>
        /// Records a 1D copy only when fewer than half of bm_SymxDim cells are set; for bm_SymxDim
        /// 100 that allows at most 49. The count covers all gd.N cells, including those outside the
        /// region. The count goes to bm_order and each set index to bm_index. Unlike the D2
        /// variants, it writes no aux values and no digit values.
        /// </summary>
        private void printarray(char[] a)
        {
            int i, c = 0;
            long counter = 0;
            for (c = 0; c < gd.N; c++)
            {
                if (a[c] >= '1')
                {
                    counter++;
                }
            }
            if (counter < gd.bm_SymxDim / 2)
            {
                gd.bm_order.InsertAfter((int)counter);
                for (i = 0; i < gd.N; i++)
                {
                    if (a[i] >= '1')
                    {
                        gd.bm_index.InsertAfter(i);
                    }
                }
            }
        }
        /// <summary>
        /// Records a 2D copy when its set cells, counted over all gd.N cells, number fewer than
        /// half the grid area; a 64 by 64 grid allows up to 2047. The record is the count in
        /// bm_order, then five aux values (xmin, ymin, bounding-box width, height and 0), then an
        /// index and a digit value in bm_index for each set cell. Denser copies are dropped without
        /// a record.
        /// </summary>
        private void D2printarray(char[] a)
        {
            int i, counter;
            counter = 0;
            for (i = 0; i < gd.N; i++)
            {
                if (a[i] >= '1')
                {
                    counter++;
                }
            }
            if (counter < (gd.bm_SymxDim * gd.bm_SymyDim) / 2)
            {
                gd.bm_order.InsertAfter(counter);
                int xmin = xmin2D(a);
                int xmax = xmax2D(a);
                int ymin = ymin2D(a);
                int ymax = ymax2D(a);
                gd.bm_aux.InsertAfter(xmin);
                gd.bm_aux.InsertAfter(ymin);
                gd.bm_aux.InsertAfter(xmax - xmin + 1);
                gd.bm_aux.InsertAfter(ymax - ymin + 1);
                gd.bm_aux.InsertAfter(0);
                for (i = 0; i < gd.N; i++)
                {
                    if (a[i] >= '1')
                    {
                        gd.bm_index.InsertAfter(i);
                        gd.bm_index.InsertAfter(a[i] - '0');
                    }
                }
            }
        }
        /// <summary>
        /// 1D counterpart of D2printarray with the same half-area limit, so it relies on bm_SymyDim
        /// being 1. The aux values are the start from xmin1D, the span width and three zeros, which
        /// keeps the five-value layout of the 2D records.
        /// </summary>
        private void D2printarray1(char[] a)
        {
            int i, counter;
            counter = 0;
            for (i = 0; i < gd.N; i++)
            {
                if (a[i] >= '1')
                {
                    counter++;
                }
            }
            if (counter < (gd.bm_SymxDim * gd.bm_SymyDim) / 2)
            {
                gd.bm_order.InsertAfter(counter);
                int xmin = xmin1D(a);
                int xmax = xmax1D(a);
                gd.bm_aux.InsertAfter(xmin);
                gd.bm_aux.InsertAfter(xmax - xmin + 1);
                gd.bm_aux.InsertAfter(0);
                gd.bm_aux.InsertAfter(0);
                gd.bm_aux.InsertAfter(0);
                for (i = 0; i < gd.N; i++)
                {
                    if (a[i] >= '1')
                    {
                        gd.bm_index.InsertAfter(i);
                        gd.bm_index.InsertAfter(a[i] - '0');
                    }
                }
            }
        }
        /// <summary>
        /// 2D crop. It copies position into temp with the pattern's bounding box moved to grid cell
        /// (0, 0) as xytop counts it, and keeps the cells outside the region. It returns the box
        /// width and height in smallSegLengthxy. When the grid area is 0 or the region has no set
        /// cell, it returns -1 with both sizes at -1 and leaves temp untouched.
        /// </summary>
        private int D2preprocessing(char[] position, char[] temp, int[] smallSegLengthxy)
        {
            int i;
            int count = 0;
            smallSegLengthxy[0] = -1;
            smallSegLengthxy[1] = -1;
            if (gd.bm_SymxDim * gd.bm_SymyDim == 0)
            {
                return -1;
            }
            for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
            {
                if (position[i] >= '1')
                {
                    count++;
                }
            }
            if (count == 0)
            {
                return -1;
            }
            int xmin = xmin2D(position);
            int xmax = xmax2D(position);
            int j, k, ii, jj;
            // xxmin and yymin hold the box width and height, not minimum coordinates.
            int xxmin = xmax - xmin + 1;
            ii = ymin2D(position);
            jj = ymax2D(position);
            int yymin = jj - ii + 1;
            smallSegLengthxy[0] = xxmin;
            smallSegLengthxy[1] = yymin;
            // Each index is cleared as the loop reaches it. Region cells from bm_SymStart + xmin +
            // ymin * bm_SymxDim onward, blank or set, are placed at their coordinates minus the
            // box corner.
            for (j = 0; j < gd.N; j++)
            {
                temp[j] = '0';
                if (j < gd.bm_SymStart)
                {
                    temp[j] = position[j];
                }
                else if (j > gd.bm_SymEnd)
                {
                    temp[j] = position[j];
                }
                else if (j >= gd.bm_SymStart + xmin + ii * gd.bm_SymxDim)
                {
                    int i1 = ptox(j);
                    int j1 = ptoy(j);
                    i1 = i1 - xmin;
                    j1 = j1 - ii;
                    int top = xytop(i1, j1);
                    temp[top] = position[j];
                    //look at the center part;
                }
            }
            return 1;
        }
        /// <summary>
        /// Picks the block size that D2smallestPattern uses on each axis: 1 for a length of 10 or
        /// less and 2 above, written to xyout[0] and xyout[1]. Example: a 40 by 8 box gives (2, 1).
        /// It returns -1 with both set to -1 when gd.N is 0 or no cell from bm_SymStart up to but
        /// not including bm_SymEnd is set. bbb is read only for that check.
        /// </summary>
        private int D2smallestSegmentLength(char[] bbb, int lengthx, int lengthy, int[] xyout)
        {
            int i;
            int counter = 0;
            int size;
            xyout[0] = xyout[1] = -1;
            if (gd.N == 0)
            {
                return -1;
            }
            for (i = gd.bm_SymStart; i < gd.bm_SymEnd; i++)
            {
                if (bbb[i] >= '1')
                {
                    counter++;
                }
            }
            if (counter == 0)
            {
                return -1;
            }
            //asymptotically the prototype size decided by
            //the segementsize evaluated in min() function
            size = lengthx;
            if (size <= 10)
            {
                xyout[0] = 1;
            }
            else
            {
                xyout[0] = 2;
            }
            size = lengthy;
            if (size <= 10)
            {
                xyout[1] = 1;
            }
            else
            {
                xyout[1] = 2;
            }
            return 1;
        }
        /// <summary>
        /// Shrinks the cropped 2D pattern bbb into b by blocks of the sizes D2smallestSegmentLength
        /// picks, and writes the reduced width and height back into lengthxy. Blocks of 1 by 1 copy
        /// bbb unchanged and leave lengthxy as it was. Otherwise up to three passes run, each with
        /// a lower or equal threshold, until some region cell is set. Returns -1 when either size
        /// is unknown, and 1 otherwise.
        /// </summary>
        private int D2smallestPattern(char[] bbb, char[] b, int[] lengthxy)
        {
            int i, j, k, counter2;
            int[] array = new int[2];
            if (lengthxy[0] == -1 || lengthxy[1] == -1)
            {
                return -1;
            }
            int lengthx = lengthxy[0];
            int lengthy = lengthxy[1];
            D2smallestSegmentLength(bbb, lengthx, lengthy, array);
            if (array[0] == -1 || array[1] == -1)
            {
                return -1;
            }
            //special case when smallsegmentlength == 1
            if (array[0] == 1 && array[1] == 1)
            {
                for (i = 0; i < gd.N; i++)
                {
                    b[i] = bbb[i];
                }
                return 1;
            }
            for (i = 0; i < gd.N; i++)
            {
                if (i < gd.bm_SymStart)
                {
                    b[i] = bbb[i];
                }
                else if (i > gd.bm_SymEnd)
                {
                    b[i] = bbb[i];
                }
                else
                {
                    b[i] = '0';
                }
            }
            // Example: a 40 by 8 box with 2 by 1 blocks reduces to 20 by 8.
            int newsize = lengthx / array[0];
            int newsize1 = lengthy / array[1];

            /**
             * notice threshold=2 is more conservative mode, i.e.,
             * it takes more pixels, while threshold=
             * segmentxsize*segementysize is more agressive. 
             * Experiment shows that threshold=2 gives better performance.
             * In fact threshold=1 is the best for prototype training
             */
            int threshold = (array[0] * array[1]) / 2;
            // A reduced cell is set only when more than threshold of its block's cells are set.
            // With 2 by 2 blocks that means 3 or 4 of 4; with 2 by 1 blocks, both cells.
            if (threshold < 1)
            {
                threshold = 1;
            }
            for (i = 0; i < newsize; i++)
            {
                for (j = 0; j < newsize1; j++)
                {
                    //these few lines are the key to compress successfully
                    counter2 = 0;

                    int temp = 0;
                    for (int ii = 0; ii < array[0]; ii++)
                    {
                        for (int jj = 0; jj < array[1]; jj++)
                        {
                            // iii and jjj walk the block's cells in bbb. The reduced cell goes to
                            // xytop(i, j), so the prototype also starts at the corner.
                            int iii = array[0] * i + ii;
                            int jjj = array[1] * j + jj;

                            k = xytop(iii, jjj);
                            if (bbb[k] >= '1')
                            {
                                counter2++;
                                temp = temp + bbb[k] - '0';
                            }
                        }
                    }
                    int top = xytop(i, j);
                    if (counter2 > threshold)
                    {
                        if (top >= gd.bm_SymStart && top <= gd.bm_SymEnd)
                        {
                            b[top] = '1';
                            // The digit is the block's summed value divided by the full block
                            // area. Example: '3', '3', '3' and '1' sum to 10, and 10 / 4 is 2, so
                            // the cell gets '2'. An average of 1 or less stays '1'.
                            if (temp / (array[0] * array[1]) > 1)
                            {
                                b[top] = (char)('0' + temp / (array[0] * array[1]));
                            }
                        }
                    }
                    else
                    {
                        b[top] = '0';
                    }
                }
            }
            int temporary1 = 0;
            for (j = gd.bm_SymStart; j < gd.bm_SymEnd; j++)
            {
                if (b[j] >= '1')
                {
                    temporary1++;
                }
            }
            if (temporary1 > 0)
            {
                lengthx = newsize;
                lengthy = newsize1;
                lengthxy[0] = lengthx;
                lengthxy[1] = lengthy;
                return 1;
            }
            else if (temporary1 == 0)
            {
                // Second pass: a threshold of 2 or more is halved, so 2 by 2 blocks then need 2
                // set cells; a threshold of 1 is kept.
                if (threshold >= 2)
                {
                    threshold = threshold / 2;
                }
                for (i = 0; i < newsize; i++)
                {
                    for (j = 0; j < newsize1; j++)
                    {
                        //these few lines are the key to compress successfully
                        counter2 = 0;

                        int temp = 0;
                        for (int ii = 0; ii < array[0]; ii++)
                        {
                            for (int jj = 0; jj < array[1]; jj++)
                            {
                                int iii = array[0] * i + ii;
                                int jjj = array[1] * j + jj;

                                k = xytop(iii, jjj);
                                if (bbb[k] >= '1')
                                {
                                    counter2++;
                                    temp = temp + bbb[k] - '0';
                                }
                            }
                        }
                        int top = xytop(i, j);
                        if (counter2 > threshold)
                        {
                            if (top >= gd.bm_SymStart && top <= gd.bm_SymEnd)
                            {
                                b[top] = '1';
                                if (temp / (array[0] * array[1]) > 1)
                                {
                                    b[top] = (char)('0' + temp / (array[0] * array[1]));
                                }
                            }
                        }
                        else
                        {
                            b[top] = '0';
                        }
                    }
                }
            }
            temporary1 = 0;
            for (j = gd.bm_SymStart; j < gd.bm_SymEnd; j++)
            {
                if (b[j] >= '1')
                {
                    temporary1++;
                }
            }
            if (temporary1 > 0)
            {
                lengthx = newsize;
                lengthy = newsize1;
                lengthxy[0] = lengthx;
                lengthxy[1] = lengthy;
                return 1;
            }
            {
                //assumption: lengthx==size and lengthy==1
                threshold = 1;
                // Reached only when the second pass also left the region blank. It runs once more
                // with threshold 1, and whatever the outcome, the reduced sizes are reported
                // below.
                for (i = 0; i < newsize; i++)
                {
                    for (j = 0; j < newsize1; j++)
                    {
                        //these few lines are the key to compress successfully
                        counter2 = 0;

                        int temp = 0;
                        for (int ii = 0; ii < array[0]; ii++)
                        {
                            for (int jj = 0; jj < array[1]; jj++)
                            {
                                int iii = array[0] * i + ii;
                                int jjj = array[1] * j + jj;

                                k = xytop(iii, jjj);
                                if (bbb[k] >= '1')
                                {
                                    counter2++;
                                    temp = temp + bbb[k] - '0';
                                }
                            }
                        }
                        int top = xytop(i, j);
                        if (counter2 > threshold)
                        {
                            if (top >= gd.bm_SymStart && top <= gd.bm_SymEnd)
                            {
                                b[top] = '1';
                                if (temp / (array[0] * array[1]) > 1)
                                {
                                    b[top] = (char)('0' + temp / (array[0] * array[1]));
                                }
                            }
                        }
                        else
                        {
                            b[top] = '0';
                        }
                    }
                }
            }
            lengthx = newsize;
            lengthy = newsize1;
            lengthxy[0] = lengthx;
            lengthxy[1] = lengthy;
            return 1;
        }

        /// <summary>
        /// Builds one magnified copy in c. The minSegLengthx by minSegLengthy prototype at b's
        /// corner is scaled by SegLength / minSegLength on each axis and placed with its corner at
        /// (xstart, ystart). Cells outside the region come from b, and the region is cleared first.
        /// When a size is -1 or a ratio is below 1, it returns -1 without touching c; otherwise it
        /// returns 0.
        /// </summary>
        private int D2Scalingxy1(char[] b, char[] c, int minSegLengthx, int minSegLengthy, int SegLengthx, int SegLengthy, int xstart, int ystart)
        {
            double scalingRatiox = 1;
            double scalingRatioy = 1;
            if (minSegLengthx == -1 || minSegLengthy == -1)
            {
                return -1;
            }
            scalingRatiox = (double)SegLengthx / (double)minSegLengthx;
            if (scalingRatiox < 1)
            {
                return -1;
            }
            scalingRatioy = (double)SegLengthy / (double)minSegLengthy;
            if (scalingRatioy < 1)
            {
                return -1;
            }
            int i, j, k, l, m, n;
            for (i = 0; i < gd.N; i++)
            {
                if (i < gd.bm_SymStart)
                {
                    c[i] = b[i];
                }
                else if (i > gd.bm_SymEnd)
                {
                    c[i] = b[i];
                }
                else
                {
                    c[i] = '0';
                }
            }
            int seglengthx = minSegLengthx;
            int seglengthy = minSegLengthy;
            int temp;
            int xstep;
            // gd.scalingType sets the sampling step over the prototype: 1 for type 0, 2 for type 1
            // and 3 otherwise. Skipped prototype cells are not copied at all.
            if (gd.scalingType == 0) { xstep = 1; }
            else if (gd.scalingType == 1) { xstep = 2; }
            else { xstep = 3; };
            for (i = 0; i < seglengthx; i += xstep)
            {
                for (k = 0; k < seglengthy; k += xstep)
                {
                    temp = xytop(i, k);
                    if (b[temp] >= '1')
                    {
                        // Prototype column i covers target columns (int)(i * ratio) through
                        // (int)((i + 0.99) * ratio). Example with ratio 2.5: column 0 covers 0 to
                        // 2 and column 1 covers 2 to 4, so column 2 is shared and the later write
                        // wins.
                        for (m = (int)(i * scalingRatiox); m <= (int)((i + 0.99) * scalingRatiox); m++)
                        {
                            for (n = (int)(k * scalingRatioy); n <= (int)((k + 0.99) * scalingRatioy); n++)
                            {
                                l = xytop(xstart + m, ystart + n);
                                // Targets outside the symbol region are dropped, so a large copy
                                // near the edge is clipped.
                                if (l >= gd.bm_SymStart && l <= gd.bm_SymEnd)
                                {
                                    // The prototype cell's digit value is copied, not just '1'.
                                    c[l] = b[temp];
                                }
                            }
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Records magnified copies of the 2D prototype b. Width and height start at the prototype
        /// sizes and both grow by 5 per round, or 4 when gd.scalingType is 3, while either is below
        /// its grid size. Each size is placed at offsets stepped by 3 on both axes, built in c,
        /// recorded by D2printarray, then cleared. Example: a 10 by 6 prototype on a 32 by 32 grid
        /// runs sizes from 10 by 6 to 35 by 31.
        /// </summary>
        private int D2Scalingxy(char[] b, char[] c, int seglengthx, int seglengthy)
        {
            if (seglengthx == -1 || seglengthy == -1)
            {
                return -1;
            }
            int i, j, k, l, increaseratiox, increasetatioy;
            int incrementx = 5;
            increasetatioy = 5;
            if (gd.scalingType == 3)
            {
                incrementx = 4;
                increasetatioy = 4;
            }
            int xy = 3;
            int xytransl = 3;
            i = seglengthx;
            j = seglengthy;

            while (i < gd.bm_SymxDim || j < gd.bm_SymyDim)
            {
                // Once one size has passed its grid size, the offset range is empty, so that round
                // records nothing while the loop continues for the other axis; the 35 by 31 round
                // above yields no copies.
                for (k = 0; k < gd.bm_SymxDim - i + 1; k += xytransl)
                {
                    for (l = 0; l < gd.bm_SymyDim - j + 1; l += xytransl)
                    {
                        D2Scalingxy1(b, c, seglengthx, seglengthy, i, j, k, l);
                        D2printarray(c);
                        initc(c);
                    }
                }
                i += incrementx;
                j += increasetatioy;
            }
            return 0;
        }

        public void bm_SymxScaling2D(int sum, char[] position)
        {
        }
        public void bm_SymyScaling2D(int sum, char[] position)
        {
        }
        /**
         * The scaling routine for the 2D data.
         *
         *@param sum the decodeed number
         *@param position the data 
         */
        public void bm_SymxyScaling2D(int sum, char[] position)
        {
            int smallSegLengthx = 0, smallSegLengthy = 0;
            int i;
            // Order of steps: record the input, crop it to the corner, shrink it to a prototype,
            // record the prototype, then record its magnified copies. The buffers are 65000 cells,
            // so gd.N must not exceed that.
            int maxsize = 65000;
            char[] bbb = new char[maxsize];
            char[] temppattern = new char[maxsize];
            for (i = 0; i < gd.N; i++)
            {
                bbb[i] = '0';
                temppattern[i] = bbb[i];
            }
            /*Do the preprocessing:
            Remove the blank sides of the image and 
            calculate the smallestsegemntlength*/
            D2printarray(position);
            int[] segtemp = new int[3];
            // segtemp receives the cropped width and height, which D2smallestPattern reads and
            // then replaces with the prototype sizes.
            D2preprocessing(position, temppattern, segtemp);
            smallSegLengthx = segtemp[0];
            smallSegLengthy = segtemp[1];

            //finds out the minimum segment length
            int[] mini = new int[3];
            // The block sizes in mini are worked out here; D2smallestPattern also derives them
            // again from segtemp itself.
            D2smallestSegmentLength(temppattern, smallSegLengthx, smallSegLengthy, mini);
            int minSegLengthx = mini[0];
            int minSegLengthy = mini[1];

            smallSegLengthx = mini[0];
            smallSegLengthy = mini[1];
            /*find out the smallest pattern;*/
            D2smallestPattern(temppattern, bbb, segtemp);
            // After shrinking, segtemp holds the prototype sizes, or the cropped sizes when 1 by 1
            // blocks meant no reduction. These become the starting sizes of the magnification.
            smallSegLengthx = segtemp[0];
            smallSegLengthy = segtemp[1];
            // The prototype is recorded as its own copy before any magnification.
            D2printarray(bbb);
            // temppattern now serves as the output buffer for the magnified copies, so it is
            // cleared first.
            for (int j = 0; j < gd.N; j++)
            {
                temppattern[j] = '0';
            }
            D2Scalingxy(bbb, temppattern, smallSegLengthx, smallSegLengthy);
        }

        /// <summary>
        /// Records a copy like D2printarray but takes the aux values from the caller instead of
        /// measuring the bounding box, storing them as xi, yj, seglengthx, seglengthy and 0. The
        /// increment overload of D2Scalingxy passes size first and offset second, so the stored
        /// order is offset x, offset y, width, height. That matches the layout of the measured
        /// variant.
        /// </summary>
        private void D2printarray(char[] a, int seglengthx, int seglengthy, int xi, int yj)
        {
            int i, counter;
            counter = 0;
            for (i = 0; i < gd.N; i++)
            {
                if (a[i] >= '1')
                {
                    counter++;
                }
            }
            if (counter < (gd.bm_SymxDim * gd.bm_SymyDim) / 2)
            {
                gd.bm_order.InsertAfter(counter);
                gd.bm_aux.InsertAfter(xi);
                gd.bm_aux.InsertAfter(yj);
                gd.bm_aux.InsertAfter(seglengthx);
                gd.bm_aux.InsertAfter(seglengthy);
                gd.bm_aux.InsertAfter(0);
                for (i = 0; i < gd.N; i++)
                {
                    if (a[i] >= '1')
                    {
                        gd.bm_index.InsertAfter(i);
                        gd.bm_index.InsertAfter(a[i] - '0');
                    }
                }
            }
        }
        /// <summary>
        /// Same sweep as the fixed-step D2Scalingxy, except that sizes grow by 2 * increment per
        /// round and offsets step by increment. Each record also carries the intended size and
        /// offset rather than a measured box. With increment 6, sizes grow by 12 and offsets step
        /// by 6.
        /// </summary>
        private int D2Scalingxy(char[] b, char[] c, int seglengthx, int seglengthy, int increment)
        {
            if (seglengthx == -1 || seglengthy == -1)
            {
                return -1;
            }
            int i, j, k, l, increaseratiox, increasetatioy;
            int incrementx = increment * 2;
            increasetatioy = increment * 2;
            int xy = increment;
            int xytransl = increment;
            i = seglengthx;
            j = seglengthy;

            while (i < gd.bm_SymxDim || j < gd.bm_SymyDim)
            {
                for (k = 0; k < gd.bm_SymxDim - i + 1; k += xytransl)
                {
                    for (l = 0; l < gd.bm_SymyDim - j + 1; l += xytransl)
                    {
                        D2Scalingxy1(b, c, seglengthx, seglengthy, i, j, k, l);
                        D2printarray(c, i, j, k, l);
                        initc(c);
                    }
                }
                i += incrementx;
                j += increasetatioy;
            }
            return 0;
        }
        /**
         * The scaling routine for the 2D data.
         *
         *@param sum the decodeed number
         *@param position the data 
         *@param increment the increment step of prototype size
         */
        public void bm_SymxyScaling2D(int sum, char[] position, int increment)
        {
            // Same pipeline as the two-argument overload; only the final sweep differs, taking its
            // steps from increment.
            int smallSegLengthx = 0, smallSegLengthy = 0;
            int i;
            int maxsize = 65000;
            char[] bbb = new char[maxsize];
            char[] temppattern = new char[maxsize];
            for (i = 0; i < gd.N; i++)
            {
                bbb[i] = '0';
                temppattern[i] = bbb[i];
            }
            D2printarray(position);
            int[] segtemp = new int[3];
            D2preprocessing(position, temppattern, segtemp);
            smallSegLengthx = segtemp[0];
            smallSegLengthy = segtemp[1];

            //finds out the minimum segment length
            int[] mini = new int[3];
            D2smallestSegmentLength(temppattern, smallSegLengthx, smallSegLengthy, mini);
            int minSegLengthx = mini[0];
            int minSegLengthy = mini[1];

            smallSegLengthx = mini[0];
            smallSegLengthy = mini[1];
            /*find out the smallest pattern;*/
            D2smallestPattern(temppattern, bbb, segtemp);
            smallSegLengthx = segtemp[0];
            smallSegLengthy = segtemp[1];
            D2printarray(bbb);
            for (int j = 0; j < gd.N; j++)
            {
                temppattern[j] = '0';
            }
            D2Scalingxy(bbb, temppattern, smallSegLengthx, smallSegLengthy, increment);
        }
        /// <summary>
        /// Centres the pattern for rotation. Each set region cell is shifted so that the left and
        /// right margins, and the top and bottom margins, become equal to within one cell. The box
        /// position and size are stored in the fields, and the angle is reset to 0. Only set cells
        /// are written, so temp must be blank beforehand. Returns -1 for an empty grid or region,
        /// else 1.
        /// </summary>
        private int D2rotatepreprocessing(char[] position, char[] temp)
        {
            int i;
            int count = 0;
            if (gd.bm_SymxDim * gd.bm_SymyDim == 0)
            {
                return -1;
            }
            for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
            {
                if (position[i] >= '1')
                {
                    count++;
                }
            }
            if (count == 0)
            {
                return -1;
            }
            int xmin = xmin2D(position);
            int xmax = xmax2D(position);
            int j, k, ii, jj;
            int xxmin = xmin;
            int xxmax = gd.bm_SymxDim - 1 - xmax;
            ii = ymin2D(position);
            jj = ymax2D(position);
            int yymin = ii;
            int yymax = gd.bm_SymyDim - 1 - jj;
            // Example: with bm_SymxDim 20 and the box in columns 2 to 9, the margins are 2 and 10,
            // so offsetx is 4 and the box moves to columns 6 to 13 with 6 free on each side. A box
            // right of centre gets a negative offset and moves left.
            int offsetx = (xxmax - xxmin) / 2;
            int offsety = (yymax - yymin) / 2;
            // The fields receive the box corner after centring, with the width and height left
            // unchanged.
            xStarteldefen = xmin + offsetx;
            yStarteldefen = ii + offsety;
            xLengtheldefen = xmax - xmin + 1;
            yLengtheldefen = jj - ii + 1;
            zAngleeldefen = 0;
            for (j = 0; j < gd.N; j++)
            {
                if (position[j] >= '1')
                {
                    if (j < gd.bm_SymStart)
                    {
                        temp[j] = position[j];
                    }
                    else if (j > gd.bm_SymEnd)
                    {
                        temp[j] = position[j];
                    }
                    else if (j >= gd.bm_SymStart + xmin + ii * gd.bm_SymxDim)
                    {
                        int i1 = ptox(j);
                        int j1 = ptoy(j);
                        i1 = i1 + offsetx;
                        j1 = j1 + offsety;
                        int top = xytop(i1, j1);
                        // Cells that would land outside the region are dropped.
                        if (top >= gd.bm_SymStart && top <= gd.bm_SymEnd)
                        {
                            temp[top] = position[j];
                        }
                        //look at the center part;
                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// Rotates every set region cell of temp by theta radians about the point ((bm_SymxDim - 2)
        /// / 2, (bm_SymyDim - 2) / 2) and writes it into b with its digit. Set cells outside the
        /// region are copied as they are. Mapping runs from source to target, so two sources can
        /// meet in one target, where the later one wins, and some cells inside the rotated shape
        /// can stay empty. b is not cleared here.
        /// </summary>
        private int D2rotate(char[] temp, char[] b, double theta)
        {
            int i;
            int count = 0;
            if (gd.bm_SymxDim * gd.bm_SymyDim == 0)
            {
                return -1;
            }
            for (i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
            {
                if (temp[i] >= '1')
                {
                    count++;
                }
            }
            if (count == 0)
            {
                return -1;
            }
            int j;
            for (j = 0; j < gd.N; j++)
            {
                if (temp[j] >= '1')
                {
                    if (j < gd.bm_SymStart)
                    {
                        b[j] = temp[j];
                    }
                    else if (j > gd.bm_SymEnd)
                    {
                        b[j] = temp[j];
                    }
                    else
                    {
                        int i1 = ptox(j);
                        int j1 = ptoy(j);
                        int k;
                        double old_x = i1 - (gd.bm_SymxDim - 2) / 2.0;
                        // The y offset is taken as the centre minus the row, so the rotation runs
                        // with y growing opposite to the row index; the result is mapped back the
                        // same way.
                        double old_y = (gd.bm_SymyDim - 2) / 2.0 - j1;
                        double new_x = old_x * Math.Cos(theta) - old_y * Math.Sin(theta);
                        double new_y = old_x * Math.Sin(theta) + old_y * Math.Cos(theta);
                        // For the column, adding 0.5 before the int cast rounds non-negative
                        // values to the nearest cell. Example on a 10 by 10 grid with centre (4,
                        // 4): cell (6, 4) at theta pi/2 has offsets (2, 0), rotates to (0, 2), and
                        // lands at column 4, row (int)1.5, which is 1.
                        i1 = (int)(new_x + (gd.bm_SymxDim - 2) / 2.0 + 0.5);
                        j1 = (int)((gd.bm_SymyDim - 2) / 2.0 - new_y - 0.5);
                        k = xytop(i1, j1);
                        // Targets outside the region are discarded, so large angles can cut off
                        // the corners of a pattern.
                        if (k >= gd.bm_SymStart && k <= gd.bm_SymEnd)
                        {
                            b[k] = temp[j];
                        }
                        //look at the center part;
                    }
                }
            }
            return 1;
        }
        /**
         * The rotation algorithm for z axis 2D data.
         *
         *@param sum the decodeed number
         *@param position[] the data 
         */
        public void bm_SymzRotate2D(int sum, char[] position)
        {
            // Clears the angle and size fields so that values from an earlier call cannot reach
            // these records.
            xStarteldefen = 0;
            yStarteldefen = 0;
            xLengtheldefen = 0;
            yLengtheldefen = 0;
            zAngleeldefen = 0;
            int i, j, k, l;
            int maxsize = 65000;
            char[] temppattern = new char[maxsize];
            for (j = 0; j < gd.N; j++)
            {
                temppattern[j] = '0';
            }
            // SetOfSymmetryIndex is 3 while the translation and rotation records are produced, and
            // becomes 5 once all of them are done.
            gd.SetOfSymmetryIndex = 3;
            // The unrotated input is recorded first, at every translation offset.
            bm_Symxytranslation2D(sum, position);
            // Centres the pattern and fills the size fields used by every rotated record.
            D2rotatepreprocessing(position, temppattern);
            for (k = 0; k < gd.N; k++)
            {
                position[k] = '0';
            }
            // The caller's position array is overwritten with the centred pattern, and every
            // rotation below starts from it.
            for (k = 0; k < gd.N; k++)
            {
                position[k] = temppattern[k];
            }
            for (k = 0; k < gd.N; k++)
            {
                temppattern[k] = '0';
            }
            gd.SetOfSymmetryIndex = 3;

            int ll;
            // gd.rotationType picks the angles and the translation step. Type 0 turns in 10-degree
            // steps from 10 to 350 with step 6, and types 3, 4 and 5 use the same angles with
            // steps 3, 2 and 1. Type 1 covers 1 to 5 and 355 to 359 degrees, and type 2 covers 1
            // to 10 and 350 to 359 degrees, both with step 6. Any other value records no
            // rotations.
            if (gd.rotationType == 0)
            {
                for (ll = 1; ll < 36; ll++)
                {
                    D2rotate(position, temppattern, 0.1745329 * ll);
                    // The rotated copy's own set count, not the input's, is what each of its
                    // translation records stores in bm_order.
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    // zAngleeldefen is set before the call because bm_Symxytranslation2DEldefen
                    // copies it into every aux record it writes.
                    zAngleeldefen = ll * 10;
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    // temppattern is cleared because D2rotate only writes set cells and would
                    // otherwise leave the previous angle's cells behind.
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
            }
            else if (gd.rotationType == 3)
            {
                for (ll = 1; ll < 36; ll++)
                {
                    D2rotate(position, temppattern, 0.1745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    zAngleeldefen = ll * 10;
                    bm_Symxytranslation2DEldefen(i, temppattern, 3);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
            }
            else if (gd.rotationType == 4)
            {
                for (ll = 1; ll < 36; ll++)
                {
                    D2rotate(position, temppattern, 0.1745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    zAngleeldefen = ll * 10;
                    bm_Symxytranslation2DEldefen(i, temppattern, 2);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
            }
            else if (gd.rotationType == 5)
            {
                for (ll = 1; ll < 36; ll++)
                {
                    D2rotate(position, temppattern, 0.1745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    zAngleeldefen = ll * 10;
                    bm_Symxytranslation2DEldefen(i, temppattern, 1);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
            }
            //Add adapted to face recognition GLOBAL
            else if (gd.rotationType == 1)
            {
                for (ll = 1; ll < 6; ll++)
                {
                    D2rotate(position, temppattern, 0.01745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    // For these small angles the field holds the angle in degrees directly, from 1
                    // to 5 and then 355 to 359.
                    zAngleeldefen = ll;
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
                for (ll = 355; ll < 360; ll++)
                {
                    D2rotate(position, temppattern, 0.01745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    zAngleeldefen = ll;
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
            }
            //ADD face recognition
            else if (gd.rotationType == 2)
            {
                for (ll = 1; ll < 11; ll++)
                {
                    D2rotate(position, temppattern, 0.01745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    zAngleeldefen = ll;
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
                for (ll = 350; ll < 360; ll++)
                {
                    D2rotate(position, temppattern, 0.01745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    zAngleeldefen = ll;
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
            }
            // Marks the end of the rotation records.
            gd.SetOfSymmetryIndex = 5;
        }
        /**
         * this is an obselete function
         */
        public void bm_SymzRotate2DOld(int sum, char[] position)
        {
            // Same steps as bm_SymzRotate2D for rotation types 0, 1 and 2. However, the fields are
            // not cleared first and zAngleeldefen is never set per angle, so when centring
            // succeeds every record carries the box size D2rotatepreprocessing measured and angle
            // 0.
            int i, j, k, l;
            int maxsize = 65000;
            char[] temppattern = new char[maxsize];
            for (j = 0; j < gd.N; j++)
            {
                temppattern[j] = '0';
            }
            gd.SetOfSymmetryIndex = 3;
            bm_Symxytranslation2D(sum, position);
            D2rotatepreprocessing(position, temppattern);
            for (k = 0; k < gd.N; k++)
            {
                position[k] = '0';
            }
            for (k = 0; k < gd.N; k++)
            {
                position[k] = temppattern[k];
            }
            for (k = 0; k < gd.N; k++)
            {
                temppattern[k] = '0';
            }
            gd.SetOfSymmetryIndex = 3;

            int ll;
            if (gd.rotationType == 0)
            {
                for (ll = 1; ll < 36; ll++)
                {
                    D2rotate(position, temppattern, 0.1745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
            }
            else if (gd.rotationType == 1)
            {
                for (ll = 1; ll < 6; ll++)
                {
                    D2rotate(position, temppattern, 0.01745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
                for (ll = 355; ll < 360; ll++)
                {
                    D2rotate(position, temppattern, 0.01745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
            }
            else if (gd.rotationType == 2)
            {
                for (ll = 1; ll < 11; ll++)
                {
                    D2rotate(position, temppattern, 0.01745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
                for (ll = 350; ll < 360; ll++)
                {
                    D2rotate(position, temppattern, 0.01745329 * ll);
                    i = 0;
                    for (k = 0; k < gd.N; k++)
                    {
                        if (temppattern[k] >= '1')
                        {
                            i++;
                        }
                    }
                    bm_Symxytranslation2DEldefen(i, temppattern, 6);
                    for (k = 0; k < gd.N; k++)
                    {
                        temppattern[k] = '0';
                    }
                }
            }
            gd.SetOfSymmetryIndex = 5;
        }
        private void bm_SymzRotatexScaling2D(int sum, char[] position)
        {
        }
        private void bm_SymzRotateyScaling2D(int sum, char[] position)
        {
        }
        /**
         * The rotation and scaling routine for the 2D data.
         *
         *@param sum the decodeed number
         *@param position the data 
         */
        public void bm_SymzRotatexyScaling2D(int sum, char[] position)
        {
            // Records the input at every translation offset and centres it into position as
            // bm_SymzRotate2D does. It then runs the full scaling pipeline, with increment 6, on
            // each rotated copy. SetOfSymmetryIndex ends at 6.
            int i, j, k, ll;
            int maxsize = 65000;
            char[] temppattern = new char[maxsize];
            for (j = 0; j < gd.N; j++)
            {
                temppattern[j] = '0';
            }
            gd.SetOfSymmetryIndex = 3;
            bm_Symxytranslation2D(sum, position);
            D2rotatepreprocessing(position, temppattern);
            for (k = 0; k < gd.N; k++)
            {
                position[k] = '0';
            }
            for (k = 0; k < gd.N; k++)
            {
                position[k] = temppattern[k];
            }
            for (k = 0; k < gd.N; k++)
            {
                temppattern[k] = '0';
            }
            gd.SetOfSymmetryIndex = 3;
            // ll takes the odd values 1 to 35, giving 18 angles of 10, 30 and so on up to 350
            // degrees.
            for (ll = 1; ll < 36; ll += 2)
            {
                D2rotate(position, temppattern, 0.1745329 * ll);
                i = 0;
                for (k = 0; k < gd.N; k++)
                {
                    if (temppattern[k] >= '1')
                    {
                        i++;
                    }
                }
                // sum is the rotated copy's set count. The scaling pipeline records the copy
                // itself, its prototype and all of its magnified copies.
                bm_SymxyScaling2D(i, temppattern, 6);
                for (k = 0; k < gd.N; k++)
                {
                    temppattern[k] = '0';
                }
            }
            gd.SetOfSymmetryIndex = 6;
        }
        private void bm_SymzRotatexyScaling2Dold(int sum, char[] position)
        {
            // Rotates the centred pattern by four quarter turns, starting at 0. For each turn it
            // records the rotated copy, crops and shrinks it, records the prototype, then records
            // its magnified copies with the fixed-step D2Scalingxy. Unlike the other rotation
            // paths, it runs no translation pass and does not touch SetOfSymmetryIndex.
            int smallSegLengthx = 0, smallSegLengthy = 0;
            int i, k;
            int maxsize = 65000;
            char[] bbb = new char[maxsize];
            char[] temppattern = new char[maxsize];
            for (i = 0; i < gd.N; i++)
            {
                bbb[i] = '0';
                temppattern[i] = bbb[i];
            }
            D2printarray(position);
            D2rotatepreprocessing(position, temppattern);
            for (k = 0; k < gd.N; k++)
            {
                position[k] = '0';
            }
            for (k = 0; k < gd.N; k++)
            {
                position[k] = temppattern[k];
            }
            for (k = 0; k < gd.N; k++)
            {
                temppattern[k] = '0';
            }
            for (i = 0; i < 4; i++)
            {
                D2rotate(position, bbb, 1.5707963 * i);
                D2printarray(bbb);
                // The crop writes only segtemp[0] and segtemp[1], so a two-element array is enough
                // here.
                int[] segtemp = new int[2];
                D2preprocessing(bbb, temppattern, segtemp);
                smallSegLengthx = segtemp[0];
                smallSegLengthy = segtemp[1];

                //finds out the minimum segment length
                int[] mini = new int[2];
                D2smallestSegmentLength(temppattern, smallSegLengthx, smallSegLengthy, mini);
                for (k = 0; k < gd.N; k++)
                {
                    bbb[k] = '0';
                }
                /*find out the smallest pattern;*/
                D2smallestPattern(temppattern, bbb, segtemp);
                smallSegLengthx = segtemp[0];
                smallSegLengthy = segtemp[1];
                D2printarray(bbb);
                for (k = 0; k < gd.N; k++)
                {
                    temppattern[k] = '0';
                }
                D2Scalingxy(bbb, temppattern, smallSegLengthx, smallSegLengthy);
                // bbb is cleared after each turn because D2rotate writes only set cells into it.
                for (k = 0; k < gd.N; k++)
                {
                    bbb[k] = '0';
                }
            }
        }
        //This method translate the data array two-dimensionally covering the xDim-Px+1+yDim-Py+1 space. 
        //They are: (321, 0), (321, 1), ..., (321, yDim-Py), (320, 0), ..., (0, 0)->(0,1)->...->(0,yDim-Py)
        //For illustration, assume bm_SymStart=0, bm_SymxDim=bm_SymyDim=256, Px=Py=128; then the translation is
        //from (128, 0), (128, 1), ..., (128, 128), (127, 0), ..., (0, 0)->(0,1)->...->(0,128);
        internal void bm_Symxytranslation2D(int sum, char[] position)
        {
            int xmin, xmax, ii, i, ymax, ymin, j, k, l, xP, yP;
            int xPP, yPP;
            int maxsize = 65000;
            char[] temppattern;
            char[] temppattern0 = new char[maxsize];
            temppattern = new char[maxsize];
            for (i = 0; i < gd.N; i++)
            {
                temppattern0[i] = temppattern[i] = '0';
            }
            xmin = xmin2D(position);//find the xmin
            xmax = xmax2D(position);
            // xPP is the number of horizontal offsets at which the box fits: grid width minus box
            // width plus one. Example: on a 32-wide grid with the box in columns 5 to 12, there
            // are 25 offsets, 0 to 24, and offset 24 places the box in columns 24 to 31.
            xPP = gd.bm_SymxDim - xmax + xmin;
            ii = ymin2D(position);
            ymax = ymax2D(position);
            yPP = gd.bm_SymyDim - ymax + ii;
            int xy = xmax - xmin + 1;
            int xy2 = ymax - ii + 1;

            // temppattern0 receives the box moved to the corner, as in D2preprocessing, and the
            // cells outside the region are copied into both buffers.
            for (i = 0; i < gd.N; i++)
            {
                temppattern0[i] = temppattern[i] = '0';
                if (i < gd.bm_SymStart)
                {
                    temppattern0[i] = temppattern[i] = position[i];
                }
                else if (i > gd.bm_SymEnd)
                {
                    temppattern0[i] = temppattern[i] = position[i];
                }
                else if (i >= gd.bm_SymStart + xmin + ii * gd.bm_SymxDim)
                {
                    int i1 = ptox(i);
                    int j1 = ptoy(i);
                    i1 = i1 - xmin;
                    j1 = j1 - ii;
                    int top = xytop(i1, j1);
                    temppattern0[top] = position[i];
                    //look at the center part;
                }
            }
            int step;
            // gd.translationType sets the offset step: 1 for type 0, 2 for type 1 and 3 otherwise.
            if (gd.translationType == 0)
            {
                step = 1;
            }
            else if (gd.translationType == 1)
            {
                step = 2;
            }
            else
            {
                step = 3;
            }
            for (k = 0; k < xPP; k += step)
            {
                for (l = 0; l < yPP; l += step)
                {
                    for (j = gd.bm_SymStart; j <= gd.bm_SymEnd; j++)
                    {
                        temppattern[j] = '0';
                    }
                    //bm_order is important to bmGenerate in the decoding
                    gd.bm_order.InsertAfter(sum);
                    // Aux record: offset x, offset y, box width, box height and 0. The count in
                    // bm_order is the caller's sum, not a recount of this copy.
                    gd.bm_aux.InsertAfter(k);
                    gd.bm_aux.InsertAfter(l);
                    gd.bm_aux.InsertAfter(xy);
                    gd.bm_aux.InsertAfter(xy2);
                    gd.bm_aux.InsertAfter(0);
                    // xP runs over bm_SymxDim - xPP + 1 columns, which equals the box width, so
                    // only the box is copied and the rest of the region stays blank from the
                    // clearing above.
                    for (xP = 0; xP <= gd.bm_SymxDim - xPP; xP++)
                    {
                        for (yP = 0; yP <= gd.bm_SymyDim - yPP; yP++)
                        {
                            i = xP + k;
                            j = yP + l;
                            temppattern[xytop(i, j)] = temppattern0[xytop(xP, yP)];
                        }
                    }
                    // Every set cell, including those outside the region, goes to bm_index as an
                    // index followed by its digit value.
                    for (int jj = 0; jj < gd.N; jj++)
                    {
                        if (temppattern[jj] >= '1')
                        {
                            gd.bm_index.InsertAfter(jj);
                            gd.bm_index.InsertAfter(temppattern[jj] - '0');
                        }
                    }
                }
            }
        }
        private void bm_Symxytranslation2DEldefen(int sum, char[] position, int increment)
        {
            // Same translation sweep as bm_Symxytranslation2D, with two differences. The offset
            // step is the caller's increment, and the aux record takes width, height and angle
            // from xLengtheldefen, yLengtheldefen and zAngleeldefen instead of measuring this
            // pattern. Those fields must be set before the call; the rotation paths set them, so a
            // rotated copy is recorded with the unrotated box size.
            int xmin, xmax, ii, i, ymax, ymin, j, k, l, xP, yP;
            int xPP, yPP;
            int maxsize = 65000;
            char[] temppattern;
            char[] temppattern0 = new char[maxsize];
            temppattern = new char[maxsize];
            for (i = 0; i < gd.N; i++)
            {
                temppattern0[i] = temppattern[i] = '0';
            }
            xmin = xmin2D(position);//find the xmin
            xmax = xmax2D(position);
            xPP = gd.bm_SymxDim - xmax + xmin;
            ii = ymin2D(position);
            ymax = ymax2D(position);
            yPP = gd.bm_SymyDim - ymax + ii;

            for (i = 0; i < gd.N; i++)
            {
                temppattern0[i] = temppattern[i] = '0';
                if (i < gd.bm_SymStart)
                {
                    temppattern0[i] = temppattern[i] = position[i];
                }
                else if (i > gd.bm_SymEnd)
                {
                    temppattern0[i] = temppattern[i] = position[i];
                }
                else if (i >= gd.bm_SymStart + xmin + ii * gd.bm_SymxDim)
                {
                    int i1 = ptox(i);
                    int j1 = ptoy(i);
                    i1 = i1 - xmin;
                    j1 = j1 - ii;
                    int top = xytop(i1, j1);
                    temppattern0[top] = position[i];
                    //look at the center part;
                }
            }
            // Example: xPP 25 with increment 6 gives offsets 0, 6, 12, 18 and 24.
            for (k = 0; k < xPP; k += increment)
            {
                for (l = 0; l < yPP; l += increment)
                {
                    for (j = gd.bm_SymStart; j <= gd.bm_SymEnd; j++)
                    {
                        temppattern[j] = '0';
                    }
                    //bm_order is important to bmGenerate in the decoding
                    gd.bm_order.InsertAfter(sum);
                    gd.bm_aux.InsertAfter(k);
                    gd.bm_aux.InsertAfter(l);
                    gd.bm_aux.InsertAfter(xLengtheldefen);
                    gd.bm_aux.InsertAfter(yLengtheldefen);
                    gd.bm_aux.InsertAfter(zAngleeldefen);
                    for (xP = 0; xP <= gd.bm_SymxDim - xPP; xP++)
                    {
                        for (yP = 0; yP <= gd.bm_SymyDim - yPP; yP++)
                        {
                            i = xP + k;
                            j = yP + l;
                            temppattern[xytop(i, j)] = temppattern0[xytop(xP, yP)];
                        }
                    }
                    for (int jj = 0; jj < gd.N; jj++)
                    {
                        if (temppattern[jj] >= '1')
                        {
                            gd.bm_index.InsertAfter(jj);
                            gd.bm_index.InsertAfter(temppattern[jj] - '0');
                        }
                    }
                }
            }
        }
        void bm_SymyTranslation2D(int sum, char[] position)
        {
            // Shifts the pattern vertically only. The rows from the top of its box are moved up to
            // row 0, then full-width rows are placed and recorded at each row offset. Only the
            // count and the index and digit pairs are written; there are no aux values.
            int xmax, ii, i, ymax, ymin, j, k, l, xP, yP;
            int xPP;
            int maxsize = 65000;
            char[] temppattern;
            char[] temppattern0 = new char[maxsize];
            temppattern = new char[maxsize];
            for (i = 0; i < gd.N; i++)
            {
                temppattern0[i] = temppattern[i] = '0';
            }
            ii = ymin2D(position);
            ymax = ymax2D(position);
            // xPP here counts vertical offsets: grid height minus box height plus one.
            xPP = gd.bm_SymyDim - ymax + ii;

            for (i = 0; i < gd.N; i++)
            {
                temppattern0[i] = temppattern[i] = '0';
                if (i < gd.bm_SymStart)
                {
                    temppattern0[i] = temppattern[i] = position[i];
                }
                else if (i > gd.bm_SymEnd)
                {
                    temppattern0[i] = temppattern[i] = position[i];
                }
                else if (i >= gd.bm_SymStart + ii * gd.bm_SymxDim)
                {
                    int i1 = ptox(i);
                    int j1 = ptoy(i);
                    j1 = j1 - ii;
                    int top = xytop(i1, j1);
                    temppattern0[top] = position[i];
                }
            }
            for (k = 0; k < xPP; k++)
            {
                for (j = gd.bm_SymStart; j <= gd.bm_SymEnd; j++)
                {
                    temppattern[j] = '0';
                }

                //bm_order is important to bmGenerate in the decoding
                gd.bm_order.InsertAfter(sum);

                // Here xP walks rows and yP walks columns, and each row of the cropped copy lands
                // k rows lower.
                for (xP = 0; xP <= gd.bm_SymyDim - xPP; xP++)
                {
                    for (yP = 0; yP < gd.bm_SymxDim; yP++)
                    {
                        j = xP + k;
                        temppattern[xytop(yP, j)] = temppattern0[xytop(yP, xP)];
                    }
                }
                for (int jj = 0; jj < gd.N; jj++)
                {
                    if (temppattern[jj] >= '1')
                    {
                        gd.bm_index.InsertAfter(jj);
                        gd.bm_index.InsertAfter(temppattern[jj] - '0');

                    }
                }
            }
        }
        //This method translates the data array along the x dimension only.
        void bm_SymxTranslation2D(int sum, char[] position)
        {
            // Horizontal counterpart of bm_SymyTranslation2D. The box is moved to column 0, then
            // all rows are placed at each column offset from 0 to yPP - 1 and recorded without aux
            // values.
            int xmax, ii, i, ymax, ymin, j, k, l, xP, yP;
            int xPP, yPP;
            int maxsize = 65000;
            char[] temppattern;
            char[] temppattern0 = new char[maxsize];
            temppattern = new char[maxsize];
            for (i = 0; i < gd.N; i++)
            {
                temppattern0[i] = temppattern[i] = '0';
            }
            ii = xmin2D(position);
            xmax = xmax2D(position);
            // ii holds the leftmost set column and yPP the number of horizontal offsets at which
            // the box fits.
            yPP = gd.bm_SymxDim - xmax + ii;

            for (i = 0; i < gd.N; i++)
            {
                temppattern0[i] = temppattern[i] = '0';
                if (i < gd.bm_SymStart)
                {
                    temppattern0[i] = temppattern[i] = position[i];
                }
                else if (i > gd.bm_SymEnd)
                {
                    temppattern0[i] = temppattern[i] = position[i];
                }
                else if (i >= gd.bm_SymStart + ii)
                {
                    int i1 = ptox(i);
                    int j1 = ptoy(i);
                    i1 = i1 - ii;
                    int top = xytop(i1, j1);
                    temppattern0[top] = position[i];
                    //look at the center part;
                }
            }
            for (k = 0; k < yPP; k++)
            {
                //notice that xP,yP is the iterator for the position array
                //so yP should look at the y dimension array; conversely xP;
                for (j = gd.bm_SymStart; j <= gd.bm_SymEnd; j++)
                {
                    temppattern[j] = '0';
                }
                //bm_order is important to bmGenerate in the decoding

                gd.bm_order.InsertAfter(sum);

                for (xP = 0; xP <= gd.bm_SymxDim - yPP; xP++)
                {
                    for (yP = 0; yP < gd.bm_SymyDim; yP++)
                    {
                        i = xP + k;
                        temppattern[xytop(i, yP)] = temppattern0[xytop(xP, yP)];
                    }
                }
                for (int jj = 0; jj < gd.N; jj++)
                {
                    if (temppattern[jj] >= '1')
                    {
                        gd.bm_index.InsertAfter(jj);
                        gd.bm_index.InsertAfter(temppattern[jj] - '0');
                    }
                }
            }
        }
        //This method translate the data array one-dimensionally covering the xDim space. 
        //They are: (0, 0), (1, 0), (2, 0), ..., (256-P, 0)
        internal void bm_SymxTranslation1D(int sum, char[] position)
        {
            int xmin, xmax, ii, k, j;
            int maxsize = 65000;
            char[] temppattern;
            char[] temppattern0 = new char[maxsize];
            temppattern = new char[maxsize];
            for (k = 0; k < gd.N; k++)
            {
                temppattern0[k] = temppattern[k] = '0';
            }

            /**
             * change the nonzeros part to temppattern0
             * notice that temppattern0 is of dim 
             * bm_SymxDim, bm_SymyDim=1, bm_SymzDim, but 
             * shiftdim may not equal the dimensions; 
             * it could be much smaller in order to cover 
             * more patters in shifting.
             */
            xmin = xmin1D(position);
            xmax = xmax1D(position);

            //this change works the best for both 1D and 2D patterns etc.
            int defx = gd.bm_SymxDim - xmax + xmin;

            int size = xmax - xmin + 1;
            for (k = 0; k < gd.N; k++)
            {
                temppattern[k] = temppattern0[k] = '0';
                if (k < gd.bm_SymStart)
                {
                    temppattern0[k] = temppattern[k] = position[k];
                }
                else if (k > gd.bm_SymEnd)
                {
                    temppattern0[k] = temppattern[k] = position[k];
                }
                else
                {
                    // The span is moved so that its first set cell sits at bm_SymStart.
                    if (k >= gd.bm_SymStart + xmin)
                    {
                        temppattern0[k - xmin] = position[k];
                    }
                }
            }

            int x;

            for (x = 0; x < defx; x += 1)
            {
                for (j = gd.bm_SymStart; j <= gd.bm_SymEnd; j++)
                {
                    temppattern[j] = '0';
                }
                //bm_order is important to bmGenerate in the decoding
                gd.bm_order.InsertAfter(sum);
                // Aux record: offset, 0, span width, 0 and 0, keeping the five-value layout of the
                // 2D records.
                gd.bm_aux.InsertAfter(x);
                gd.bm_aux.InsertAfter(0);
                gd.bm_aux.InsertAfter(size);
                gd.bm_aux.InsertAfter(0);
                gd.bm_aux.InsertAfter(0);

                // Each copy is temppattern0 shifted right by x. The bound bm_SymEnd - defx + 1
                // keeps j + x at or below bm_SymEnd for every x below defx.
                for (j = gd.bm_SymStart; j <= gd.bm_SymEnd - defx + 1; j++)
                {
                    temppattern[j + x] = temppattern0[j];
                }

                for (j = 0; j < gd.N; j++)
                {
                    if (temppattern[j] >= '1')
                    {
                        gd.bm_index.InsertAfter(j);
                        gd.bm_index.InsertAfter(temppattern[j] - '0');
                    }
                }
            }
        }

        /// <summary>
        /// Returns a fixed text; toString returns the same text.
        /// </summary>
        public string getAppletInfo()
        {
            return ("http://peldador.example: What are you doing?");
        }
        /// <summary>
        /// Being lower-case toString, this does not override Object.ToString, so string conversion
        /// of a SymHigh does not call it.
        /// </summary>
        public String toString()
        {
            return ("http://peldador.example: What are you doing?");
        }
    }
}
