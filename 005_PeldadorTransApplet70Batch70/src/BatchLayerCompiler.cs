using System;
using System.Collections;
using System.Reflection;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// Compile the batch script, the "name value" lines BatchLayerSave_abm70 writes.
	/// The script shares the RichTextBox with the messages, so a line whose first word
	/// is not a parameter name is text, not script, and is passed over.
	/// </summary>
	internal class BatchLayerCompiler
	{
		private BatchLayer abmb;

		//the compiled script: parameter and value, line by line
		internal FieldInfo[] parameter = new FieldInfo[0];
		internal object[] parameterValue = new object[0];

		public BatchLayerCompiler(BatchLayer abmb1)
		{
			abmb = abmb1;
		}//end of constructor

		internal bool check()
		{
			string s = abmb.getText();
			if(s == null){
				abmb.appendText("No batch script!\n");
				return false;
			}//end of if

			FieldInfo[] f = BatchLayerSave_abm70.getParameterFields();
			ArrayList p = new ArrayList();
			ArrayList v = new ArrayList();
			string[] lines = s.Split('\n');
			for(int i=0;i<lines.Length;i++){
				string line = lines[i].Trim();
				string name = line;
				string value = "";
				int k = line.IndexOfAny(new char[]{' ', '\t'});
				if(k > 0){
					name = line.Substring(0, k);
					value = line.Substring(k).Trim();
				}//end of if

				FieldInfo f1 = null;
				for(int j=0;j<f.Length;j++){
					if(f[j].Name == name) f1 = f[j];
				}//end of for
				if(f1 == null) continue;

				if(f1.FieldType == typeof(int)){
					int x;
					if(!Int32.TryParse(value, out x)){
						abmb.appendText("Batch script line "+(i+1)+": "+name+" needs an integer, not \""+value+"\"!\n");
						return false;
					}//end of if
					v.Add(x);
				}else{
					v.Add(value);
				}//end of if
				p.Add(f1);
			}//end of for

			parameter = (FieldInfo[])p.ToArray(typeof(FieldInfo));
			parameterValue = v.ToArray();
			return true;
		}//end of check
	}//end of class
}
