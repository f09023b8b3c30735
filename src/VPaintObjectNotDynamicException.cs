/*
 * Defines an exception whose text comes from an overridden Message, so the constructor takes and
 * stores nothing.
 */
using System;

// An exception that is thrown when VPaintObject.isDynamic is false.
public class VPaintObjectNotDynamicException : Exception
{
	public VPaintObjectNotDynamicException ()
	{}
	
	public override string Message
	{
		get
		{
			return "Method called requires VPaint Object to be dynamic. Set VPaintObject.isDynamic to true before calling this method.";
		}
	}
}
