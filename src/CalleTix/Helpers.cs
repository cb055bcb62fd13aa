namespace CalleTix
{
	public static class Helpers {

		/// <summary>
		/// Width and height of a thought box that fits the text on one line at font size 30.
		/// </summary>
		public static int[] calculateBoxForText(string text) {
			return new int[] { text.Length * 18 + 40, 30 + 20 };
		}
	}
}
