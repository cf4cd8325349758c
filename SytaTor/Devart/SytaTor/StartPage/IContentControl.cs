using System;
using System.Drawing;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// A control that a start page frame hosts.
	/// </summary>
	internal interface IContentControl
	{
		/// <summary>
		/// The smallest size in which the content can still be used.
		/// </summary>
		Size MinimalSize { get; }

		/// <summary>
		/// The frame that hosts the content; it sets this itself.
		/// </summary>
		IFrameControl Frame { get; set; }

		event EventHandler ContentResized;

		/// <summary>
		/// Loads the items the content shows.
		/// </summary>
		void Fill();
	}
}
