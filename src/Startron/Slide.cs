/*
 * Holds the data for one slide: a mode byte, three text lines, up to three two-dimensional short
 * arrays and a displayFor value. Each constructor passes null to Initialise for the arrays it does
 * not take, then sets the hasImage flags from which arrays are non-null.
 */
namespace Startron
{
	class Slide
	{
		/// <summary>
		/// hasImage1 or not
		/// </summary>
		public bool hasImage1;

		/// <summary>
		/// hasImage2 or not
		/// </summary>
		public bool hasImage2;

		/// <summary>
		/// hasImage3 or not
		/// </summary>
		public bool hasImage3;

		public byte mode;

		public short displayFor;

		public short[,] image1;

		public short[,] image2;

		public short[,] image3;

		public string topLine, middleLine, bottomLine;

		public Slide(byte mode, string topLine, string middleLine, string bottomLine, short displayFor)
		{
			// Text-only slide, so all three arrays are null and every hasImage flag keeps its
			// default of false.
			Initialise(mode, topLine, middleLine, bottomLine, null, null, null, displayFor);
		}

		public Slide(byte mode, string topLine, string middleLine, string bottomLine, short[,] image1, short displayFor)
		{
			Initialise(mode, topLine, middleLine, bottomLine, image1, null, null, displayFor);
			// The flag follows the argument, so passing null here still gives hasImage1 false.
			hasImage1 = image1 != null;
		}

		public Slide(byte mode, string topLine, string middleLine, string bottomLine, short[,] image1, short[,] image2, short displayFor)
		{
			Initialise(mode, topLine, middleLine, bottomLine, image1, image2, null, displayFor);
			hasImage1 = image1 != null;
			hasImage2 = image2 != null;
		}

		public Slide(byte mode, string topLine, string middleLine, string bottomLine, short[,] image1, short[,] image2, short[,] image3, short displayFor)
		{
			Initialise(mode, topLine, middleLine, bottomLine, image1, image2, image3, displayFor);
			hasImage1 = image1 != null;
			hasImage2 = image2 != null;
			hasImage3 = image3 != null;
		}

		/// <summary>
		/// Assigns fields only and leaves the hasImage flags unchanged, so calling it directly does
		/// not update them to match the new arrays.
		/// </summary>
		public void Initialise(byte mode, string topLine, string middleLine, string bottomLine, short[,] image1, short[,] image2, short[,] image3, short displayFor)
		{
			this.mode = mode;
			this.topLine = topLine;
			this.middleLine = middleLine;
			this.bottomLine = bottomLine;
			this.image1 = image1;
			this.image2 = image2;
			this.image3 = image3;
			this.displayFor = displayFor;
		}
	}

}
