namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>The <see cref="ConvMatrix"/> class is used in convolution 
    /// filters to supply the parameters of the convolution.     
    /// </summary>
    public class ConvMatrix
    {
        /// <summary>The upper left item in the filter matrix.
        /// </summary>
        public int TopLeft = 0;
        /// <summary>The upper middle item in the filter matrix.
        /// </summary>
        public int TopMid = 0;
        /// <summary>The upper right item in the filter matrix.
        /// </summary>
        public int TopRight = 0;
        /// <summary>The middle left item in the filter matrix.
        /// </summary>
        public int MidLeft = 0;
        /// <summary>The pixel of interest's weight.  The item that all the neighbours
        /// apply their influence to.
        /// </summary>
        public int Pixel = 1;
        /// <summary>The middle right item in the filter matrix.
        /// </summary>
        public int MidRight = 0;
        /// <summary>The lower left item in the filter matrix.
        /// </summary>
        public int BottomLeft = 0;
        /// <summary>The lower middle item in the filter matrix.
        /// </summary>
        public int BottomMid = 0;
        /// <summary>The lower right item in the filter matrix.
        /// </summary>
        public int BottomRight = 0;

        /// <summary>The factor that the product of all matrix items 
        /// and their surrounding neighbours are divided by.
        /// </summary>
        public int Factor = 1;
		/// <summary>The final offset that is added to the last result of the matrix generation.
		/// </summary>
		public int Offset = 0;

		/// <summary>The <see cref="SetAll"/> method is used to initialize all the terms in the convolution 
		/// matrix to the integer you input.
		/// </summary>
		public void SetAll(int nVal)
        {
            // Only the nine weights change; Factor and Offset keep their values. For example,
            // SetAll(1) used as a 3x3 average also needs Factor set to 9. With the defaults (Pixel
            // 1, others 0, Factor 1, Offset 0) each pixel comes out unchanged.
            TopLeft = TopMid = TopRight = 
                MidLeft = Pixel = MidRight = 
                BottomLeft = BottomMid = 
                BottomRight = nVal;
        }
    }
}
