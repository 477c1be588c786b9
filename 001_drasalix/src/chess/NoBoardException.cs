/*
 * A Java-style exception that carries only a message string.
 */
#region

using System;

#endregion

namespace drasalix.chess {
	public class NoBoardException : java.lang.Exception {
		public NoBoardException(string message) : base(message) {}
	}
}
