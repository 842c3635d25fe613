/*
 * Configures an image loader with an integer threshold and an integer sample size.
 */
using System;

namespace ibex4.interfaces
{
	internal interface SubsamplingImageLoader
	{
		void setThreshold(Int32 t);
		void setSampleSize(Int32 s);
	}
}
