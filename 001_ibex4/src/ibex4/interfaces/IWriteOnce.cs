namespace ibex4.interfaces
{
	/// <summary>
	/// For things that you refer to multiple times, this records whether
	/// the object has already been written to the file.
	/// </summary>
	internal interface IWriteOnce
	{
		bool getHasBeenWrittenToFile();
		void setWrittenToFile(bool b);
	}
}
