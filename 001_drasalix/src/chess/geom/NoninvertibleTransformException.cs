namespace drasalix.chess.geom
{
	/// <summary>
	/// Thrown when a point is mapped back through a transform whose determinant is 0.
	/// </summary>
	public class NoninvertibleTransformException : java.lang.Exception
	{
		public NoninvertibleTransformException(string message) : base(message)
		{
		}
	}
}
