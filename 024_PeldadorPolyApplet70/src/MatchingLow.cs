/*
 * Scores a probe grid against the training vectors held in GlobalData, which it reads through
 * three shared cursors. bm_order gives each vector's length and ends with 65000. bm_index holds a
 * (grid position, value) pair per element, and bm_aux holds five geometry values per vector. Both
 * matching methods reset the cursors first, and they consume two bm_index entries per element so
 * that each vector starts in step.
 */
using System;
using Peldador.TransApplet70.Helper70;

namespace Peldador.PolyApplet70
{
	internal class MatchingLow
	{
		internal Helper70 h70;
		private GlobalData gd;
		private WeightClass wt;
		private SignatureWeight sw;
		private Boolean useSignature = true;

		public MatchingLow(Helper70 h70a, GlobalData gd)
		{
			this.gd = gd;
			this.wt = new WeightClass();
			h70 = h70a;

			this.sw = new SignatureWeight(h70a);
			
		}
		
		private void error(String errorMsg)
		{
			appendText(errorMsg);
		}

	
		/// <summary>
		/// Scores how closely two digit-character vectors agree, given a base weight. It first
		/// raises the lower-sum vector by the mean gap, capped at '9', which changes the caller's
		/// arrays in place. It then measures the spread between the largest and smallest A-B
		/// difference and the mean absolute difference. Example: BWeight 1000, spread 2, rough 1
		/// and no shift give 10 + 3000/4 = 760. NElement must be positive.
		/// </summary>
		private long PolyContribution(char[] A, char[] B, int NElement, long BWeight)
		{
			int difA, difB, dif, posDif, negDif, rough, avgval;
			rough = avgval = 0;

			int i, sum;
			sum = 0;
			for (i = 0; i < NElement; i++) { sum += A[i]; }

			difA = 0;
			for (i = 0; i < NElement; i++) { difA += B[i]; }

			difB = System.Math.Abs(sum - difA);
			avgval = difB / NElement;

			if (avgval > 0)
			{
				if (sum > difA)
				{
					for (i = 0; i < NElement; i++)
					{
						B[i] = (char)(B[i] + avgval);
						if (B[i] > '9') B[i] = '9';
					}
				}
				else
				{
					for (i = 0; i < NElement; i++)
					{
						A[i] = (char) (A[i] + avgval);
						if (A[i] > '9') A[i] = '9';
					}
				}
			}

			rough = 0;
			dif = posDif = negDif = A[0] - B[0];
			for (i = 1; i < NElement; i++)
			{
				if (posDif < A[i] - B[i]) posDif = A[i] - B[i];
				if (negDif > A[i] - B[i]) negDif = A[i] - B[i];
				rough += System.Math.Abs(A[i] - B[i]);
			}
			dif = System.Math.Abs(posDif - negDif);
			rough /= NElement;
			// Exact agreement multiplies the weight by ten, held at 2100000000.
			if ((dif + rough + avgval) == 0)
			{
				if (BWeight <= 210000000) return BWeight * 10;
				return 2100000000;
			}
			return 10 + BWeight * 3 / (1 + dif + rough + avgval);
		}


		/// <summary>
		/// For each training vector, checks which of its positions are on in the probe, tolerating
		/// up to blurLimit misses, and turns the hits into a weight chosen by gd.type. A hit stores
		/// the trained value as a digit in vectorFrom and the probe character in vectorTo. A miss
		/// leaves '0' in both.
		/// </summary>
		public long PolyVectorTestError(int ones, char[] possibility) // to replace BMVector Testing.
		{
			long score = 0;
			int j, k, flag;
			int sensitivity = gd.sensitivity;
			flag = 1;
			int tempO;
			int advisorBlurring = 10000, intMax = 10000, advisorSensitivity = 100;
			int angleSegStart, ySegStart, xSegLength, ySegLength;
			int segAngle;
			tempO = 0;
			char[] vectorFrom = new char[65000], vectorTo = new char[65000];
			int minSdist = 65000;
			// The allowed misses are a percentage of the probe's set cells; for example, 200 ones
			// at blurring 10 allow 20.
			int blurLimit = ones * gd.blurring / 100;
			int interruptions = 0;
			int neuralMethod;
			long bestScore0 = 0;

			gd.bm_order.Reset();
			gd.bm_index.Reset();
			gd.bm_aux.Reset();
			score = 0;
			while (gd.bm_order.CurrentItem() != 65000)
			{
				flag = 1;
				j = gd.bm_order.CurrentItem();
				gd.bm_order.Advance();

				angleSegStart = gd.bm_aux.CurrentItem();
				gd.bm_aux.Advance();
				ySegStart = gd.bm_aux.CurrentItem();
				gd.bm_aux.Advance();
				xSegLength = gd.bm_aux.CurrentItem();
				gd.bm_aux.Advance();
				ySegLength = gd.bm_aux.CurrentItem();
				gd.bm_aux.Advance();
				segAngle = gd.bm_aux.CurrentItem();
				gd.bm_aux.Advance();

				for (k = 0; k < j; k++)
				{
					vectorFrom[k] = vectorTo[k] = '0';
				}

				k = 0;
				int found;
				found = 0;
				// A vector longer than the probe's set-cell count cannot match, so its pairs are
				// skipped to keep bm_index aligned.
				if (ones < j)
				{
					flag = 0;gd.bm_index.AdvanceN(j * 2);
				}
				else
				{
					flag = 1;
					found = 0;
					interruptions = 0;
					minSdist = 65000;
					while (found < j && flag == 1)
					{
						tempO = gd.bm_index.CurrentItem();
						gd.bm_index.Advance();
						if (possibility[tempO] >= '1')
						{
							vectorFrom[k] = (char)(gd.bm_index.CurrentItem()+48); vectorTo[k] = possibility[tempO];
							flag = 1;
							if (minSdist > tempO)
							{
								minSdist = tempO;
							}
						}
						else
						{
							// Once the miss allowance is used up, the next miss rejects this
							// vector and ends its scan.
							if ( interruptions < blurLimit ) { interruptions++; }
							else { flag = 0; }

						}
						gd.bm_index.Advance();
						found++;
						k++;
					}
					gd.bm_index.AdvanceN((j - found) * 2); // this does not include the 65000 at the end
				}

				long matchScore0, totalScore, scCut;
				matchScore0 = 0; totalScore = 0;
				scCut = 0;
				if (score > 2100000000) score = 1500000000;

				int minSen;
				if (flag == 1)
				{
					if (advisorBlurring > interruptions) advisorBlurring = interruptions;

					// Each miss costs two elements, so j 20 with 3 misses gives 14. A miss count
					// above the weightCut share of the grid drops it to 0.
					minSen = j - interruptions * 2;
					int cutMinSen = gd.weightCut * gd.neuralH * gd.neuralW / 800;

					if ((gd.weightCut < 100) && (interruptions > cutMinSen)) minSen = 0;
					if (minSen < 0) minSen = 0;


					// Without segments, the weight uses the whole probe. Otherwise it counts the
					// set cells inside a box anchored at the lowest hit position and sized by the
					// small segment, clamped to the grid, and weighs them against three times the
					// box area.
					if ( gd.segmentSize == 0) {
						matchScore0 = wt.weight(ones, minSen, sensitivity, gd.N);
						totalScore = wt.weight(ones, j, sensitivity, gd.N);

						if (matchScore0 > 0)
						{
							scCut = wt.getSensitivity(ones, minSen, sensitivity, gd.N);
							if (advisorSensitivity > scCut) advisorSensitivity = (int)scCut;
						}
					}
					else
					{
						/* special calculation */
						int minRecX, minRecY, maxRecX, maxRecY, temp;
						int radiusX, radiusY;
						radiusX = gd.smallTranSegmentx1 - gd.smallTranSegmentx0;
						radiusY = gd.smallTranSegmenty1 - gd.smallTranSegmenty0;
						minRecX = minSdist % gd.neuralW;
						minRecY = minSdist / gd.neuralW;
						minRecX -= gd.smallTranSegmentXstart;
						maxRecX = minRecX + radiusX;
						maxRecY = minRecY + radiusY;
						if (maxRecX > gd.neuralW - 1) maxRecX = gd.neuralW - 1;
						if (maxRecY > gd.neuralH - 1) maxRecY = gd.neuralH - 1;

						int Area, NON, idx;
						temp = maxRecY * gd.neuralW + maxRecX;

						Area = (maxRecX - minRecX + 1) * (maxRecY - minRecY + 1);
						NON = 0;
						for (idx = 0; idx <= temp; idx++)
						{
							if (possibility[idx] >= '1')
							{
								int tempX, tempY;
								tempX = idx % gd.neuralW;
								tempY = idx / gd.neuralW;
								if ((tempX >= minRecX) && (tempX <= maxRecX))
								{
									if ((tempY >= minRecY) && (tempY <= maxRecY))
									{
										NON++;
									}
								}
							}
						}

						matchScore0 = 2 * wt.weight(NON, minSen, sensitivity, Area * 3);
						totalScore = 2 * wt.weight(NON, j, sensitivity, Area * 3);

						if (matchScore0 > 0)
						{
							int SSensity;
							SSensity = wt.getSensitivity(NON, minSen, sensitivity, Area * 3);



							if (advisorSensitivity > SSensity)
								advisorSensitivity = SSensity;
						}
					}

					// Subtracts the signature difference penalty, never going below 0.
					if (useSignature == true)
					{
						matchScore0 += sw.simpleContribution(vectorFrom, vectorTo, j, matchScore0);
						if (matchScore0 < 0) matchScore0 = 0;
					}


					// gd.type picks how the vector scores combine: 0 adds them, 1 keeps the
					// maximum, 2 keeps triple the maximum, 3 adds PolyContribution and 4 keeps its
					// maximum. Type 5 keeps triple its maximum and runs whenever totalScore is
					// positive.
					neuralMethod = gd.type;
					if (matchScore0 > 0)
					{
						// The strongest vector's geometry is copied into GlobalData for the caller
						// to report.
						if (matchScore0 > bestScore0) {
							bestScore0 = matchScore0;
							gd.xSegStart = angleSegStart;
							gd.ySegStart = ySegStart;
							gd.xSegLength = xSegLength;
							gd.ySegLength = ySegLength;
							gd.segAngle = segAngle;
						}
						if (neuralMethod == 0)
						{
							score += matchScore0;
						}
						else if (neuralMethod == 1) {
							if (matchScore0 > score) {
								score = matchScore0;
							}
						}
						if (neuralMethod == 2)
						{
							matchScore0 = 3 * matchScore0;
							if (matchScore0 > score) score = matchScore0;
						}
						else if (neuralMethod == 3)
						{
							score += PolyContribution(vectorFrom, vectorTo, j, matchScore0);
						}
						else if (neuralMethod == 4)
						{
							scCut =	PolyContribution(vectorFrom, vectorTo, j, matchScore0);
							if (scCut > score)
							{
								score = scCut;
							}
						}

					}
					if ((totalScore > 0)&&(neuralMethod == 5))
					{
						scCut = PolyContribution(vectorFrom, vectorTo, j, matchScore0);
						if (scCut * 3 > score)
						{
							score = scCut * 3;
						}
					}

					if (score > 2100000000) score = 2100000000;
				}
				if (matchScore0 > 0)
					if (intMax > interruptions)
					{
						intMax = interruptions;
					}
			}

			// Advisor statistics are added to running sums and counts only when some vector set
			// them. They are the fewest misses as a percentage of ones, the fewest scoring misses
			// per 1/800 of the grid, and the lowest sensitivity cut.
			int sum = -1;
			if (advisorBlurring < ones)
			{
				sum = (advisorBlurring * 100 / ones);
				gd.advisorBlurringCount++;
				gd.advisorBlurringSum += sum;
			}

			if (intMax < 10000)
			{
				int z; 
				z = gd.neuralH * gd.neuralW / 800;
				intMax /= z;
				gd.advisorIntWeightCount++;
				gd.advisorIntWeightSum += intMax;
			}
			if (advisorSensitivity < 100)
			{
				gd.advisorSensitivityCount++;
				gd.advisorSensitivitySum += advisorSensitivity;
			}

			return score;
		}


		/// <summary>
		/// Strict variant: a vector counts only if every one of its positions is on in the probe,
		/// and then it adds wt.weight for its length. The first miss stops the check, and the
		/// remaining pairs are skipped so bm_index stays aligned.
		/// </summary>
		public long BinaryVectorMatching(int ones, char[] possibility) // binary codes list
		{
			long score = 0;
			int j, temp0, k, flag;
			int sensitivity = gd.sensitivity;
			flag = 1;
			gd.bm_order.Reset();
			gd.bm_index.Reset();
			score = 0;
			while (gd.bm_order.CurrentItem() != 65000)
			{
				flag = 1;
				j = gd.bm_order.CurrentItem();
				gd.bm_order.Advance();

				k = 0;
				if (ones < j) {flag = 0;gd.bm_index.AdvanceN(j*2);}
				else
				{
					flag = 1;
					while ((k < j) && (flag == 1))
					{
						temp0 = gd.bm_index.CurrentItem();
						if (possibility[temp0] >= '1') flag = 1;
						else flag = 0;
						gd.bm_index.Advance();
						gd.bm_index.Advance();
						k++;
					}
					gd.bm_index.AdvanceN((j - k) * 2); // this does not include the 65000 at the end
				}
				if (flag == 1) score += wt.weight(ones, j, sensitivity, gd.N);
			}
			return score;
		}

		private void appendText(String s) { h70.appendText(s); }
	}
}
