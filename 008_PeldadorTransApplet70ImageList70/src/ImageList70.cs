using System;



namespace Peldador.TransApplet70.ImageList70
{
	///<summary>
	///This class holds a list of search directories and steps through it.
	///A ImageList70 object has a seachDirList array which contains
	/// the directory paths to be searched.
	///The caller gets the first entry, then moves to the next or previous one.
	/// 1) This class can expecting one or more directory.
	///<code>
	///	getStatus()
	///	setList(searchDirList)
	///	getList()
	///	String getFirst()
	///	String getNext()
	///	String getPrevious()
	///</code>
	///A Array of String, containing the all listing which you want to
	///	read.
	///</summary>
	public class ImageList70
	{
		protected String[] seachDirList;
		int searchDirPointer;
		bool searchDirNameStatus;
		
		public ImageList70()
		{
			
		}

		/// <summary>
		/// A method for setting directory List which here have one or 
		/// more directories in the list.
		/// </summary>
		/// <param name="seachDirList1">
		/// seachDirList1
		/// </param>
		public void setList(String[] seachDirList1)
		{
			seachDirList=seachDirList1;
			if(seachDirList==null)
			{
				setStatus(false);
			}
			else
			{
				setStatus(true);
			}
		}

		///<summary>
		///A Method for getting the Directory List.
		///</summary>
		public String[] getList()
		{
			return seachDirList;
		}

		/// <summary>
		/// A method to get length of the list.
		/// </summary>
		/// <returns>
		///length of list
		/// </returns>
		public int getN()
		{
			return seachDirList.Length;
		}

		/// <summary>
		/// A method to check ready for transfer.
		/// </summary>
		/// <returns>
		///the status - if a list is set.
		///false - if no list is there. 
		/// </returns>
		public bool getStatus()
		{
			if(seachDirList==null)
				return false;
			else
				return searchDirNameStatus;
		}
		
		/// <summary>
		/// A method to set the status of the list.
		/// </summary>
		/// <param name="b"></param>
		public void setStatus(bool b)
		{
			searchDirNameStatus=b;
		}

		/// <summary>
		/// A method to get the first entry
		/// it will reset the currentpointer to 0.
		/// </summary>
		/// <returns>
		///The directory name.
		///A prompt message - if getStatus is false.
		///The exception text - if error happens.
		/// </returns>
		public String getFirst()
		{
			try
			{
				if(getStatus())
				{
					searchDirPointer=0;
					if(searchDirPointer>=seachDirList.Length)
					{
						return "Please Specify The search Directory!";
					}
					String tmp=seachDirList[searchDirPointer];
					return tmp;
				}
				else
					return "Please Specify The search Directory!";
			}
			catch(Exception e)
			{
				return String.Concat(e);
			}
		}
		
		/// <summary>
		/// A method get the next entry
		/// It will automatically increment the current pointer.
		/// </summary>
		/// <returns>
		/// The directory name.
		/// A prompt message - if getStatus is false.
		/// The exception text - if error happens.
		/// </returns>
		public String getNext()
		{
			try
			{
				if(getStatus())
				{
					if(searchDirPointer<seachDirList.Length-1)
					{
						String tmp=seachDirList[++searchDirPointer];
						return tmp;
					}
					else
					{
						searchDirPointer=0;
						String tmp=seachDirList[searchDirPointer];
						return tmp;
					}
				}

			}
			catch(Exception e)
			{
				return String.Concat(e);
			}
			return "Please Specify The search Directory!";
		}

		/// <summary>
		/// A method to get previous entry.
		/// It will automaticall decrease the pointer.
		/// </summary>
		/// <returns>
		///The directory name.
		///A prompt message - if getStatus is false.
		///The exception text - if error happens.
		///The entry which the pointer points to now.
		/// </returns>
		public String getPrevious()
		{	
			try{
				if(getStatus())
				{
					if(searchDirPointer>0)
					{
						String tmp=seachDirList[--searchDirPointer];
						return tmp;
					}
					else
					{
						String tmp=seachDirList[seachDirList.Length-1];
						searchDirPointer=seachDirList.Length-1;
						return tmp;

					}
				}

			}
			catch(Exception e)
			{
				return String.Concat(e);
			}
			return "Please Specify The search Directory!";
		}
			
		/// <summary>
		/// A Method for set the current pointer.
		/// </summary>
		/// <param name="s">
		///The position to be set.
		/// </param>
		public void setPointer(int s)
		{
			searchDirPointer=s;
		}

		/// <summary>
		/// A method to get the value of the current pointer.
		/// </summary>
		public int getPointer()
		{
			return searchDirPointer;
		}
		

	}
}
