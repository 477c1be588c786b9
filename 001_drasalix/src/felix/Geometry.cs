/*
 * Converts a java.awt.Rectangle into the board's own Rectangle type by copying its position and
 * size; the class also carries the Java-style clone and ToString behaviour.
 */
namespace drasalix.felix
{
	using System;
	using com.ms.vjsharp.cor;
	
	public class Geometry
	{
		public static drasalix.chess.geom.Rectangle convert(java.awt.Rectangle item)
		{
			return new drasalix.chess.geom.Rectangle(item.x, item.y, item.width, item.height);
		}
		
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
