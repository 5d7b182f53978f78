using System;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// The batch engine: open, save, load (compile and apply) and run a numbered batch job.
	/// </summary>
	public interface I_Batch
	{
		bool save(int i);
		bool open(int i);
		bool load();
		bool run();
		bool example(int x);

		bool getExecutionCodeStatus();
		void setExecutionCode(int x);
		int getExecutionCode();
		string[] getExecutionCodeName();
		int[] getExecutionCodeValue();

		bool setFilePath(string s);
		string getFilePath();

		Peldador.TransApplet70.TransAppletParameters.TranaAppletParameters getParameter();
		string getInfomation();
		string toString();
	}
}
