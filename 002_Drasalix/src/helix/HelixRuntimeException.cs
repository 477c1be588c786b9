/*
 * Layout exception that writes its reason to the console when constructed.
 */
using System;
namespace drasalix.helix
{
	[Serializable]
	public class HelixRuntimeException : System.SystemException
	{
		public HelixRuntimeException(System.String reason):base(reason)
		{
			System.Console.Out.WriteLine(reason);
		}
	}
}
