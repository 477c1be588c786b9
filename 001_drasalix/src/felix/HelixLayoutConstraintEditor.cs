/*
 * Holds no state and only carries the Java-style clone and ToString behaviour provided through the
 * vjsharp runtime.
 */
namespace drasalix.felix
{
	using System;
	using com.ms.vjsharp.cor;
	
	public class HelixLayoutConstraintEditor
	{
		
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(0x408005)]
		new virtual public System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[JavaFlags(0x408001)]
		override public System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
