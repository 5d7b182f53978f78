/*
 * A paged, append-only list of ints with a movable cursor. Position p sits in page p / 15000 at
 * slot p % 15000, and a page is allocated only when its first slot is written. The cursor and the
 * last position both start at -1, so InsertAfter fills positions from 0. Readers call Reset, then
 * walk with Advance until EndOfList.
 */
namespace Peldador.TransApplet70.NeuralNet70 {
	internal class peldador3679 {
		private const int Max_frame = 10000;
		private const int limit = 15000;
		private const int maxTotal = 150000000;

		private int[][] data;
		private long currPos;
		private long lastPos;
		private int frame;
		private int offset;
		private int pages;
		public peldador3679() {
			data = new int[Max_frame][];
			while (data == null) {
				data = new int[Max_frame][];
			}
			lastPos = currPos = pages = -1;
		}


		public bool IsEmpty() {
			// Empty means nothing has been inserted since construction or Clear, and moving the
			// cursor does not change this.
			return lastPos == -1;
		}

		public bool IsFull() {
			return lastPos == maxTotal;
		}

		public void Clear() {
			data = new int[Max_frame][];
			while (data == null) {
				data = new int[Max_frame][];
			}
			lastPos = currPos = pages = -1;
		}


		public void Reset() {
			currPos = 0;
		}

		public bool EndOfList() {
			return (currPos > lastPos);
		}

		public int frame_num() {
			return (int)(currPos / limit);
		}

		public int offset_num() {
			return (int)(currPos % limit);
		}

		public int page_num() {
			return pages;
		}

		public void Advance() {
			currPos = currPos + 1;
		}

		public void AdvanceN(int N) {
			currPos = currPos + N;
		}

		public void backN(int N) {
			currPos = currPos - N;
		}

		public int CurrentItem() {
			int f = (int)(currPos / limit);
			int o = (int)(currPos % limit);

			return data[f][o];
		}

		public void InsertAfter(int someChar) {
			currPos = currPos + 1;
			lastPos = lastPos + 1;

			frame = frame_num();
			offset = offset_num();
			// Example: position 15000 gives page 1, slot 0, so a new page is allocated before the
			// write and the page count goes from 0 to 1.
			if (offset == 0) {
				data[frame] = new int[limit];
				while (data[frame] == null) {
					data[frame] = new int[limit];
				}
				pages = pages + 1;
			}
			data[frame][offset] = someChar;
		}

		public void finaliza() {
		}
	}//peldador3679Seg
}
