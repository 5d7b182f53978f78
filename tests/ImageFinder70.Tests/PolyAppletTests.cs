/*
 * Tests the PolyApplet70 net directly on char arrays laid over its neuron grid, without images.
 * Net sets a representation and a symmetry with image type 1, blurring 5 and sensitivity 50. Block
 * fills one rectangle of the grid with a digit character over a '0' background. Train trains or
 * retrains, then calls setMinimum and setMaximum on the object from GetGD before any match. Tests
 * check that each symmetry keeps its mode, that matches are located in grid cells and that a
 * non-match reports score 0 with an empty rectangle.
 */
using System.Windows.Forms;
using Xunit;
using Peldador.PolyApplet70;

namespace ImageFinder70.Tests
{
    public class PolyAppletTests
    {
        // the net as NeuralNet70 sets it up (abmNeuralLayerInterface.init_abmSeg)
        static PolyApplet70 Net(int representation, int symmetry)
        {
            PolyApplet70 abm = new PolyApplet70(new RichTextBox());
            abm.setRepresentation(representation);
            // The symmetry range spans the whole grid, cell 0 to W * H - 1.
            abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
            // Symmetry 0 is handled by deleting symmetry instead of setting it.
            if (symmetry == 0) abm.deleteSymmetry(); else abm.setSymmetry(symmetry);
            abm.setImageType(1);
            abm.setBlurring(5);
            abm.setSensitivity(50);
            return abm;
        }

        static char[] Block(PolyApplet70 abm, int x, int y, int w, int h, char v)
        {
            char[] p = new char[abm.getNeuronW() * abm.getNeuronH()];
            // Every cell starts as the background character '0'.
            for (int i = 0; i < p.Length; i++) p[i] = '0';
            for (int j = y; j < y + h; j++)
                for (int i = x; i < x + w; i++) p[j * abm.getNeuronW() + i] = v;
            return p;
        }

        static void Located(NNResults r, int x, int y, int w, int h)
        {
            Assert.Equal(new int[] { x, y, w, h }, new int[] { r.x, r.y, r.w, r.h });
        }

        static void Train(PolyApplet70 abm, char[] p, bool retrain)
        {
            Assert.True(retrain ? abm.retrain(p) : abm.train(p));
            // These two calls follow every train or retrain, before any match.
            abm.GetGD().setMinimum();
            abm.GetGD().setMaximum();
        }

        [Fact]
        public void EverySymmetryKeepsItsModeAndTheCallersArray()
        {
            foreach (int sym in new int[] { 0, 3, 4, 5, 6 })
            {
                PolyApplet70 abm = Net(5, sym);
                char[] p = Block(abm, 10, 12, 12, 8, '5');
                // The copy taken before training shows train leaves the caller's array unchanged.
                char[] copy = (char[])p.Clone();
                Train(abm, p, false);
                Assert.Equal(copy, p);
                // SetOfSymmetryIndex must still equal the requested symmetry after training.
                Assert.Equal(sym, abm.GetGD().SetOfSymmetryIndex);
                NNResults r = abm.match11(p);
                Assert.True(r.score > 0, "symmetry " + sym);
                // Only the center of the found box is checked; for the 12 x 8 block at (10, 12) it
                // must fall within 10..21 by 12..19.
                Assert.InRange(r.x + r.w / 2, 10, 21);
                Assert.InRange(r.y + r.h / 2, 12, 19);
            }
        }

        [Fact]
        public void ScaledVariantsReportWhereTheyLie()
        {
            PolyApplet70 abm = Net(0, 6);
            Train(abm, Block(abm, 20, 20, 12, 10, '5'), false);
            // With symmetry 6, the same-size block moved to (50, 60) is located exactly.
            Located(abm.match11(Block(abm, 50, 60, 12, 10, '5')), 50, 60, 12, 10);

            abm = Net(5, 4);
            Train(abm, Block(abm, 10, 12, 12, 8, '5'), false);
            // A block twice the trained size, 24 x 16 at (5, 5), must score and lie within its
            // 5..29 by 5..21 bounds.
            NNResults r = abm.match11(Block(abm, 5, 5, 24, 16, '5'));
            Assert.True(r.score > 0);
            Assert.InRange(r.x, 5, 28);
            Assert.InRange(r.y, 5, 20);
            Assert.InRange(r.x + r.w, 5, 29);
            Assert.InRange(r.y + r.h, 5, 21);
        }

        [Fact]
        public void RetrainAfterAMatchKeepsLocationsAligned()
        {
            PolyApplet70 abm = Net(5, 3);
            Train(abm, Block(abm, 5, 5, 10, 10, '5'), false);
            Located(abm.match11(Block(abm, 20, 20, 10, 10, '5')), 20, 20, 10, 10);
            // After retraining on a 20 x 4 bar, both the new bar and the earlier 10 x 10 square
            // are located exactly.
            Train(abm, Block(abm, 5, 5, 20, 4, '5'), true);
            Located(abm.match11(Block(abm, 22, 30, 20, 4, '5')), 22, 30, 20, 4);
            Located(abm.match11(Block(abm, 30, 10, 10, 10, '5')), 30, 10, 10, 10);
        }

        [Fact]
        public void ScoreTypesLocateAndANoMatchClearsTheLocation()
        {
            foreach (int type in new int[] { 0, 2, 3 })
            {
                PolyApplet70 abm = Net(5, 3);
                // Image types 0, 2 and 3 each locate the square. A 2 x 2 block scores 0 and gives
                // an all-zero x, y, w, h.
                abm.setImageType(type);
                Train(abm, Block(abm, 5, 5, 10, 10, '5'), false);
                Located(abm.match11(Block(abm, 20, 20, 10, 10, '5')), 20, 20, 10, 10);
                NNResults none = abm.match11(Block(abm, 20, 20, 2, 2, '5'));
                Assert.Equal(0, none.score);
                Located(none, 0, 0, 0, 0);
            }
        }

        [Fact]
        public void PixelValuesThatDifferLowerTheScore()
        {
            PolyApplet70 abm = Net(5, 3);
            // Trained with '9'. The same shape drawn in '1' still scores, but less than in '9'.
            Train(abm, Block(abm, 5, 5, 10, 10, '9'), false);
            long same = abm.match11(Block(abm, 20, 20, 10, 10, '9')).score;
            long lighter = abm.match11(Block(abm, 20, 20, 10, 10, '1')).score;
            Assert.True(lighter > 0);
            Assert.True(same > lighter);
        }

        [Fact]
        public void SegmentScoreWorksOnASmallNet()
        {
            PolyApplet70 abm = Net(5, 3);
            abm.setSegmentSize(1);
            Train(abm, Block(abm, 30, 30, 10, 10, '5'), false);
            // Segment size 1 and the small segment 30, 30, 45, 45 are set before matching; the
            // square moved to (40, 40) is found there exactly.
            abm.setTranSmallSegment(30, 30, 45, 45, 0);
            NNResults r = abm.match11(Block(abm, 40, 40, 10, 10, '5'));
            Assert.True(r.score > 0);
            Located(r, 40, 40, 10, 10);
        }
    }
}
