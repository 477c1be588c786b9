/*
 * Holds no state; it only provides the Java-style clone and ToString behaviour through the vjsharp
 * runtime.
 */
namespace drasalix.felix
{
	using System;
	using com.ms.vjsharp.cor;
	
	public class Felix
	{
		
		[JavaFlags(0x408005)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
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
