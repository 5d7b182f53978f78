/*
 * Trains, retrains and matches a PolyApplet70 engine on pixel grids handed in by the owning
 * NeuralNetLayer. Each call through datagenSeg clears the shared char grid `position` and rebuilds
 * slSeg over the full neuron frame. It then lets a make* helper copy the caller's pixels into that
 * grid (optionally clipped to a dragged region), count cells at or above '1' and record the first
 * such cell in firstj. Train and retrain paths feed the grid to the engine and pass the SymLow
 * bounding box plus firstj's column offset to setTranSmallSegment; the select path matches the
 * grid and publishes segment geometry as strings on the owner. All of this state is rewritten on
 * every call, so calls must not overlap.
 */
using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.NeuralNet70 {
	internal class abmNeuralLayerInterface {
		/// <summary>
		/// Owning layer: supplies the display, the text form p.f, region data in abmnlabmdata, the
		/// canPrint switch, the advise counters and the current* result strings.
		/// </summary>
		private NeuralNetLayer p;
		private peldador8429 sl_gd;
		private Peldador.PolyApplet70.SymLow sl;
		private Peldador.PolyApplet70.GlobalData sl_gdSeg;
		private Peldador.PolyApplet70.SymLow slSeg;
		/// <summary>
		/// Result of the most recent match11 call in selectSeg; it keeps its old value when
		/// matching is skipped.
		/// </summary>
		internal Peldador.PolyApplet70.NNResults nnr;

		internal Peldador.PolyApplet70.PolyApplet70 abm;

		/// <summary>
		/// Flat index of the first grid cell &gt;= '1' after a make* helper runs; it stays equal to
		/// neuronW*neuronH when no cell qualifies.
		/// </summary>
		int firstj;

		/// <summary>
		/// The make* helpers write neuronW*neuronH cells, so that product must stay within 10000 or
		/// the write throws, is caught, and the helper returns 0.
		/// </summary>
		private char[] position = new char[10000];

		/// <summary>
		/// When false, selectSeg skips matching entirely, so the score stays 0 and all current*
		/// outputs are set to "0".
		/// </summary>
		private bool bioFilterResults = true;

		private bool canPrint = true;

		public abmNeuralLayerInterface(NeuralNetLayer p1) {
			p = p1;
			// The engine is built on the owner's display and configured at once, so datagenSeg
			// always sees a configured engine.
			abm = new Peldador.PolyApplet70.PolyApplet70(p1.a.display);
			init_abmSeg();
		}

		internal void setBioFilterresults(bool b) {
			this.bioFilterResults = b;
		}

		private void init_abmSeg() {
			//initialization ================================
			//for segmentation
			//full frame
			abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
			abm.setSymmetry(3);
			abm.setImageType(p.abmnlabmdata.iB_imageType);
			abm.setBlurring(5);
			abm.setSensitivity(50);
		}


		/// <summary>
		/// Dispatches on whichfile: 1 image train, 2 image retrain, 3 segment train, 4 segment
		/// retrain, 6 select. Any other code, or any caught exception, returns 0.
		/// </summary>
		public long datagenSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			try {
				int j;
				int tempsum = 0;
				int pixSize = new_h * new_w;
				for (j = 0; j < pixSize; j++) {
					if (Imgarray[j] >= 49) {
						tempsum++;
					}
				}

				//position reset
				for (j = 0; j < position.Length; j++) {
					position[j] = '0';
				}
				//for segmentation
				//full frame
				if (sl_gdSeg == null) sl_gdSeg = new Peldador.PolyApplet70.GlobalData(); // the four values below are all SymLow reads
				sl_gdSeg.bm_SymStart = 0;
				sl_gdSeg.bm_SymEnd = abm.getNeuronW() * abm.getNeuronH() - 1;
				sl_gdSeg.bm_SymxDim = abm.getNeuronW();
				sl_gdSeg.bm_SymyDim = abm.getNeuronH();
				slSeg = new Peldador.PolyApplet70.SymLow(p.f, sl_gdSeg);


				if (p.canPrint) {
					this.appendText("datagen code = " + whichfile + "\n");
				}


				if (whichfile == 1) {
					return imageTrainSeg(whichfile, tempmode1, Imgarray, new_h, new_w);
				}
				if (whichfile == 2) {
					return imageRetrainSeg(whichfile, tempmode1, Imgarray, new_h, new_w);
				}
				if (whichfile == 3) {
					return segTrainSeg(whichfile, tempmode1, Imgarray, new_h, new_w);
				}
				if (whichfile == 4) {
					return segRetrainSeg(whichfile, tempmode1, Imgarray, new_h, new_w);
				}
				if (whichfile == 6) {
					return selectSeg(whichfile, tempmode1, Imgarray, new_h, new_w);
				}
			} catch (System.Exception ex) {
				appendText("Array Index Out Of Bounds Exception: datagenSeg " + whichfile + "\n");
				appendText(ex.ToString() + "\n");
			}
			return 0;
		}

		private int segRetrainSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			if (p.canPrint) {
				appendText("SegLocator: train segemnt\n");
			}
			// Region-limited grid: pixels outside the dragged rectangle are already '0' before
			// retraining.
			int eventCount = makeTrainPositionSegSegLocator(Imgarray, new_h, new_w);
			abm.retrain(position);

			if (p.canPrint) {
				appendText("SegLocator: train finish ...\n");
			}
			abm.GetGD().setMinimum();
			abm.GetGD().setMaximum();

			// Bounding box of the trained cells. The next lines give firstj's column relative to
			// its left edge: with width 100 and firstj 1234 the column is 34, and with xmin 30 the
			// offset is 4.
			int t_segx0 = slSeg.xmin2D(position);
			int t_segx1 = slSeg.xmax2D(position);
			int t_segy0 = slSeg.ymin2D(position);
			int t_segy1 = slSeg.ymax2D(position);
			int t_segx = firstj % abm.getNeuronW();
			t_segx -= t_segx0;
			abm.setTranSmallSegment(t_segx0, t_segy0, t_segx1, t_segy1, t_segx);
			if (p.canPrint) {
				appendText("SegLocator: train done ...\n");
			}
			return eventCount;
		}

		private int imageRetrainSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			int eventCount = makeTrainPositionSegLocator(Imgarray, new_h, new_w);
			abm.retrain(position);

			abm.GetGD().setMinimum();
			abm.GetGD().setMaximum();

			int t_segx0 = slSeg.xmin2D(position);
			int t_segx1 = slSeg.xmax2D(position);
			int t_segy0 = slSeg.ymin2D(position);
			int t_segy1 = slSeg.ymax2D(position);
			int t_segx = firstj % abm.getNeuronW();
			t_segx -= t_segx0;
			abm.setTranSmallSegment(t_segx0, t_segy0, t_segx1, t_segy1, t_segx);
			return eventCount;
		}

		/// <summary>
		/// Copies pixels row by row from stride new_w into stride neuronW. Cells past the image's
		/// height or width become '0', and image rows or columns past the grid are dropped.
		/// </summary>
		private int makeTrainPosition(int[] Imgarray, int new_h, int new_w) {
			int i, j;
			int eventCount = 0;
			try {
				for (i = 0; i < abm.getNeuronH(); i++) {
					for (j = 0; j < abm.getNeuronW(); j++) {
						if (i < new_h && j < new_w) {
							// Each int is cast straight to a char code, so a pixel value of 49
							// becomes '1' and counts as an event below.
							position[j + i * abm.getNeuronW()] = (char)Imgarray[i * new_w + j];
						}
						else {
							position[j + i * abm.getNeuronW()] = '0';
						}
					}
				}
				firstj = abm.getNeuronW() * abm.getNeuronH(); //for replacing neuronSize

				for (i = 0; i < (abm.getNeuronW() * abm.getNeuronH()); i++) {
					// Event test: char code 49 or more. firstj ends at the lowest such index
					// because the scan runs upward.
					if (position[i] >= '1') {
						eventCount = eventCount + 1;
						if (i < firstj) {
							firstj = i;
						}
					}
				}
				// Only the full-image helpers (this one and makeTrainPositionSegLocator) feed the
				// owner's advise counters; the region-clipped helpers leave them unchanged.
				p.adviseCount++;
				p.adviseSum += eventCount;
				if (p.canPrint) {
					appendText("\n sum, new_h, new_w= " + eventCount + " " + new_h + " " + new_w + "\n");
				}

				if (p.canPrint) {
					// Debug dump: every second row and column of a fixed 100-wide layout, giving
					// 50 lines of 50 characters, with '1' where the code exceeds '0'.
					for (i = 0; i < 100; i += 2) {
						for (j = 0; j < 100; j += 2) {
							if (position[i * 100 + j] - 48 > 0) {
								appendText("1");
							}
							else {
								appendText("0");
							}
						}
						appendText("\n");
					}
				}
				if (p.canPrint) {
					appendText("sum =" + eventCount + " \n");
				}
			} catch {
				appendText("Array Index Out Of Bounds Exception : makeTrainPosition");
				return 0;
			}
			return eventCount;
		}

		private int makeTrainPositionSeg(int[] Imgarray, int new_h, int new_w) {
			//for full image
			if (p.abmnlabmdata.x00 == 0 && p.abmnlabmdata.y00 == 0 && p.abmnlabmdata.xw == 0 && p.abmnlabmdata.yh == 0) {
				return makeTrainPosition(Imgarray, new_h, new_w);
			}

			//for drag selected region, segmentation process "IMG" image
			int eventCount = 0;
			try {
				int j, i;
				// Scales the dragged rectangle from display size to image size. With new_w 200, xw
				// 400, x00 100 and x11 50, startx is 50 and endx is 75; both ends are inclusive. A
				// zero xw or yh here throws, is caught, and returns 0.
				int startx = new_w * p.abmnlabmdata.x00 / p.abmnlabmdata.xw;
				int endx = new_w * (p.abmnlabmdata.x00 + p.abmnlabmdata.x11) / p.abmnlabmdata.xw;
				int starty = new_h * p.abmnlabmdata.y00 / p.abmnlabmdata.yh;
				int endy = new_h * (p.abmnlabmdata.y00 + p.abmnlabmdata.y11) / p.abmnlabmdata.yh;

				// A rectangle that scales down to all zeros also falls back to the whole image.
				if (startx == 0 && endx == 0 && starty == 0 && endy == 0) {
					return makeTrainPosition(Imgarray, new_h, new_w);
				}

				for (i = 0; i < abm.getNeuronH(); i++) {
					for (j = 0; j < abm.getNeuronW(); j++) {
						if (i < new_h && j < new_w && j >= startx && j <= endx && i >= starty && i <= endy) {
							position[j + i * abm.getNeuronW()] = (char)Imgarray[i * new_w + j];
						}
						else {
							position[j + i * abm.getNeuronW()] = '0';
						}
					}
				}
				firstj = abm.getNeuronW() * abm.getNeuronH(); //for replacing neuronSize

				for (i = 0; i < (abm.getNeuronW() * abm.getNeuronH()); i++) {
					if (position[i] >= '1') {
						eventCount = eventCount + 1;
						if (i < firstj) {
							firstj = i;
						}
					}
				}

				if (p.canPrint) {
					appendText("\n sum, new_h, new_w= " + eventCount + " " + new_h + " " + new_w + "\n");
				}

				if (p.canPrint) {
					for (i = 0; i < 100; i += 2) {
						for (j = 0; j < 100; j += 2) {
							if (position[i * 100 + j] - 48 > 0) {
								appendText("1");
							}
							else {
								appendText("0");
							}
						}
						appendText("\n");
					}
				}
				if (p.canPrint) {
					appendText("sum =" + eventCount + " \n");
				}
			} catch {
				appendText("Array Index Out Of Bounds Exception : makeTrainPositionSeg \n");
				return 0;
			}
			return eventCount;
		}

		/// <summary>
		/// Same copy and count as makeTrainPosition, but a failure logs the full exception text.
		/// </summary>
		private int makeTrainPositionSegLocator(int[] Imgarray, int new_h, int new_w) {
			int i, j;
			int eventCount = 0;
			try {
				for (i = 0; i < abm.getNeuronH(); i++) {
					for (j = 0; j < abm.getNeuronW(); j++) {
						if (i < new_h && j < new_w) {
							position[j + i * abm.getNeuronW()] = (char)Imgarray[i * new_w + j];
						}
						else {
							position[j + i * abm.getNeuronW()] = '0';
						}
					}
				}
				firstj = abm.getNeuronW() * abm.getNeuronH(); //for replacing neuronSize

				for (i = 0; i < (abm.getNeuronW() * abm.getNeuronH()); i++) {
					if (position[i] >= '1') {
						eventCount = eventCount + 1;
						if (i < firstj) {
							firstj = i;
						}
					}
				}
				p.adviseCount++;
				p.adviseSum += eventCount;
				if (p.canPrint) {
					appendText("\n sum, new_h, new_w= " + eventCount + " " + new_h + " " + new_w + "\n");
				}

				if (p.canPrint) {
					for (i = 0; i < 100; i += 2) {
						for (j = 0; j < 100; j += 2) {
							if (position[i * 100 + j] - 48 > 0) {
								appendText("1");
							} else {
								appendText("0");
							}
						}
						appendText("\n");
					}
				}
				if (p.canPrint) {
					appendText("sum =" + eventCount + " \n");
				}
			} catch (System.Exception ex) {
				appendText(ex.ToString());
				return 0;
			}
			return eventCount;
		}

		private int makeTrainPositionSegSegLocator(int[] Imgarray, int new_h, int new_w) {
			//for full image
			if (p.abmnlabmdata.xw == 0 || p.abmnlabmdata.yh == 0) {
				return makeTrainPositionSegLocator(Imgarray, new_h, new_w);
			}

			int eventCount = 0;
			try {
				int j, i;
				int startx = new_w * p.abmnlabmdata.x00 / p.abmnlabmdata.xw;
				int endx = new_w * (p.abmnlabmdata.x00 + p.abmnlabmdata.x11) / p.abmnlabmdata.xw;
				int starty = new_h * p.abmnlabmdata.y00 / p.abmnlabmdata.yh;
				int endy = new_h * (p.abmnlabmdata.y00 + p.abmnlabmdata.y11) / p.abmnlabmdata.yh;

				for (i = 0; i < abm.getNeuronH(); i++) {
					for (j = 0; j < abm.getNeuronW(); j++) {
						if (i < new_h && j < new_w && j >= startx && j <= endx && i >= starty && i <= endy) {
							position[j + i * abm.getNeuronW()] = (char)Imgarray[i * new_w + j];
						} else {
							position[j + i * abm.getNeuronW()] = '0';
						}
					}
				}
				firstj = abm.getNeuronW() * abm.getNeuronH(); //for replacing neuronSize

				for (i = 0; i < (abm.getNeuronW() * abm.getNeuronH()); i++) {
					if (position[i] >= '1') {
						eventCount = eventCount + 1;
						if (i < firstj) {
							firstj = i;
						}
					}
				}
				if (p.canPrint) {
					appendText("\n sum, new_h, new_w= " + eventCount + " " + new_h + " " + new_w + "\n");
				}

				if (p.canPrint) {
					for (i = 0; i < 100; i += 2) {
						for (j = 0; j < 100; j += 2) {
							if (position[i * 100 + j] - 48 > 0) {
								appendText("1");
							} else {
								appendText("0");
							}
						}
						appendText("\n");
					}
				}
				if (p.canPrint) {
					appendText("sum =" + eventCount + " \n");
				}
			} catch {
				appendText("Array Index Out Of Bounds Exception : makeTrainPositionSegSegLocator\n");
				return 0;
			}
			return eventCount;
		}

		/// <summary>
		/// First-time training on the whole image; imageRetrainSeg differs only by calling retrain.
		/// </summary>
		private int imageTrainSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			int eventCount = makeTrainPositionSegLocator(Imgarray, new_h, new_w);

			abm.train(position);

			abm.GetGD().setMinimum();
			abm.GetGD().setMaximum();

			int t_segx0 = slSeg.xmin2D(position);
			int t_segx1 = slSeg.xmax2D(position);
			int t_segy0 = slSeg.ymin2D(position);
			int t_segy1 = slSeg.ymax2D(position);
			int t_segx = firstj % abm.getNeuronW();
			t_segx -= t_segx0;
			abm.setTranSmallSegment(t_segx0, t_segy0, t_segx1, t_segy1, t_segx);
			return eventCount;
		}

		private int segTrain(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			int eventCount = makeTrainPositionSeg(Imgarray, new_h, new_w);

			abm.train(position);
			abm.GetGD().setMinimum();
			abm.GetGD().setMaximum();

			int t_segx0 = sl.xmin2D(position);
			int t_segx1 = sl.xmax2D(position);
			int t_segy0 = sl.ymin2D(position);
			int t_segy1 = sl.ymax2D(position);
			int t_segx = firstj % abm.getNeuronW();
			t_segx -= t_segx0;
			abm.setTranSmallSegment(t_segx0, t_segy0, t_segx1, t_segy1, t_segx);
			return eventCount;
		}

		/// <summary>
		/// Region-clipped counterpart of imageTrainSeg. It logs progress when the owner's canPrint
		/// is set.
		/// </summary>
		private int segTrainSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			if (p.canPrint) {
				appendText("SegLocator: train segemnt\n");
			}
			int eventCount = makeTrainPositionSegSegLocator(Imgarray, new_h, new_w);
			abm.train(position);
			if (p.canPrint) {
				appendText("SegLocator: train finish ...\n");
			}
			abm.GetGD().setMinimum();
			abm.GetGD().setMaximum();

			int t_segx0 = slSeg.xmin2D(position);
			int t_segx1 = slSeg.xmax2D(position);
			int t_segy0 = slSeg.ymin2D(position);
			int t_segy1 = slSeg.ymax2D(position);
			int t_segx = firstj % abm.getNeuronW();
			t_segx -= t_segx0;
			abm.setTranSmallSegment(t_segx0, t_segy0, t_segx1, t_segy1, t_segx);
			if (p.canPrint) {
				appendText("SegLocator: train done ...\n");
			}
			return eventCount;
		}

		private int segRetrain(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			int eventCount = makeTrainPositionSeg(Imgarray, new_h, new_w);
			abm.retrain(position);
			return eventCount;
		}

		/**
		* mouse recognition
		*/

		public long selectSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			// Matching always uses the full image, whatever region is stored in abmnlabmdata.
			int eventCount = makeTrainPosition(Imgarray, new_h, new_w);
			long scoreMax = 0;
			if (bioFilterResults) {
				// A match runs only if the event count passes both the engine's minimum and
				// maximum checks; otherwise scoreMax stays 0 and a reason is logged.
				if (abm.minRequirement(eventCount)) {
					if (abm.maxRequirement(eventCount)) {
						nnr = abm.match11(position);
						scoreMax = nnr.score;
					} else {
						appendText("No match (max)\n");
					}
				} else {
					appendText("No match (min)\n");
				}
			}

			// A positive score publishes the engine's segment start, length and angle; otherwise
			// every geometry string is reset to "0".
			if (scoreMax > 0) {
				try {
					p.currentScore = "" + scoreMax;
					p.currentX = "" + abm.GetGD().xSegStart;
					p.currentY = "" + abm.GetGD().ySegStart;
					p.currentW = "" + abm.GetGD().xSegLength;
					p.currentH = "" + abm.GetGD().ySegLength;
					p.currentR = "" + abm.GetGD().segAngle;
					appendText("\t" + abm.GetGD().xSegStart + "\t" + abm.GetGD().ySegStart + "\t" + abm.GetGD().xSegLength + "\t" + abm.GetGD().ySegLength + "\t" + abm.GetGD().segAngle + "\n");
				} catch {
					appendText("Array Index Out Of Bounds Exception ");
				}
			}
			else {
				p.currentScore = "" + scoreMax;
				p.currentX = "0";
				p.currentY = "0";
				p.currentW = "0";
				p.currentH = "0";
				p.currentR = "0";
			}

			return scoreMax;
		}

		/// <summary>
		/// All output goes to the owner's form p.f.
		/// </summary>
		private void appendText(string s) {
			p.f.appendText(s);
		}
		private void setText(string s) {
			p.f.setText(s);
		}
	}//abmNeuralLayerInterface
}
