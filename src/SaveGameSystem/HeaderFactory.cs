namespace SaveGameSystem
{
	///<summary>
	///A save header factory that creates objects of type Header
	///</summary>
	public class HeaderFactory : IHeaderFactory
	{
		///<inheritdoc/>
		public SaveHeader GetHeaderInstance(string description = null)
		{
			// A null description is passed straight through; the header decides what a missing
			// description means.
			return new SaveHeader(description);
		}
	}
}
