/*
 * Scores how close ones is to temp_low: the gap d = ones - temp_low earns the largest value at
 * zero and smaller values as it grows, then 0 past a limit that depends on N. The public weight
 * call sends N up to 70000 to weightlow, which picks the first band method whose upper limit is at
 * least N, and sends 70001 to 110000 straight to weight110000. In most bands up to 14000 the sign
 * argument caps d and, above set thresholds, swaps in gentler linear tails; getSensitivity divides
 * ones by the same per-band factor. The class has no fields, so each call depends only on its
 * arguments.
 */
namespace Peldador.PolyApplet70
{
	/// <summary>
	/// Has no constructor or state; weight, getSensitivity and the two text methods are its only
	/// non-private members.
	/// </summary>
	class WeightClass
	{
		/// <summary>
		/// Shifts an int, so it is exact only for power 0 to 30; the callers pass d of at most 13,
		/// giving at most 8192.
		/// </summary>
		int twoto(int power) { return 1 << power; }
		//Lower Bounds for Tuning
		long lowBound(int n)
		{
			// Returns a step value by n: 4 up to 23, rising through fixed steps to 60 for 226 to
			// 255, then n / 5 with integer division, so 300 gives 60 and 1000 gives 200.
			if (n <= 23) return 4;
			if (n <= 43) return 10;
			if (n <= 65) return 13;
			if (n <= 100) return 20;
			if (n <= 150) return 30;
			if (n <= 225) return 45;
			if (n <= 255) return 60;
			// Integer division makes 256 to 299 give 51 to 59, below the 60 returned for 226 to
			// 255.
			return n / 5;
		}

		/// <summary>
		/// Band for N up to 23: returns 16 at d = 0 and halves per step, so d of 1, 2, 3 and 4 give
		/// 8, 4, 2 and 1, and any larger gap gives 0; sign is not read.
		/// </summary>
		long weight23(int ones, int temp_low, int sign, int N)
		{
			// A negative gap and a temp_low of zero both score 0; every band weightlow routes to
			// opens with these two checks.
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			// weightlow sends only N up to 23 here, so through weight this guard never fires; it
			// matters only for direct calls.
			if (N > 23) return 0;
			long zero = 16;//Start
			if (ones == temp_low) return zero;
			else if (ones == temp_low + 1) return zero / 2;
			else if (ones == temp_low + 2) return zero / 4;
			else if (ones == temp_low + 3) return zero / 8; else if (ones == temp_low + 4) return 1; else return 0;
		}

		/// <summary>
		/// Band for N 24 to 43: 1024 / 2^d for d from 0 to 10, so d = 3 gives 128 and d = 10 gives
		/// 1; larger gaps score 0 and sign is not read.
		/// </summary>
		long weight43(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			if (N > 43) return 0;
			long zero = 1024;//Start
			d = ones - temp_low;
			if (d == 0) return zero;
			else if (d <= 10) return zero / twoto((int)d);
			else return 0;
			 
		}
		/// <summary>
		/// Band for N 44 to 65: 8192 / 2^d for d up to 13, but a gap above sign returns 0 before
		/// anything else, and sign above 60 or 80 replaces part of the halving curve with short
		/// linear tails.
		/// </summary>
		long weight65(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			// sign is the largest gap still scored; with sign 5, d = 6 scores 0 even though the
			// curve would give 8192 / 64 = 128.
			if (d > sign) return 0;
			long zero = 8192;//Start
			long result;
			d = ones - temp_low;
			// The N test only sets result to 0, so a direct call with N above 65 can still get a
			// value from the sign rules below; weightlow never sends such N here.
			if (N > 65) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 13) result = zero / twoto((int)d);
			else result = 0;
			// With sign above 60, d from 9 to 18 scores 18 - (d - 9) * 2: d = 9 gives 18 in place
			// of the curve's 16, d = 18 gives 0, and d of 14 to 18 now score instead of 0.
			if (sign > 60 && d > 8 && d <= 18)
				result = 18 - (d - 9) * 2;
			// Checked after the sign > 60 rule, so for sign above 80 this gentler slope wins: d =
			// 9 gives 18 and d = 23 gives 4.
			if (sign > 80 && d > 8 && d <= 23)
				result = 18 - (d - 9);
			return result;
		}
		long weight100(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			if (d > sign) return 0;
			long zero = 32768;//Start
			long result;
			d = ones - temp_low;
			if (N > 100) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 7) result = zero / twoto((int)d);
			else if (d > 7 && d <= 20) result = 256 - (d - 7) * 19;
			else result = 0;
			// For sign above 60 the line after d = 7 flattens to slope 12 and runs to d = 28,
			// where 256 - 252 = 4; values for d up to 7 are kept.
			if (sign > 60 && d > 7 && d <= 28)
				result = 256 - (d - 7) * 12;
			// Runs after the rule above, so sign above 80 gets slope 9 out to d = 35, again ending
			// at 256 - 252 = 4.
			if (sign > 80 && d > 7 && d <= 35)
				result = 256 - (d - 7) * 9;
			return result;
		}
		/// <summary>
		/// Band for N 101 to 150: d up to 15 is read from a table falling from 128000 to 670, then
		/// 500 - (d - 16) * 34 carries on to 24 at d = 30.
		/// </summary>
		long weight150(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			if (d > sign) return 0;
			long zero = 128000;//Start
			long result;
			long[] arr = new long[30];
			d = ones - temp_low;
			arr[0] = zero;
			if (N > 150) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 15)
			{
				arr[1] = 81000;
				arr[2] = 64000;
				arr[3] = 42000;
				arr[4] = 32000;
				arr[5] = 21000;
				arr[6] = 16000;
				arr[7] = 11000;
				arr[8] = 8000;
				arr[9] = 5300;
				arr[10] = 4000;
				arr[11] = 2600;
				arr[12] = 2000;
				arr[13] = 1300;
				arr[14] = 1000;
				arr[15] = 670;
				// C# accepts the long d as an index; the d <= 15 branch keeps it inside the
				// entries filled just above.
				result = arr[d];
			}
			else if (d > 15 && d <= 30) result = 500 - (d - 16) * 34;
			else result = 0;
			// sign above 60 stretches the tail to d = 45 with slope 17, ending at 500 - 29 * 17 =
			// 7.
			if (sign > 60 && d > 15 && d <= 45)
				result = 500 - (d - 16) * 17;
			// sign above 80 takes precedence with slope 11 to d = 60, ending at 500 - 44 * 11 =
			// 16.
			if (sign > 80 && d > 15 && d <= 60)
				result = 500 - (d - 16) * 11;
			return result;
		}
		/// <summary>
		/// Band for N 151 to 225: two tables cover d 1 to 9 and 10 to 29, then 500 - (d - 29) * 30
		/// gives 470 at d = 30 down to 20 at d = 45; gaps above sign score 0.
		/// </summary>
		long weight225(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			if (d > sign) return 0;
			long zero = 512000;//Start
			long result;
			long[] arr = new long[30];
			d = ones - temp_low;
			arr[0] = zero;
			if (N > 225) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 9)
			{
				arr[1] = 340000;
				arr[2] = 256000;
				arr[3] = 170000;
				arr[4] = 128000;
				arr[5] = 83000;
				arr[6] = 64000;
				arr[7] = 42000;
				arr[8] = 32000;
				arr[9] = 21000;
				// Only this branch's entries are written before the read, and d lies between 1 and
				// 9, so the lookup never hits an unwritten slot.
				result = arr[d];
			}
			else if (d > 9 && d <= 29)
			{
				arr[10] = 16000;
				arr[11] = 12000;
				arr[12] = 10000;
				arr[13] = 9000;
				arr[14] = 8000;
				arr[15] = 6000;
				arr[16] = 5000;
				arr[17] = 4500;
				arr[18] = 4000;
				arr[19] = 3000;
				arr[20] = 2500;
				arr[21] = 2250;
				arr[22] = 2000;
				arr[23] = 1500;
				arr[24] = 1250;
				arr[25] = 1125;
				arr[26] = 1000;
				arr[27] = 750;
				arr[28] = 625;
				arr[29] = 560;
				// The second table is written only when d is 10 to 29, and only indexes in that
				// range are read here.
				result = arr[d];
			}
			else if (d > 29 && d <= 45) result = 500 - (d - 29) * 30;
			else result = 0;
			// sign above 60: slope 13 up to d = 65, ending at 500 - 36 * 13 = 32.
			if (sign > 60 && d > 29 && d <= 65)
				result = 500 - (d - 29) * 13;
			// sign above 80 wins over the rule above: slope 8 up to d = 90, ending at 500 - 61 * 8
			// = 12.
			if (sign > 80 && d > 29 && d <= 90)
				result = 500 - (d - 29) * 8;
			return result;
		}
		/// <summary>
		/// Band for N 226 to 340: tables for d up to 33, a line from 4460 at d = 34 falling 180 per
		/// step to 140 at d = 58, and a final 6/5 scale on the result.
		/// </summary>
		long weight340(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			// The cap equals sign itself, as in weight65 to weight225, which is why getSensitivity
			// returns ones undivided for N up to 340.
			if (d > sign) return 0;
			long zero = 1000000;//Start
			long result;
			long[] arr = new long[34];
			d = ones - temp_low;
			arr[0] = zero;
			if (N > 340) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 9)
			{
				arr[1] = 680000;
				arr[2] = 578000;
				arr[3] = 490000;
				arr[4] = 416000;
				arr[5] = 353000;
				arr[6] = 300000;
				arr[7] = 255000;
				arr[8] = 210000;
				arr[9] = 178000;
				result = arr[d];
			}
			else if (d > 9 && d <= 33)
			{
				arr[10] = 151000;
				arr[11] = 120000;
				arr[12] = 96000;
				arr[13] = 77000;
				arr[14] = 62000;
				arr[15] = 49000;
				arr[16] = 39000;
				arr[17] = 35000;
				arr[18] = 32000;
				arr[19] = 28000;
				arr[20] = 25000;
				arr[21] = 2300;
				arr[22] = 20000;
				arr[23] = 16000;
				arr[24] = 13000;
				arr[25] = 11350;
				arr[26] = 10300;
				arr[27] = 9300;
				arr[28] = 8500;
				arr[29] = 7700;
				arr[30] = 7000;
				arr[31] = 6250;
				arr[32] = 5325;
				arr[33] = 4460;
				result = arr[d];
			}
			else if (d > 33 && d <= 58) result = 4460 - (d - 34) * 180;
			else result = 0;
			// These tails start at d = 35 from 500, so with sign above 58 the base value 4460 -
			// 180 = 4280 at d = 35 becomes 493.
			if (sign > 58 && d > 34 && d <= 100)
				result = 500 - (d - 34) * 7;
			if (sign > 80 && d > 34 && d <= 120)
				result = 500 - (d - 34) * 5;
			// Multiplies before dividing so small values keep precision: 493 becomes 2958 / 5 =
			// 591 after truncation, and 1000000 at d = 0 becomes 1200000.
			return result * 6 / 5;
		}
		/// <summary>
		/// Band for N 341 to 510: gaps up to twice sign are scored, tables cover d up to 49, then
		/// 2000 - (d - 50) * 40 reaches 0 at d = 100.
		/// </summary>
		long weight510(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			// A cap of sign * 2 matches the ones / 2 that getSensitivity returns for this band.
			if (d > sign * 2) return 0;
			long zero = 2000000;//Start
			long result;
			long[] arr = new long[50];
			d = ones - temp_low;
			arr[0] = zero;
			if (N > 510) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 19)
			{
				arr[1] = 1600000;
				arr[2] = 1300000;
				arr[3] = 1100000;
				arr[4] = 1000000;
				arr[5] = 800000;
				arr[6] = 700000;
				arr[7] = 550000;
				arr[8] = 512000;
				arr[9] = 350000;
				arr[10] = 300000;
				arr[11] = 278000;
				arr[12] = 256000;
				arr[13] = 200000;
				arr[14] = 160000;
				arr[15] = 145000;
				arr[16] = 128000;
				arr[17] = 88000;
				arr[18] = 75000;
				arr[19] = 69000;
				result = arr[d];
			}
			else if (d > 19 && d <= 49)
			{
				arr[20] = 64000;
				arr[21] = 54000;
				arr[22] = 47000;
				arr[23] = 42000;
				arr[24] = 38000;
				arr[25] = 34000;
				arr[26] = 32000;
				arr[27] = 26000;
				arr[28] = 23000;
				arr[29] = 20000;
				arr[30] = 18000;
				arr[31] = 17000;
				arr[32] = 16000;
				arr[33] = 13000;
				arr[34] = 11000;
				arr[35] = 10000;
				arr[36] = 9200;
				arr[37] = 8600;
				arr[38] = 8000;
				arr[39] = 6700;
				arr[40] = 5900;
				arr[41] = 5300;
				arr[42] = 4700;
				arr[43] = 4300;
				arr[44] = 4000;
				arr[45] = 3300;
				arr[46] = 2900;
				arr[47] = 2500;
				arr[48] = 2300;
				arr[49] = 2100;
				result = arr[d];
			}
			else if (d > 49 && d <= 100) result = 2000 - (d - 50) * 40;
			else result = 0;
			// sign above 50 halves the slope to 20, reaching 0 at d = 150; above 75, slope 13
			// gives 50 at d = 200. The value 2000 at d = 50 is kept.
			if (sign > 50 && d > 50 && d <= 150)
				result = 2000 - (d - 50) * 20;
			if (sign > 75 && d > 50 && d <= 200)
				result = 2000 - (d - 50) * 13;
			return result;
		}
		/// <summary>
		/// Band for N 511 to 1000: a gap cap of four times sign, four tables covering d up to 67,
		/// then 2000 - (d - 68) * 24 out to d = 150, where it is 32.
		/// </summary>
		long weight1000(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			if (d > sign * 4) return 0;
			long zero = 4000000;//Start
			long result;
			// Has 150 slots, but each branch writes only the slice it reads, so a call writes at
			// most 19 of them.
			long[] arr = new long[150];
			d = ones - temp_low;
			arr[0] = zero;
			if (N > 1000) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 19)
			{
				arr[1] = 3200000;
				arr[2] = 2600000;
				arr[3] = 2200000;
				arr[4] = 2000000;
				arr[5] = 1600000;
				arr[6] = 1400000;
				arr[7] = 1100000;
				arr[8] = 1000000;
				arr[9] = 700000;
				arr[10] = 600000;
				arr[11] = 550000;
				arr[12] = 500000;
				arr[13] = 400000;
				arr[14] = 320000;
				arr[15] = 290000;
				arr[16] = 256000;
				arr[17] = 200000;
				arr[18] = 170000;
				arr[19] = 140000;
				result = arr[d];
			}
			else if (d > 19 && d <= 38)
			{
				arr[20] = 128000;
				arr[21] = 108000;
				arr[22] = 95000;
				arr[23] = 84000;
				arr[24] = 77000;
				arr[25] = 72000;
				arr[26] = 69000;
				arr[27] = 67000;
				arr[28] = 64000;
				arr[29] = 54000;
				arr[30] = 47000;
				arr[31] = 42000;
				arr[32] = 38000;
				arr[33] = 35000;
				arr[34] = 34000;
				arr[35] = 32800;
				arr[36] = 32000;
				arr[37] = 27000;
				arr[38] = 23000;
				result = arr[d];
			}
			else if (d > 38 && d <= 57)
			{
				arr[39] = 20000;
				arr[40] = 18500;
				arr[41] = 17500;
				arr[42] = 16800;
				arr[43] = 16400;
				arr[44] = 16000;
				arr[45] = 13000;
				arr[46] = 11500;
				arr[47] = 10500;
				arr[48] = 9700;
				arr[49] = 9100;
				arr[50] = 8600;
				arr[51] = 8200;
				arr[52] = 8000;
				arr[53] = 6700;
				arr[54] = 5800;
				arr[55] = 5200;
				arr[56] = 4800;
				arr[57] = 4500;
				result = arr[d];
			}
			else if (d > 57 && d <= 67)
			{
				arr[58] = 4300;
				arr[59] = 4100;
				arr[60] = 4000;
				arr[61] = 3300;
				arr[62] = 2900;
				arr[63] = 2600;
				arr[64] = 2400;
				arr[65] = 2270;
				arr[66] = 2180;
				arr[67] = 2080;
				result = arr[d];
			}
			else if (d > 67 && d <= 150)
				result = 2000 - (d - 68) * 24;
			else result = 0;
			// sign above 37 gives slope 8 out to d = 300 (144); sign above 75 then overrides with
			// slope 6 out to d = 400 (8).
			if (sign > 37 && d > 68 && d <= 300)
				result = 2000 - (d - 68) * 8;
			if (sign > 75 && d > 68 && d <= 400)
				result = 2000 - (d - 68) * 6;
			return result;
		}
		/// <summary>
		/// Band for N 1001 to 2000: a table for d up to 39 falling from 5000000 to 88000, then
		/// 80000 - (d - 40) * 400, which is 4000 at d = 230.
		/// </summary>
		long weight2000(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			// A cap of seven times sign matches the ones / 7 that getSensitivity gives for this
			// band.
			if (d > sign * 7) return 0;
			long zero = 8000000;//Start
			long result;
			long[] arr = new long[500];
			d = ones - temp_low;
			arr[0] = zero;
			if (N > 2000) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 39)
			{
				arr[1] = 5000000;
				arr[2] = 4900000;
				arr[3] = 4800000;
				arr[4] = 4700000;
				arr[5] = 4600000;
				arr[6] = 4500000;
				arr[7] = 4400000;
				arr[8] = 2800000;
				arr[9] = 2400000;
				arr[10] = 2000000;
				arr[11] = 1600000;
				arr[12] = 1300000;
				arr[13] = 1050000;
				arr[14] = 900000;
				arr[15] = 800000;
				arr[16] = 700000;
				arr[17] = 600000;
				arr[18] = 520000;
				arr[19] = 440000;
				arr[20] = 420000;
				arr[21] = 405000;
				arr[22] = 390000;
				arr[23] = 370000;
				arr[24] = 350000;
				arr[25] = 320000;
				arr[26] = 300000;
				arr[27] = 270000;
				arr[28] = 220000;
				arr[29] = 190000;
				arr[30] = 170000;
				arr[31] = 155000;
				arr[32] = 140000;
				arr[33] = 130000;
				arr[34] = 120000;
				arr[35] = 110000;
				arr[36] = 100000;
				arr[37] = 90000;
				arr[38] = 89000;
				arr[39] = 88000;
				result = arr[d];
			}
			else if (d > 39 && d <= 230)
				result = 80000 - (d - 40) * 400;
			else result = 0;
			// sign above 32 gives slope 173 out to d = 500 (420); sign above 71 then overrides
			// with slope 121 out to d = 700 (140).
			if (sign > 32 && d > 40 && d <= 500)
				result = 80000 - (d - 40) * 173;
			if (sign > 71 && d > 40 && d <= 700)
				result = 80000 - (d - 40) * 121;
			return result;
		}
		/// <summary>
		/// Band for N 2001 to 3400: a cap of 13 times sign and tables for d up to 143 with exact
		/// halvings at d = 12, 24, 36 and 48 (8000000 to 1000000), then every 16 steps; past that,
		/// 16000000 falls to 432 at d = 700 via 16000 - (d - 144) * 28.
		/// </summary>
		long weight3400(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			if (d > sign * 13) return 0;
			long zero = 16000000;//Start
			long result;
			long[] arr = new long[700];
			d = ones - temp_low;
			arr[0] = zero;
			if (N > 3400) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 47)
			{
				arr[1] = 13700000;
				arr[2] = 11700000;
				arr[3] = 10700000;
				arr[4] = 9800000;
				arr[5] = 9200000;
				arr[6] = 8800000;
				arr[7] = 8570000;
				arr[8] = 8400000;
				arr[9] = 8300000;
				arr[10] = 8120000;
				arr[11] = 8050000;
				arr[12] = 8000000;
				arr[13] = 6700000;
				arr[14] = 5800000;
				arr[15] = 5200000;
				arr[16] = 4800000;
				arr[17] = 4570000;
				arr[18] = 4380000;
				arr[19] = 4260000;
				arr[20] = 4180000;
				arr[21] = 4120000;
				arr[22] = 4060000;
				arr[23] = 4020000;
				arr[24] = 4000000;
				arr[25] = 3300000;
				arr[26] = 2900000;
				arr[27] = 2600000;
				arr[28] = 2400000;
				arr[29] = 2260000;
				arr[30] = 2170000;
				arr[31] = 2100000;
				arr[32] = 2070000;
				arr[33] = 2040000;
				arr[34] = 2020000;
				arr[35] = 2008000;
				arr[36] = 2000000;
				arr[37] = 1700000;
				arr[38] = 1500000;
				arr[39] = 1300000;
				arr[40] = 1200000;
				arr[41] = 1130000;
				arr[42] = 1080000;
				arr[43] = 1060000;
				arr[44] = 1040000;
				arr[45] = 1025000;
				arr[46] = 1015000;
				arr[47] = 1005000;
				result = arr[d];
			}
			else if (d > 47 && d <= 99)
			{
				arr[48] = 1000000;
				arr[49] = 870000;
				arr[50] = 770000;
				arr[51] = 700000;
				arr[52] = 630000;
				arr[53] = 570000;
				arr[54] = 550000;
				arr[55] = 540000;
				arr[56] = 530000;
				arr[57] = 523000;
				arr[58] = 519000;
				arr[59] = 517000;
				arr[60] = 515000;
				arr[61] = 514000;
				arr[62] = 513000;
				arr[63] = 512500;
				arr[64] = 512000;
				arr[65] = 430000;
				arr[66] = 370000;
				arr[67] = 320000;
				arr[68] = 300000;
				arr[69] = 287000;
				arr[70] = 277000;
				arr[71] = 270000;
				arr[72] = 266000;
				arr[73] = 262000;
				arr[74] = 260000;
				arr[75] = 258700;
				arr[76] = 257900;
				arr[77] = 257300;
				arr[78] = 256300;
				arr[79] = 256100;
				arr[80] = 256000;
				arr[81] = 216000;
				arr[82] = 190000;
				arr[83] = 170000;
				arr[84] = 157000;
				arr[85] = 150000;
				arr[86] = 146000;
				arr[87] = 140000;
				arr[88] = 136000;
				arr[89] = 134000;
				arr[90] = 132000;
				arr[91] = 130700;
				arr[92] = 129800;
				arr[93] = 129200;
				arr[94] = 128400;
				arr[95] = 128100;
				arr[96] = 128000;
				arr[97] = 108000;
				arr[98] = 98000;
				arr[99] = 87000;
				result = arr[d];
			}
			else if (d > 99 && d <= 143)
			{
				arr[100] = 80000;
				arr[101] = 75000;
				arr[102] = 71000;
				arr[103] = 69000;
				arr[104] = 67000;
				arr[105] = 66000;
				arr[106] = 65300;
				arr[107] = 64900;
				arr[108] = 64600;
				arr[109] = 64400;
				arr[110] = 64200;
				arr[111] = 64100;
				arr[112] = 64000;
				arr[113] = 54000;
				arr[114] = 47000;
				arr[115] = 42000;
				arr[116] = 36000;
				arr[117] = 35000;
				arr[118] = 34000;
				arr[119] = 33400;
				arr[120] = 33000;
				arr[121] = 32700;
				arr[122] = 32500;
				arr[123] = 32350;
				arr[124] = 32250;
				arr[125] = 32170;
				arr[126] = 32180;
				arr[127] = 32070;
				arr[128] = 32000;
				arr[129] = 27000;
				arr[130] = 23000;
				arr[131] = 20000;
				arr[132] = 19000;
				arr[133] = 18000;
				arr[134] = 17300;
				arr[135] = 16900;
				arr[136] = 16600;
				arr[137] = 16500;
				arr[138] = 16400;
				arr[139] = 16300;
				arr[140] = 16200;
				arr[141] = 16150;
				arr[142] = 16100;
				arr[143] = 16050;
				result = arr[d];
			}
			else if (d > 143 && d <= 700)
				result = 16000 - (d - 144) * 28;
			else result = 0;
			// sign above 53 gives slope 18 out to d = 1000 (592); sign above 76 then overrides
			// with slope 13 out to d = 1300 (972).
			if (sign > 53 && d > 144 && d <= 1000)
				result = 16000 - (d - 144) * 18;
			if (sign > 76 && d > 144 && d <= 1300)
				result = 16000 - (d - 144) * 13;
			return result;
		}
		/// <summary>
		/// Band for N 3401 to 5100: a cap of 25 times sign, tables to d = 163 with exact halvings
		/// at d = 16, 32, 48 and 64, then 64000 - (d - 164) * 95 up to d = 500 (32080) and 32000 -
		/// (d - 500) * 42 up to d = 1250 (500).
		/// </summary>
		long weight5100(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			if (d > sign * 25) return 0;
			long zero = 32000000;//Start
			long result;
			long[] arr = new long[1250];
			d = ones - temp_low;
			arr[0] = zero;
			if (N > 5100) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 63)
			{
				arr[1] = 28000000;
				arr[2] = 25000000;
				arr[3] = 23000000;
				arr[4] = 21000000;
				arr[5] = 19500000;
				arr[6] = 18400000;
				arr[7] = 17600000;
				arr[8] = 17000000;
				arr[9] = 16700000;
				arr[10] = 16500000;
				arr[11] = 16350000;
				arr[12] = 16200000;
				arr[13] = 16130000;
				arr[14] = 16060000;
				arr[15] = 16030000;
				arr[16] = 16000000;
				arr[17] = 14000000;
				arr[18] = 12200000;
				arr[19] = 11200000;
				arr[20] = 10800000;
				arr[21] = 10000000;
				arr[22] = 9500000;
				arr[23] = 9100000;
				arr[24] = 8800000;
				arr[25] = 8600000;
				arr[26] = 8450000;
				arr[27] = 8300000;
				arr[28] = 8200000;
				arr[29] = 8130000;
				arr[30] = 8080000;
				arr[31] = 8040000;
				arr[32] = 8000000;
				arr[33] = 7000000;
				arr[34] = 6200000;
				arr[35] = 5400000;
				arr[36] = 5100000;
				arr[37] = 4800000;
				arr[38] = 4600000;
				arr[39] = 4450000;
				arr[40] = 4350000;
				arr[41] = 4280000;
				arr[42] = 4210000;
				arr[43] = 4160000;
				arr[44] = 4120000;
				arr[45] = 4080000;
				arr[46] = 4040000;
				arr[47] = 4020000;
				arr[48] = 4000000;
				arr[49] = 3500000;
				arr[50] = 3200000;
				arr[51] = 2800000;
				arr[52] = 2600000;
				arr[53] = 2450000;
				arr[54] = 2350000;
				arr[55] = 2260000;
				arr[56] = 2180000;
				arr[57] = 2140000;
				arr[58] = 2100000;
				arr[59] = 2075000;
				arr[60] = 2050000;
				arr[61] = 2030000;
				arr[62] = 2010000;
				arr[63] = 2005000;
				result = arr[d];
			}
			else if (d > 63 && d <= 103)
			{
				arr[64] = 2000000;
				arr[65] = 1700000;
				arr[66] = 1550000;
				arr[67] = 1400000;
				arr[68] = 1300000;
				arr[69] = 1260000;
				arr[70] = 1240000;
				arr[71] = 1180000;
				arr[72] = 1150000;
				arr[73] = 1120000;
				arr[74] = 1080000;
				arr[75] = 1060000;
				arr[76] = 1045000;
				arr[77] = 1030000;
				arr[78] = 1020000;
				arr[79] = 1015000;
				arr[80] = 1012000;
				arr[81] = 1010000;
				arr[82] = 1008000;
				arr[83] = 1004000;
				arr[84] = 1000000;
				arr[85] = 900000;
				arr[86] = 800000;
				arr[87] = 700000;
				arr[88] = 640000;
				arr[89] = 600000;
				arr[90] = 580000;
				arr[91] = 560000;
				arr[92] = 545000;
				arr[93] = 535000;
				arr[94] = 528000;
				arr[95] = 524000;
				arr[96] = 520000;
				arr[97] = 518000;
				arr[98] = 516500;
				arr[99] = 515500;
				arr[100] = 514500;
				arr[101] = 513800;
				arr[102] = 513000;
				arr[103] = 512500;
				result = arr[d];
			}
			else if (d > 103 && d <= 163)
			{
				arr[104] = 512000;
				arr[105] = 466000;
				arr[106] = 420000;
				arr[107] = 400000;
				arr[108] = 360000;
				arr[109] = 330000;
				arr[110] = 320000;
				arr[111] = 305000;
				arr[112] = 295000;
				arr[113] = 285000;
				arr[114] = 280000;
				arr[115] = 277000;
				arr[116] = 274000;
				arr[117] = 270000;
				arr[118] = 266000;
				arr[119] = 263000;
				arr[120] = 260000;
				arr[121] = 259000;
				arr[122] = 258000;
				arr[123] = 257000;
				arr[124] = 256000;
				arr[125] = 220000;
				arr[126] = 190000;
				arr[127] = 170000;
				arr[128] = 162000;
				arr[129] = 160000;
				arr[130] = 156000;
				arr[131] = 150000;
				arr[132] = 146000;
				arr[133] = 142000;
				arr[134] = 138000;
				arr[135] = 135000;
				arr[136] = 132000;
				arr[137] = 131000;
				arr[138] = 130000;
				arr[139] = 129500;
				arr[140] = 129000;
				arr[141] = 128700;
				arr[142] = 128400;
				arr[143] = 128150;
				arr[144] = 128000;
				arr[145] = 110000;
				arr[146] = 90000;
				arr[147] = 84000;
				arr[148] = 79000;
				arr[149] = 76000;
				arr[150] = 73000;
				arr[151] = 71000;
				arr[152] = 69000;
				arr[153] = 68000;
				arr[154] = 67200;
				arr[155] = 65800;
				arr[156] = 65400;
				arr[157] = 65000;
				arr[158] = 64800;
				arr[159] = 64600;
				arr[160] = 64500;
				arr[161] = 64400;
				arr[162] = 64200;
				arr[163] = 64100;
				result = arr[d];
			}
			else if (d > 163 && d <= 500)
				result = 64000 - (d - 164) * 95;
			else if (d > 500 && d <= 1250)
				result = 32000 - (d - 500) * 42;
			else
				result = 0;
			// sign above 50 gives slope 21 out to d = 2000 (500); above 80, slope 16 out to d =
			// 2500 (0). Gaps of 500 or less keep the base curve.
			if (sign > 50 && d > 500 && d <= 2000)
				result = 32000 - (d - 500) * 21;
			if (sign > 80 && d > 500 && d <= 2500)
				result = 32000 - (d - 500) * 16;
			// Only the lower part of the band, N 3401 to 4250, is halved: d = 0 yields 16000000
			// instead of 32000000, and an odd result loses its last unit.
			if (N <= 4250) return result / 2;
			return result;
		}
		//low covers 70000 and below - weightlow
		long weight7000(int ones, int temp_low, int sign, int N)
		{
			// Band for N 5101 to 7000, built from linear pieces with no tables: each piece starts
			// at half the previous start, so d = 15 gives 64000000 - 30000000 = 34000000 and d =
			// 16 restarts at 32000000; the run from 224 to 724 falls from 128000 to 64000.
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			if (d > sign * 30) return 0;
			long zero = 64000000;//Start
			long result;
			d = ones - temp_low;
			// As in the smaller bands, the N test only zeroes result, so the sign tails below can
			// still set it on a direct call.
			if (N > 7000) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 15) result = zero - d * 2000000;
			else if (d > 15 && d <= 31)
				result = 32000000 - (d - 16) * 1000000;
			else if (d > 31 && d <= 47)
				result = 16000000 - (d - 32) * 500000;
			else if (d > 47 && d <= 63)
				result = 8000000 - (d - 48) * 250000;
			else if (d > 63 && d <= 95)
				result = 4000000 - (d - 64) * 62500;
			else if (d > 95 && d <= 127)
				result = 2000000 - (d - 96) * 31250;
			else if (d > 127 && d <= 159)
				result = 1000000 - (d - 128) * 15625;
			else if (d > 159 && d <= 191)
				result = 512000 - (d - 160) * 8000;
			else if (d > 191 && d <= 223)
				result = 256000 - (d - 192) * 4000;
			else if (d > 223 && d <= 724)
				result = 128000 - (d - 224) * 128;
			else if (d > 724 && d <= 1600) result = 64000 - (d - 725) * 73;
			else result = 0;
			// sign above 53 gives slope 36 out to d = 2500 (100); sign above 83 then overrides
			// with slope 25 out to d = 3200 (2125).
			if (sign > 53 && d > 725 && d <= 2500)
				result = 64000 - (d - 725) * 36;
			if (sign > 83 && d > 725 && d <= 3200)
				result = 64000 - (d - 725) * 25;
			return result;
		}
		/// <summary>
		/// Band for N 7001 to 9300: the same pieces as weight7000 up to d = 191, then 256000 - (d -
		/// 192) * 158 to d = 1000 (128336) and 128000 - (d - 1000) * 128, which reaches 0 at d =
		/// 2000; the cap is 35 times sign.
		/// </summary>
		long weight9300(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			if (d > sign * 35) return 0;
			long zero = 64000000;//Start
			long result;
			d = ones - temp_low;
			if (N > 9300) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 15) result = zero - d * 2000000;
			else if (d > 15 && d <= 31)
				result = 32000000 - (d - 16) * 1000000;
			else if (d > 31 && d <= 47)
				result = 16000000 - (d - 32) * 500000;
			else if (d > 47 && d <= 63)
				result = 8000000 - (d - 48) * 250000;
			else if (d > 63 && d <= 95)
				result = 4000000 - (d - 64) * 62500;
			else if (d > 95 && d <= 127)
				result = 2000000 - (d - 96) * 31250;
			else if (d > 127 && d <= 159)
				result = 1000000 - (d - 128) * 15625;
			else if (d > 159 && d <= 191)
				result = 512000 - (d - 160) * 8000;
			else if (d > 191 && d <= 1000)
				result = 256000 - (d - 192) * 158;
			else if (d > 1000 && d <= 2000) result = 128000 - (d - 1000) * 128;
			else result = 0;
			// sign above 57 gives slope 64 out to d = 3000 (0); sign above 85 then overrides with
			// slope 42 out to d = 4000 (2000).
			if (sign > 57 && d > 1000 && d <= 3000)
				result = 128000 - (d - 1000) * 64;
			if (sign > 85 && d > 1000 && d <= 4000)
				result = 128000 - (d - 1000) * 42;
			return result;
		}
		/// <summary>
		/// Matches sign against exact values rather than thresholds: 3 caps d at 800 and 4 at 400.
		/// Unlike the other bands, it does not turn a temp_low of 0 into a score of 0.
		/// </summary>
		long weight9300old(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			long d;//Difference between ones and templow
			if (sign == 3)
			{
				d = ones - temp_low;
				if (d > 8 * 100) return 0;
			}
			if (sign == 4)
			{
				d = ones - temp_low;
				if (d > 4 * 100) return 0;
			}

			long zero = 64000000;//Start
			long result;
			d = ones - temp_low;
			if (N > 9300) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 15) result = zero - d * 2000000;
			else if (d > 15 && d <= 31)
				result = 32000000 - (d - 16) * 1000000;
			else if (d > 31 && d <= 47)
				result = 16000000 - (d - 32) * 500000;
			else if (d > 47 && d <= 63)
				result = 8000000 - (d - 48) * 250000;
			else if (d > 63 && d <= 95)
				result = 4000000 - (d - 64) * 62500;
			else if (d > 95 && d <= 127)
				result = 2000000 - (d - 96) * 31250;
			else if (d > 127 && d <= 159)
				result = 1000000 - (d - 128) * 15625;
			else if (d > 159 && d <= 191)
				result = 512000 - (d - 160) * 8000;
			else if (d > 191 && d <= 223)
				result = 256000 - (d - 192) * 4000;
			else if (d > 223 && d <= 923) result = 128000 - (d - 224) * 180;
			else result = 0;
			// sign 1 gives slope 80 out to d = 1800 (1920), and sign 2 gives slope 50 out to d =
			// 2700 (4200); other sign values keep the slope-180 line, which ends at 2180 for d =
			// 923.
			if (sign == 1 && d > 223 && d <= 1800)
				result = 128000 - (d - 224) * 80;
			if (sign == 2 && d > 223 && d <= 2700)
				result = 128000 - (d - 224) * 50;
			return result;
		}
		/// <summary>
		/// Band for N 9301 to 14000: a cap of 50 times sign and linear pieces that start at
		/// 128000000 and halve each start, then 128000 - (d - 324) * 64 out to d = 2323 (64), then
		/// a flat 1 for d 2324 to 2500.
		/// </summary>
		long weight14000(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow
			d = ones - temp_low;
			if (d > sign * 50) return 0;
			long zero = 128000000;//Start
			long result;
			d = ones - temp_low;
			if (N > 14000) result = 0;
			else if (d == 0) result = zero;
			else if (d <= 15) result = zero - d * 4000000;
			else if (d > 15 && d <= 31)
				result = 64000000 - (d - 16) * 2000000;
			else if (d > 31 && d <= 47)
				result = 32000000 - (d - 32) * 100000;
			else if (d > 47 && d <= 63)
				result = 16000000 - (d - 48) * 500000;
			else if (d > 63 && d <= 95)
				result = 8000000 - (d - 64) * 125000;
			else if (d > 95 && d <= 127)
				result = 4000000 - (d - 96) * 62500;
			else if (d > 127 && d <= 159)
				result = 2000000 - (d - 128) * 31250;
			else if (d > 159 && d <= 191)
				result = 1000000 - (d - 160) * 15625;
			else if (d > 191 && d <= 223)
				result = 512000 - (d - 192) * 8000;
			else if (d > 223 && d <= 323)
				result = 256000 - (d - 224) * 1280;
			else if (d > 323 && d <= 2323)
				result = 128000 - (d - 324) * 64;
			else if (d > 2323 && d <= 2500) result = 1;
			else result = 0;
			// Uses sign >= 50, unlike the strict > elsewhere, and measures from d = 324, so d =
			// 2324 gives 128000 - 2000 * 34 = 60000 and d = 4000 gives 3016.
			if (sign >= 50 && d > 2323 && d <= 4000)
				result = 128000 - (d - 324) * 34;
			// sign above 80 overrides with slope 24 out to d = 5500, ending at 128000 - 5176 * 24
			// = 3776.
			if (sign > 80 && d > 2323 && d <= 5500)
				result = 128000 - (d - 324) * 24;
			return result;
		}
		/// <summary>
		/// Band for N 14001 to 21000: sign is not read, so there is no cap and no tail switch;
		/// pieces 32 or 64 wide halve their start down to 1000000, then 500000 falls 1000 per step
		/// to 101000 at d = 783, and 100000 falls 100 per step to 100 at d = 1783.
		/// </summary>
		long weight21000(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow 
			// From this band upward the N guard returns at once instead of just zeroing result.
			if (N > 21000) return 0;
			long zero = 128000000;//Start
			long result;
			d = ones - temp_low;
			// d = 31 gives 128000000 - 62000000 = 66000000 and d = 32 restarts at 64000000; each
			// later piece likewise starts at half the previous start.
			if (d == 0) result = zero;
			else if (d <= 31) result = zero - d * 2000000;
			else if (d > 31 && d <= 63)
				result = 64000000 - (d - 32) * 1000000;
			else if (d > 63 && d <= 95)
				result = 32000000 - (d - 64) * 500000;
			else if (d > 95 && d <= 127)
				result = 16000000 - (d - 96) * 250000;
			else if (d > 127 && d <= 191)
				result = 8000000 - (d - 128) * 62500;
			else if (d > 191 && d <= 255)
				result = 4000000 - (d - 192) * 31250;
			else if (d > 255 && d <= 319)
				result = 2000000 - (d - 256) * 15625;
			else if (d > 319 && d <= 383)
				result = 1000000 - (d - 320) * 7812;
			else if (d > 383 && d <= 783) result = 500000 - (d - 384) * 1000;
			else if (d > 783 && d <= 1783) result = 100000 - (d - 784) * 100;
			else result = 0;
			return result;
		}
		/// <summary>
		/// Band for N 21001 to 31500: the shape of weight21000 with starts doubled from 256000000,
		/// ending in 1000000 - (d - 384) * 1000 (301000 at d = 1083) and 300000 - (d - 1084) * 150
		/// (150 at d = 3083).
		/// </summary>
		long weight31500(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow 
			if (N > 31500) return 0;
			long zero = 256000000;//Start
			long result;
			d = ones - temp_low;
			if (d == 0) result = zero;
			else if (d <= 31) result = zero - d * 4000000;
			else if (d > 31 && d <= 63)
				result = 128000000 - (d - 32) * 2000000;
			else if (d > 63 && d <= 95)
				result = 64000000 - (d - 64) * 1000000;
			else if (d > 95 && d <= 127)
				result = 32000000 - (d - 96) * 500000;
			else if (d > 127 && d <= 191)
				result = 16000000 - (d - 128) * 125000;
			else if (d > 191 && d <= 255)
				result = 8000000 - (d - 192) * 62500;
			else if (d > 255 && d <= 319)
				result = 4000000 - (d - 256) * 31250;
			else if (d > 319 && d <= 383)
				result = 2000000 - (d - 320) * 15625;
			else if (d > 383 && d <= 1083) result = 1000000 - (d - 384) * 1000;
			else if (d > 1083 && d <= 3083) result = 300000 - (d - 1084) * 150;
			else result = 0;
			return result;
		}
		/// <summary>
		/// Band for N 31501 to 47000: starts at 512000000 and halves per piece to 4000000 at d =
		/// 320, then three lines end at 300350 for d = 3383 and at 200 for d = 4883.
		/// </summary>
		long weight47000(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow 
			if (N > 47000) return 0;
			long zero = 512000000;//Start
			long result;
			d = ones - temp_low;
			if (d == 0) result = zero;
			else if (d <= 31) result = zero - d * 8000000;
			else if (d > 31 && d <= 63)
				result = 256000000 - (d - 32) * 4000000;
			else if (d > 63 && d <= 95)
				result = 128000000 - (d - 64) * 2000000;
			else if (d > 95 && d <= 127)
				result = 64000000 - (d - 96) * 1000000;
			else if (d > 127 && d <= 191)
				result = 32000000 - (d - 128) * 250000;
			else if (d > 191 && d <= 255)
				result = 16000000 - (d - 192) * 125000;
			else if (d > 255 && d <= 319)
				result = 8000000 - (d - 256) * 62500;
			else if (d > 319 && d <= 383)
				result = 4000000 - (d - 320) * 31250;
			else if (d > 383 && d <= 1383) result = 2000000 - (d - 384) * 1000;
			else if (d > 1383 && d <= 3383) result = 1000000 - (d - 1384) * 350;
			else if (d > 3383 && d <= 4883) result = 300000 - (d - 3384) * 200;
			else result = 0;
			return result;
		}
		/// <summary>
		/// Band for N 47001 to 70000: 1024000000 at d = 0 is the largest value weightlow can
		/// return; the last line, 200000 - (d - 4384) * 100, ends at 100 for d = 6383.
		/// </summary>
		long weight70000(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow 
			if (N > 70000) return 0;
			long zero = 1024000000;//Start
			long result;
			d = ones - temp_low;
			if (d == 0) result = zero;
			else if (d <= 31) result = zero - d * 16000000;
			else if (d > 31 && d <= 63)
				result = 512000000 - (d - 32) * 8000000;
			else if (d > 63 && d <= 95)
				result = 256000000 - (d - 64) * 4000000;
			else if (d > 95 && d <= 127)
				result = 128000000 - (d - 96) * 2000000;
			else if (d > 127 && d <= 191)
				result = 64000000 - (d - 128) * 500000;
			else if (d > 191 && d <= 255)
				result = 32000000 - (d - 192) * 250000;
			else if (d > 255 && d <= 319)
				result = 16000000 - (d - 256) * 125000;
			else if (d > 319 && d <= 383)
				result = 8000000 - (d - 320) * 62500;
			else if (d > 383 && d <= 1383) result = 4000000 - (d - 384) * 2000;
			else if (d > 1383 && d <= 2383) result = 2000000 - (d - 1384) * 1000;
			else if (d > 2383 && d <= 4383) result = 1000000 - (d - 2384) * 400;
			else if (d > 4383 && d <= 6383) result = 200000 - (d - 4384) * 100;
			else result = 0;
			return result;
		}
		/// <summary>
		/// Band for N 70001 to 110000, called directly from weight: pieces from 128 to 527 are 100
		/// wide, and the last line, 1000000 - (d - 5584) * 250, reaches 0 at d = 9584.
		/// </summary>
		long weight110000(int ones, int temp_low, int sign, int N)
		{
			if (ones - temp_low < 0) return 0;
			if (temp_low == 0) return 0;
			long d;//Difference between ones and templow 
			if (N > 110000) return 0;
			// 2048000000 is still below int.MaxValue (2147483647), so the literal is an int
			// widened to long, and d * 32000000 is computed as long because d is long.
			long zero = 2048000000;//Start
			long result;
			d = ones - temp_low;
			if (d == 0) result = zero;
			else if (d <= 31) result = zero - d * 32000000;
			else if (d > 31 && d <= 63)
				result = 1024000000 - (d - 32) * 16000000;
			else if (d > 63 && d <= 95)
				result = 512000000 - (d - 64) * 8000000;
			else if (d > 95 && d <= 127)
				result = 256000000 - (d - 96) * 4000000;
			else if (d > 127 && d <= 227)
				result = 128000000 - (d - 128) * 640000;
			else if (d > 227 && d <= 327)
				result = 64000000 - (d - 228) * 320000;
			else if (d > 327 && d <= 427)
				result = 32000000 - (d - 328) * 160000;
			else if (d > 427 && d <= 527)
				result = 16000000 - (d - 428) * 80000;
			else if (d > 527 && d <= 1583) result = 8000000 - (d - 528) * 4000;
			else if (d > 1583 && d <= 3583) result = 4000000 - (d - 1584) * 1000;
			else if (d > 3583 && d <= 5583) result = 2000000 - (d - 3584) * 500;
			else if (d > 5583 && d <= 9584) result = 1000000 - (d - 5584) * 250;
			else result = 0;
			return result;
		}
		/// <summary>
		/// Routes to the first band whose upper N limit is at least N, so N = 500 goes to weight510
		/// and N = 5101 to weight7000, and no band's own N guard fires. N outside 0 to 70000, a
		/// negative gap or a negative temp_low give 0 before dispatch.
		/// </summary>
		long weightlow(int ones, int temp_low, int sign, int N)
		{
			long result = 0;
			if (N > 70000) return 0;//Not useful, prevent stupid usage
			if (N < 0) return 0;//Not useful, prevent stupid usage
			if (ones - temp_low < 0) return 0;
			// Only negatives are rejected here; a temp_low of 0 passes through and is turned into
			// 0 by every band this method routes to.
			if (temp_low < 0) return 0;
			if (N <= 23) result = weight23(ones, temp_low, sign, N);
			else if (N <= 43) result = weight43(ones, temp_low, sign, N);
			else if (N <= 65) result = weight65(ones, temp_low, sign, N);
			else if (N <= 100) result = weight100(ones, temp_low, sign, N);
			else if (N <= 150) result = weight150(ones, temp_low, sign, N);
			else if (N <= 225) result = weight225(ones, temp_low, sign, N);
			else if (N <= 340) result = weight340(ones, temp_low, sign, N);
			else if (N <= 510) result = weight510(ones, temp_low, sign, N);
			else if (N <= 1000) result = weight1000(ones, temp_low, sign, N);
			else if (N <= 2000) result = weight2000(ones, temp_low, sign, N);
			else if (N <= 3400) result = weight3400(ones, temp_low, sign, N);
			else if (N <= 5100) result = weight5100(ones, temp_low, sign, N);
			else if (N <= 7000) result = weight7000(ones, temp_low, sign, N);
			else if (N <= 9300) result = weight9300(ones, temp_low, sign, N);
			else if (N <= 14000) result = weight14000(ones, temp_low, sign, N);
			else if (N <= 21000) result = weight21000(ones, temp_low, sign, N);
			else if (N <= 31500) result = weight31500(ones, temp_low, sign, N);
			else if (N <= 47000) result = weight47000(ones, temp_low, sign, N);
			else if (N <= 70000) result = weight70000(ones, temp_low, sign, N);
			else result = 0;
			return result;
		}
		/// <summary>
		/// N up to 70000 goes through weightlow, 70001 to 110000 goes straight to weight110000, and
		/// larger N scores 0. Example: N = 50, temp_low = 10, ones = 12, sign = 5 reaches weight65
		/// with d = 2 and returns 8192 / 4 = 2048.
		/// </summary>
		public long weight(int ones, int temp_low, int sign, int N)
		{
			long result = 0;
			if (ones - temp_low < 0) return 0;
			if (temp_low < 0) return 0;
			if (N <= 70000) result = weightlow(ones, temp_low, sign, N);
			else if (N <= 110000) result = weight110000(ones, temp_low, sign, N);
			else result = 0;
			return result;
		}
		/// <summary>
		/// Divides ones, with integer division, by the factor each band uses in its sign cap: 1 up
		/// to N 340, then 2, 4, 7, 13, 25, 30, 35 and 50. For N = 800 and ones = 100 it returns 25,
		/// and weight1000 with sign 25 zeroes only d &gt; 100, a gap that can't occur since
		/// temp_low is at least 1. Returns -1 above N 14000, where the bands don't read sign.
		/// </summary>
		public int getSensitivity(int ones, int temp_low, int sign, int N)
		{
			//Returns the smallest sensitivity
			//under higher sensitivity, all should have higher weight
			if (ones - temp_low < 0) return -1;
			if (temp_low == 0) return -1;
			long sensitivity;
			// Because ones is divided with truncation, a remainder can leave the cap short: ones =
			// 103 at N = 800 gives 25, and a cap of 100 still zeroes gaps of 101 and 102.
			if (N <= 340) sensitivity = ones;
			else if (N <= 510) sensitivity = ones / 2;
			else if (N <= 1000) sensitivity = ones / 4;
			else if (N <= 2000) sensitivity = ones / 7;
			else if (N <= 3400) sensitivity = ones / 13;
			else if (N <= 5100) sensitivity = ones / 25;
			else if (N <= 7000) sensitivity = ones / 30;
			else if (N <= 9300) sensitivity = ones / 35;
			else if (N <= 14000) sensitivity = ones / 50;
			else sensitivity = -1;
			// Every branch divides an int, so the cast back to int loses nothing.
			return (int)sensitivity;

		}

		//Info for Weight Class
		public string getAppletInfo()
		{
			// Returns a fixed text constant; toString below returns the same text.
			return "http://peldador.com: What are you doing?";
		}
		/// <summary>
		/// The lowercase name makes this a separate method that does not override object.ToString,
		/// so converting an instance to a string still uses the inherited ToString.
		/// </summary>
		public string toString()
		{
			return "http://peldador.com: What are you doing?";
		}
	}
}
