using System;


namespace FenveTor.EnterpriseService.Common.Supports
{
	/// <summary>
	/// The struct below contains the required data about the text stamps,
	/// that will be used in order to create or modify a xfdf file. 
	/// </summary>
	public class StampSettings
	{
		/// <summary>
		/// Maximum number of characters per line
		/// </summary>
		public int m_iFrameWidth;

		/// <summary>
		/// Size of the text stamps font size
		/// </summary>
		public int m_iFSize = 24;  //Text Stamp's font size

		/// <summary>
		/// Degrees of the text rotation
		/// </summary>
		public int m_iAngle = 45;  //45 degrees

		/// <summary>
		/// Text string style, between 1 and 16
		/// </summary>
		public int m_iStyle = 6;   //Text stamp's style

		/// <summary>
		/// Stamp color
		/// </summary>
		public int m_iColor = 255; //Text's Font color

		/// <summary>
		/// If both Title and Observation exist, the following controls their position in the frame
		/// </summary>
		public int m_iTitStyle;  //Title's style, can accept between 1 and 50

		/// <summary>
		/// Title font size
		/// </summary>
		public int m_iTitFSize = 12;  //Title's font size

		/// <summary>
		/// Background transparency level after stamping 
		/// </summary>
		public int m_iOpacity = 1;

		/// <summary>
		/// String containing text stamping
		/// </summary>
		public string m_csText;

		/// <summary>
		/// Title string
		/// </summary>
		public string m_csTitText;

		/// <summary>
		/// Stamps Font Type
		/// </summary>
		public string m_csFont;

		/// <summary>
		/// Title's font type
		/// </summary>
		public string m_csTitFont;
	};
}
