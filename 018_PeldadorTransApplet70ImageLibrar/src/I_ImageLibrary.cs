/*
 * Contract for a signature library: loading, merging and backing up library files, adding,
 * deleting or replacing ImageSignature entries, printing, and handing out the in-memory
 * SignatureList. Every member except toString and getList reports success as a bool.
 */
using Peldador.TransApplet70.ImageSignature70;

namespace Peldador.TransApplet70.ImageLibrary70
{
	public interface I_ImageLibrary
	{
		bool load();
		bool load(string fileName);
		bool load(string fileName1, string fileName2);
		bool addLibrary(string fileName);
		bool loadLibraryList(string[] fileList);

		bool backup();
		bool backup(string fileName);
		bool mergeLibrary(string libFile1, string libFile2, string outputLib);

		bool addSignature(ImageSignature sig);
		bool deleteSignature(ImageSignature sig);
		bool deleteSignature(string ID);
		bool replaceSignature(ImageSignature sig);

		bool print();
		bool print(int step);
		bool quickPrint();
		bool clear();
		bool isLoaded();
		string toString();
		SignatureList getList();
	}
}
