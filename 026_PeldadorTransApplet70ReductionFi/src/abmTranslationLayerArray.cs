/*
 * Turns the image held by the abmtrl object into a reduced array of inverted gray levels.
 * GetPixels_casedata drives it: it loads a packed-gray copy of the bitmap through
 * PixelGrabber.getPixels and records the larger side in maxwh. It then shrinks the image by
 * averaging, or by keeping the darkest or lightest pixel of each block, with the mode chosen by
 * iB_reduction. Last it blanks the result by image size, by a border band and by a look-at window.
 * The grid size goes into abmtrl.new_w and abmtrl.new_h, and 48 marks background in Imgarray.
 */
using System;
using System.Drawing;

namespace Peldador.TransApplet70.ReductionFilter70
{
    class abmTranslationLayerArray
    {
        /// <summary>
        /// Source of the image and of every setting read here; this class also writes w, h, new_w,
        /// new_h and the reduction status back into it.
        /// </summary>
        abmTranslationLayerOriginal abmtrl;
        /// <summary>
        /// Text buffer that appendText and setText write to; only this field changes, nothing is
        /// sent back to abmtrl.
        /// </summary>
        String display3;

        /// <summary>
        /// Turns on the text dumps in GetPixelsInt, GetPixelsReal, setZero and borderCut; canPrint1
        /// turns on the dump in lookAt only.
        /// </summary>
        public bool canPrint = false;
        public bool canPrint1 = false;

        /// <summary>
        /// Row-major packed gray pixels of the full image, width w, with r = g = b in each value;
        /// null until GetPixelsOriginal succeeds.
        /// </summary>
        int[] pixels;
        /// <summary>
        /// Larger of the image width and height, set by GetPixels_casedata; the reduction methods
        /// and getSize read it, so they must run after it is set.
        /// </summary>
        int maxwh;

        /// <summary>
        /// Reduced grid of new_h * new_w values in the range 48..255, where 48 means background and
        /// higher means darker in the source.
        /// </summary>
        int[] Imgarray; // tt2 values


        /// <summary>
        /// Only stores the settings object and the starting text; no image work happens until
        /// GetPixels or GetPixels_casedata is called.
        /// </summary>
        public abmTranslationLayerArray(abmTranslationLayerOriginal abmtrl1, String d)
        {
            abmtrl = abmtrl1;
            display3 = d;
        }




        /// <summary>
        /// Loads the current image into pixels and reports success or failure through
        /// setReductionStatus and setText; callers check pixels for null afterward.
        /// </summary>
        internal void GetPixelsOriginal()
        {
            Bitmap inputImage = abmtrl.getImage();
            if (inputImage == null)
            {
                abmtrl.setText("Reduction Filter: No input Image!\n");
                abmtrl.setReductionStatus(false);
                return;
            }

            // PixelGrabber.getPixels returns null when locking or reading the bitmap throws, and
            // that null is handled just below.
            pixels = PixelGrabber.getPixels(inputImage);
            if (pixels == null)
            {
                abmtrl.setReductionStatus(false);
                abmtrl.setText("Reduction Filter: Image to arrays fails!\n");
                return;
            }

            abmtrl.setReductionStatus(true);
           abmtrl.setText("Reduction Filter: Image converted to arrays!\n");
        }

        /// <summary>
        /// Dispatches on iB_reduction: 0-2 use a whole-number block size, 3-5 a fractional one, 6-8
        /// a block size that can be raised by globalReductionFactor. Any other value leaves
        /// Imgarray as the last call left it.
        /// </summary>
        internal void getPixelsNormalized(int x, int y, int w, int h)
        {
            int i = abmtrl.iB_reduction;
     
            if (i == 0 || i == 1 || i == 2)
            {
                GetPixelsInt(x, y, w, h);
            }
            else if (i == 3 || i == 4 || i == 5)
            {
                GetPixelsReal(x, y, w, h);
            }
            else if (i == 6 || i == 7 || i == 8)
            {
                GetPixelsAll(x, y, w, h);
            }
        }


        //color or gray-scale
        internal void handleSinglePixel(int x, int y, int pixel)
        {
            // Writes one output cell at row y, column x of the new_w-wide grid. It averages the
            // three channels and inverts the result, so dark source pixels give high values.
            // Example: 0x646464 averages to 100 and is stored as 155.
            int r = (pixel >> 16) & 0xff;
            int g = (pixel >> 8) & 0xff;
            int b = pixel & 0xff;
            int c1 = (r + g + b) / 3;
            // After inversion, white gives 0 and black gives 255; every result from 0 to 48 is
            // stored as 48, so faint pixels merge into the background.
            c1 = 255 - c1; //important is here

            //for black background
            if (c1 == 0)
            {
                Imgarray[y * abmtrl.new_w + x] = 48;
            }
            else if (c1 <= 48)
            {
                Imgarray[y * abmtrl.new_w + x] = 48;
            }
            else
            {
                Imgarray[y * abmtrl.new_w + x] = c1;
            }
        }

        //color or gray-scale color or gray-scale: 0, 1, 2 are Int, 3, 4, 5 are Real
        internal void GetPixelsInt(int x, int y, int w, int h) //new way 
        {
            //two areas
            int i = 1;
            // Block size i is maxwh divided by neuralW, rounded up; neuralW must be non-zero.
            // Example: maxwh 450 and neuralW 100 give j 4, k 50, so i is 5. When maxwh is below
            // neuralW, j is 0 and i becomes 1.
            int j = maxwh / abmtrl.neuralW;
            int k = maxwh % abmtrl.neuralW;
            if (k == 0) i = j;
            else i = j + 1;

            // Integer division drops any leftover rows and columns. Example: a 400x300 image with
            // i 4 gives new_w 100 and new_h 75.
            abmtrl.new_h = h / i;
            abmtrl.new_w = w / i;

            Imgarray = new int[abmtrl.new_h * abmtrl.new_w];

            // Every cell starts as background, so a block skipped by the count test below stays at
            // 48.
            for (int m = 0; m < abmtrl.new_h * abmtrl.new_w; m++)
                Imgarray[m] = 48;


            for (int m = 0; m < abmtrl.new_h; m++)
            {
                for (int n = 0; n < abmtrl.new_w; n++)
                {
                    if (i == 1)
                    {
                        // With block size 1 no reduction is needed, so each cell copies its source
                        // pixel directly.
                        handleSinglePixel(x + n, y + m, pixels[m * i * w + n * i]);
                    }
                    else if (abmtrl.iB_reduction == 0)//avg
                    {
                        // The average uses only the red channel, which equals the others in these
                        // gray values. count is the number of pixels in the block that are not
                        // pure white.
                        int total = 0;
                        int count = 0;
                        for (int l1 = 0; l1 < i; l1++)
                        {
                            for (int l2 = 0; l2 < i; l2++)
                            {
                                int pixel = pixels[(m * i + l1) * w + n * i + l2];
                                int r = (pixel >> 16) & 0xff;
                                total += r;
                                if (r != 255)
                                    count++;
                            }
                        }
                        // Multiplying by 0x010101 copies the averaged level into all three
                        // channels. Example: reds 255, 255, 0, 0 with i 2 give 510 / 4 = 127, so
                        // 0x7F7F7F, and handleSinglePixel stores 128.
                        total = total / (i * i) * 0x010101;
                        if (abmtrl.iB_reductionCount == 0)
                        {
                            handleSinglePixel(x + n, y + m, total);
                        }
                        else
                        {
                            // In this mode a block is written only when at least iB_reductionCount
                            // of its pixels are non-white; the max and min modes below need
                            // strictly more than that.
                            if (count >= abmtrl.iB_reductionCount)
                                handleSinglePixel(x + n, y + m, total);
                        }
                    }
                    else if (abmtrl.iB_reduction == 1)// max
                    {
                        // Keeps the smallest packed value in the block. For gray values that is
                        // the darkest pixel, which after inversion is the largest output, hence
                        // max.
                        int total = pixels[m * i * w + n * i];
                        int count = 0;
                        for (int l1 = 0; l1 < i; l1++)
                        {
                            for (int l2 = 0; l2 < i; l2++)
                            {
                                if (total > pixels[(m * i + l1) * w + n * i + l2])
                                {
                                    total = pixels[(m * i + l1) * w + n * i + l2];
                                }
                                int pixel = pixels[(m * i + l1) * w + n * i + l2];
                                int r = (pixel >> 16) & 0xff;
                                if (r != 255)
                                    count++;
                            }
                        }
                        if (abmtrl.iB_reductionCount == 0)
                        {
                            handleSinglePixel(x + n, y + m, total);
                        }
                        else
                        {
                            if (count > abmtrl.iB_reductionCount)
                                handleSinglePixel(x + n, y + m, total);
                        }
                    }
                    else if (abmtrl.iB_reduction == 2)//min
                    {
                        // Keeps the largest packed value in the block, the lightest pixel, which
                        // after inversion is the smallest output.
                        int total = pixels[m * i * w + n * i];
                        int count = 0;
                        for (int l1 = 0; l1 < i; l1++)
                        {
                            for (int l2 = 0; l2 < i; l2++)
                            {
                                if (total < pixels[(m * i + l1) * w + n * i + l2])
                                {
                                    total = pixels[(m * i + l1) * w + n * i + l2];
                                }
                                int pixel = pixels[(m * i + l1) * w + n * i + l2];
                                int r = (pixel >> 16) & 0xff;
                                if (r != 255)
                                    count++;
                            }
                        }
                        if (abmtrl.iB_reductionCount == 0)
                        {
                            handleSinglePixel(x + n, y + m, total);
                        }
                        else
                        {
                            if (count > abmtrl.iB_reductionCount)
                                handleSinglePixel(x + n, y + m, total);
                        }
                    }
                }
            }

            // Prints every second row and column of the grid with 48 taken off each value, so
            // background shows as 0.
            if (canPrint)
            {
                appendText(" new_h =  " + abmtrl.new_h + "   new_w = " + abmtrl.new_w + "\n");
               
                for (int m = 0; m < abmtrl.new_h; m = m + 2)
                {
                    for (int n = 0; n < abmtrl.new_w; n = n + 2)
                    {
                        appendText(" " + (Imgarray[m * abmtrl.new_w + n] - 48));
                    }
                    appendText("\n");
                }
            }

            // Prints the same sampled cells as a 0/1 map, where 1 marks any cell above background.
            if (canPrint)
            {
                appendText(" new_h =  " + abmtrl.new_h + "   new_w = " + abmtrl.new_w + "\n");

                for (int m = 0; m < abmtrl.new_h; m = m + 2)
                {
                    for (int n = 0; n < abmtrl.new_w; n = n + 2)
                    {
                        if (Imgarray[m * abmtrl.new_w + n] > 48)
                        {
                            appendText("1");
                        }
                        else
                        {
                            appendText("0");
                        }
                    }
                    appendText("\n");
                }
            }
        }


        //color or gray scale but keep original color // float ... may differ from int if counter works different
        internal void GetPixelsReal(int x, int y, int w, int h)
        {
            // Fractional form of the block size, never below 1. Example: maxwh 450 and neuralW 100
            // give 4.5, where GetPixelsInt would use 5.
            float scaling_factor = (float)maxwh / abmtrl.neuralW;
            if (scaling_factor < 1)
                scaling_factor = 1;

            if (canPrint)
            {
                appendText("Img_scaling " + scaling_factor + "\n");
                appendText(" h =  " + h + "   w = " + w + "\n");
                appendText("scaling factor " + scaling_factor + "\n");
            }

            // Example: 450 / 4.5 gives new_w 100. The casts truncate, so widths that do not divide
            // evenly lose a fraction of a cell.
            abmtrl.new_h = (int)(h / scaling_factor);
            abmtrl.new_w = (int)(w / scaling_factor);
           
            if (canPrint)
                appendText("new  h =  " + abmtrl.new_h + "   w = " + abmtrl.new_w + "\n");

            Imgarray = new int[abmtrl.new_h * abmtrl.new_w];

            for (int m = 0; m < abmtrl.new_h * abmtrl.new_w; m++)
                Imgarray[m] = 48;


            for (int m = 0; m < abmtrl.new_h; m++)
            {
                for (int n = 0; n < abmtrl.new_w; n++)
                {
                    // After the clamp this is true only when the factor is exactly 1, and then
                    // each cell reads one source pixel.
                    if (scaling_factor <= 1)
                    {
                        handleSinglePixel(x + n, y + m, pixels[(int)(m * scaling_factor) * w + (int)(n * scaling_factor)]);
                    }
                    else if (abmtrl.iB_reduction == 3)//avg
                    {
                        int total = 0;
                        int count = 0;
                        // Each block starts at the truncated position m * factor and spans the
                        // truncated factor. Example: with 4.5, block n=1 covers columns 4-7 and
                        // block n=2 starts at column 9, so column 8 is never read.
                        for (int l1 = 0; l1 < (int)scaling_factor; l1++)
                        {
                            for (int l2 = 0; l2 < (int)scaling_factor; l2++)
                            {
                                int pixel = pixels[((int)(m * scaling_factor) + l1) * w + (int)(n * scaling_factor) + l2];
                                int r = (pixel >> 16) & 0xff;
                                total += r;
                                if (r != 255)
                                    count++;
                            }
                        }
                        // Divides by the truncated block area; with a factor of 4.5 that is 16
                        // pixels, matching the loops above.
                        total = total / ((int)scaling_factor * (int)scaling_factor) * 0x010101;
                        if (abmtrl.iB_reductionCount == 0)
                        {
                            handleSinglePixel(x + n, y + m, total);
                        }
                        else
                        {
                            if (count > abmtrl.iB_reductionCount)
                                handleSinglePixel(x + n, y + m, total);
                        }
                    }
                    else if (abmtrl.iB_reduction == 4)// max
                    {
                        // Same darkest-pixel rule as mode 1, applied over the truncated block.
                        int total = pixels[(int)(m * scaling_factor) * w + (int)(n * scaling_factor)];
                        int count = 0;
                        for (int l1 = 0; l1 < (int)scaling_factor; l1++)
                        {
                            for (int l2 = 0; l2 < (int)scaling_factor; l2++)
                            {
                                if (total > pixels[((int)(m * scaling_factor) + l1) * w + (int)(n * scaling_factor) + l2])
                                {
                                    total = pixels[((int)(m * scaling_factor) + l1) * w + (int)(n * scaling_factor) + l2];
                                }
                                int pixel = pixels[((int)(m * scaling_factor) + l1) * w + (int)(n * scaling_factor) + l2];
                                int r = (pixel >> 16) & 0xff;
                                if (r != 255)
                                    count++;
                            }
                        }
                        if (abmtrl.iB_reductionCount == 0)
                        {
                            handleSinglePixel(x + n, y + m, total);
                        }
                        else
                        {
                            if (count > abmtrl.iB_reductionCount)
                                handleSinglePixel(x + n, y + m, total);
                        }
                    }
                    else if (abmtrl.iB_reduction == 5)//min
                    {
                        int total = pixels[(int)(m * scaling_factor) * w + (int)(n * scaling_factor)];
                        int count = 0;
                        for (int l1 = 0; l1 < (int)scaling_factor; l1++)
                        {
                            for (int l2 = 0; l2 < (int)scaling_factor; l2++)
                            {
                                if (total < pixels[((int)(m * scaling_factor) + l1) * w + (int)(n * scaling_factor) + l2])
                                {
                                    total = pixels[((int)(m * scaling_factor) + l1) * w + (int)(n * scaling_factor) + l2];
                                }
                                int pixel = pixels[((int)(m * scaling_factor) + l1) * w + (int)(n * scaling_factor) + l2];
                                int r = (pixel >> 16) & 0xff;
                                if (r != 255)
                                    count++;
                            }
                        }
                        if (abmtrl.iB_reductionCount == 0)
                        {
                            handleSinglePixel(x + n, y + m, total);
                        }
                        else
                        {
                            if (count > abmtrl.iB_reductionCount)
                                handleSinglePixel(x + n, y + m, total);
                        }
                    }

                }
            }

            // Prints a 0/1 map of every second row and column of the reduced grid.
            if (canPrint)
            {
                appendText(" new_h =  " + abmtrl.new_h + "   new_w = " + abmtrl.new_w + "\n");
                for (int m = 0; m < abmtrl.new_h; m = m + 2)
                {
                    for (int n = 0; n < abmtrl.new_w; n = n + 2)
                    {
                        if (Imgarray[m * abmtrl.new_w + n] > 48)
                        {
                            appendText("1");
                        }
                        else
                        {
                            appendText("0");
                        }
                    }
                    appendText("\n");
                }
            }
        }

        /// <summary>
        /// Resets the whole grid to background and, when canPrint is set, prints the map, which is
        /// then all zeros.
        /// </summary>
        private void setZero()
        {
            for (int m = 0; m < abmtrl.new_h * abmtrl.new_w; m++)
                Imgarray[m] = 48;


            if (canPrint)
            {
                appendText(" new_h =  " + abmtrl.new_h + "   new_w = " + abmtrl.new_w + "\n");
                for (int m = 0; m < abmtrl.new_h; m = m + 2)
                {
                    for (int n = 0; n < abmtrl.new_w; n = n + 2)
                    {
                        if (Imgarray[m * abmtrl.new_w + n] > 48)
                        {
                            appendText("1");
                        }
                        else
                        {
                            appendText("0");
                        }
                    }
                    appendText("\n");
                }
            }
        }

        //float is ignored here
        private void GetPixelsAll(int x, int y, int w, int h)
        {
            //two areas
            int i = 1;
            int j;
            int k;
            // An image whose larger side is at most globalReductionFactor is reduced as if its
            // larger side were globalReductionFactor. Example: factor 800, neuralW 100 and a
            // 400x300 image give i 8, so new_w 50 and new_h 37.
            if (maxwh <= abmtrl.globalReductionFactor)
            {
                j = abmtrl.globalReductionFactor / abmtrl.neuralW;
                k = abmtrl.globalReductionFactor % abmtrl.neuralW;
            }
            else
            {
                j = maxwh / abmtrl.neuralW;
                k = maxwh % abmtrl.neuralW;
            }

            if (k == 0) i = j;
            else i = j + 1;

            // The loops below match GetPixelsInt but use mode numbers 6-8. The average here needs
            // strictly more than iB_reductionCount non-white pixels, and no text is printed.
            abmtrl.new_h = h / i;
            abmtrl.new_w = w / i;

            Imgarray = new int[abmtrl.new_h * abmtrl.new_w];

            for (int m = 0; m < abmtrl.new_h * abmtrl.new_w; m++)
                Imgarray[m] = 48;



            for (int m = 0; m < abmtrl.new_h; m++)
            {
                for (int n = 0; n < abmtrl.new_w; n++)
                {
                    if (i == 1)
                    {
                        handleSinglePixel(x + n, y + m, pixels[m * i * w + n * i]);
                    }
                    else if (abmtrl.iB_reduction == 6)//avg
                    {
                        int total = 0;
                        int count = 0;
                        for (int l1 = 0; l1 < i; l1++)
                        {
                            for (int l2 = 0; l2 < i; l2++)
                            {
                                int pixel = pixels[(m * i + l1) * w + n * i + l2];
                                int r = (pixel >> 16) & 0xff;
                                total += r;
                                if (r != 255)
                                    count++;
                            }
                        }
                        total = total / (i * i) * 0x010101;
                        if (abmtrl.iB_reductionCount == 0)
                        {
                            handleSinglePixel(x + n, y + m, total);
                        }
                        else
                        {
                            if (count > abmtrl.iB_reductionCount)
                                handleSinglePixel(x + n, y + m, total);
                        }
                    }
                    else if (abmtrl.iB_reduction == 7)// max
                    {
                        int total = pixels[m * i * w + n * i];
                        int count = 0;
                        for (int l1 = 0; l1 < i; l1++)
                        {
                            for (int l2 = 0; l2 < i; l2++)
                            {
                                if (total > pixels[(m * i + l1) * w + n * i + l2])
                                {
                                    total = pixels[(m * i + l1) * w + n * i + l2];
                                }

                                int pixel = pixels[(m * i + l1) * w + n * i + l2];
                                int r = (pixel >> 16) & 0xff;
                                if (r != 255)
                                    count++;
                            }
                        }
                        if (abmtrl.iB_reductionCount == 0)
                        {
                            handleSinglePixel(x + n, y + m, total);
                        }
                        else
                        {
                            if (count > abmtrl.iB_reductionCount)
                                handleSinglePixel(x + n, y + m, total);
                        }
                    }
                    else if (abmtrl.iB_reduction == 8)//min
                    {
                        int total = pixels[m * i * w + n * i];
                        int count = 0;
                        for (int l1 = 0; l1 < i; l1++)
                        {
                            for (int l2 = 0; l2 < i; l2++)
                            {
                                if (total < pixels[(m * i + l1) * w + n * i + l2])
                                {
                                    total = pixels[(m * i + l1) * w + n * i + l2];
                                }

                                int pixel = pixels[(m * i + l1) * w + n * i + l2];
                                int r = (pixel >> 16) & 0xff;
                                if (r != 255)
                                    count++;
                            }
                        }
                        if (abmtrl.iB_reductionCount == 0)
                        {
                            handleSinglePixel(x + n, y + m, total);
                        }
                        else
                        {
                            if (count > abmtrl.iB_reductionCount)
                                handleSinglePixel(x + n, y + m, total);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// A currentSize of 0 turns this check off. Otherwise the grid is blanked when the image's
        /// size class differs from currentSize. It returns true in every case.
        /// </summary>
        public bool sizeCut()
        {
            if (abmtrl.currentSize == 0)
                return true;

            // Example: maxwh 400 gives size class 4, so a currentSize of 5 blanks every cell.
            int i = getSize();
            if (abmtrl.currentSize != i)
                setZero();

            return true;
        }

        /// <summary>
        /// Returns maxwh divided by 100, rounded up: 400 gives 4, 450 gives 5 and 1 gives 1.
        /// </summary>
        internal int getSize()
        {
            int i = maxwh / 100;
            int j = maxwh % 100;

            int k;
            if (j == 0)
                k = i;
            else
                k = i + 1;

            return k;
        }

        /// <summary>
        /// Blanks a frame around the grid. Each band is twice iB_borderCut percent of the side, and
        /// 0 or less turns the cut off.
        /// </summary>
        private void borderCut()
        {
            if (abmtrl.iB_borderCut > 0)
            {
                // Example: new_w 100 and iB_borderCut 10 give i 20, so columns 0-19 and 81-99 are
                // blanked and columns 20-80 stay.
                int i = abmtrl.new_w * 2 * abmtrl.iB_borderCut / 100;
                int j = abmtrl.new_h * 2 * abmtrl.iB_borderCut / 100;

                for (int m = 0; m < abmtrl.new_h; m++)
                {
                    for (int n = 0; n < abmtrl.new_w; n++)
                    {
                        if (n < i || n > (abmtrl.new_w - i) || m < j || m > (abmtrl.new_h - j))
                            Imgarray[m * abmtrl.new_w + n] = 48;
                    }
                }
            }

            if (canPrint)
            {
                appendText(" new_h =  " + abmtrl.new_h + "   new_w = " + abmtrl.new_w + "\n");
                for (int m = 0; m < abmtrl.new_h; m = m + 2)
                {
                    for (int n = 0; n < abmtrl.new_w; n = n + 2)
                    {
                        if (Imgarray[m * abmtrl.new_w + n] > 48)
                        {
                            appendText("1");
                        }
                        else
                        {
                            appendText("0");
                        }
                    }
                    appendText("\n");
                }
            }
        }


        /// <summary>
        /// Keeps only a window given as percentages of the grid, blanking every cell outside it; it
        /// does nothing when lookAtCheck rejects the settings.
        /// </summary>
        private void lookAt()
        {
            if (!lookAtCheck()) return;

            int iy1 = abmtrl.iB_lookAtX;
            int iy2 = abmtrl.iB_lookAtY;
            int iy3 = abmtrl.iB_lookAtXLength;
            int iy4 = abmtrl.iB_lookAtYLength;

            // Example: new_w 100, iB_lookAtX 10 and iB_lookAtXLength 50 give i1 10 and i3 60, so
            // columns 10-59 are kept; the end bound is exclusive.
            int i1 = abmtrl.new_w * iy1 / 100;
            int i2 = abmtrl.new_h * iy2 / 100;
            int i3 = abmtrl.new_w * (iy1 + iy3) / 100;
            int i4 = abmtrl.new_h * (iy2 + iy4) / 100;

            for (int m = 0; m < abmtrl.new_h; m++)
            {
                for (int n = 0; n < abmtrl.new_w; n++)
                {
                    if (n < i1 || n >= i3 || m < i2 || m >= i4)
                        Imgarray[m * abmtrl.new_w + n] = 48;
                }
            }

            // Uses canPrint1 rather than canPrint, so the window result can be printed without the
            // earlier dumps.
            if (canPrint1)
            {
                appendText(" new_h =  " + abmtrl.new_h + "   new_w = " + abmtrl.new_w + "\n");
                for (int m = 0; m < abmtrl.new_h; m = m + 2)
                {
                    for (int n = 0; n < abmtrl.new_w; n = n + 2)
                    {
                        if (Imgarray[m * abmtrl.new_w + n] > 48)
                        {
                            appendText("1");
                        }
                        else
                        {
                            appendText("0");
                        }
                    }
                    appendText("\n");
                }
            }
        }

        /// <summary>
        /// Accepts the window only if each start is 0-98, each length is 1-100 and each start plus
        /// its length is at most 100.
        /// </summary>
        private bool lookAtCheck()
        {
            int x1 = abmtrl.iB_lookAtX;
            int x2 = abmtrl.iB_lookAtY;
            int x3 = abmtrl.iB_lookAtXLength;
            int x4 = abmtrl.iB_lookAtYLength;

            // All four values at zero means no window is set, and the grid is left uncut.
            if (x1 == 0 && x2 == 0 && x3 == 0 && x4 == 0) return false;

            if (x1 < 0) return false;
            if (x1 > 98) return false;
            if (x3 < 1) return false;
            if (x3 > 100) return false;  
            if (x1 + x3 < 1) return false;
            if (x1 + x3 > 100) return false;


            if (x2 < 0) return false;
            if (x2 > 98) return false;
            if (x4 < 1) return false;
            if (x4 > 100) return false;
            if (x2 + x4 < 1) return false;
            if (x2 + x4 > 100) return false;
          
            return true;
        }

        //public only methods
        internal int[] GetPixels()
        {
            // When the image is missing or cannot be read, the run stops early and Imgarray keeps
            // its earlier contents, which is null before any successful run.
            GetPixels_casedata();

            return Imgarray;

        }
        //public only methods
        internal void GetPixels_casedata()
        {
            //maxwh is to get max(400x300) --> 400
            int w;
            int h;

            // Must run first: it fills pixels, which every later step reads.
            GetPixelsOriginal();
            if (abmtrl.getImage() == null || pixels == null)
                return;
            w = abmtrl.getImage().Width;
            h = abmtrl.getImage().Height;

            // Example: a 400x300 image gives maxwh 400; abmtrl gets the full size while new_w and
            // new_h are set by the reduction.
            maxwh = w >= h ? w : h;
            abmtrl.w = w;
            abmtrl.h = h;

            // Offsets 0, 0 make each output cell land at its own grid position.
            getPixelsNormalized(0, 0, w, h);
 
            // The cuts must follow the reduction because they read new_w, new_h and Imgarray.
            // Their order does not change the result, since each only resets cells to 48.
            sizeCut();
            borderCut();
            lookAt();
        }

        /// <summary>
        /// Returns the full-size packed gray array from the last load, or null if no load has
        /// worked.
        /// </summary>
        internal int[] getOriginalPixels()
        {
            return pixels;
        }


        /// <summary>
        /// Adds to the text buffer; every dump in this class goes through here.
        /// </summary>
        internal void appendText(String s)
        {
            display3 += s;
        }

        /// <summary>
        /// Replaces the whole text buffer with s.
        /// </summary>
        internal void setText(String s)
        {
            display3 = s;
        }



    }
}
