namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	/// <summary>
	/// Splits a string into tokens at any of the delimiter characters; runs of delimiters give no
	/// empty tokens. Used to read the IDP rule schedule ("bool h m h m" for each day).
	/// </summary>
	public class CustomStringTokenizer
	{
		private string[] tokens;
		private int position = 0;

		public CustomStringTokenizer(string source, string delimiters)
		{
			tokens = source.Split(delimiters.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// Returns the next token, or null when there are no more.
		/// </summary>
		public string NextToken()
		{
			if (position >= tokens.Length)
				return null;
			return tokens[position++];
		}
	}
}
