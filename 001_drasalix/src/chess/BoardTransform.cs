using System;
using drasalix.chess;
using drasalix.chess.geom;

/// <summary> A board transformation
/// </summary>
namespace drasalix.chess
{	
	public class BoardTransform : AffineTransform
	{
		/// <summary> A do-nothing transformation
		/// </summary>
		public BoardTransform():base()
		{
		}
		/// <summary> A copy of another transform
		/// </summary>
		public BoardTransform(BoardTransform transform):base(transform)
		{
		}
		public BoardTransform(AffineTransform transform):base(transform)
		{
		}
		
		/// <summary> Returns an estimated scale factor for this transform.
		/// </summary>
		public virtual double getRoughScale()
		{
			// Averages the absolute axis scales, so a mirrored axis still counts as a positive
			// scale. For example, scale X 2 and scale Y -4 give 3.
			return (System.Math.Abs(getScaleX()) + System.Math.Abs(getScaleY())) / 2;
		}
		
		/// <summary> Inverse transforms the specified oldRectangle and returns the result
		/// as a new Rectangle2D. The oldRectangle is inverse transformed
		/// using <CODE>getScaleX(), getScaleY(), getTranslateX(), and
		/// getTranslateY()</CODE>.
		/// 
		/// </summary>
		/// <param name="oldRectangle">A Rectangle2D that represents the Rectangle2D to be inverse
		/// transformed.
		/// </param>
		/// <returns> A Rectangle2D that is the inverse transformed Rectangle2D of the
		/// <B>oldRectangle</B> Rectangle2D. 
		/// </returns>
		public virtual Rectangle2D inverseTransform(Rectangle2D oldRectangle)
		{
			double scaleX = getScaleX();
			double scaleY = getScaleY();
			
			// Only the scale terms are inverted here, so a zero scale on either axis would mean a
			// division by zero. Shear is not taken into account.
			if (scaleX == 0 || scaleY == 0)
				throw new NoninvertibleTransformException("Determinant is 0");
			
			// This maps both corners back to board space, (device - translate) / scale. For
			// example, device X 110 with translate 10 and scale 2 gives 50.
			double x1 = (oldRectangle.getX() - getTranslateX()) / scaleX;
			double y1 = (oldRectangle.getY() - getTranslateY()) / scaleY;
			
			double x2 = (oldRectangle.getMaxX() - getTranslateX()) / scaleX;
			double y2 = (oldRectangle.getMaxY() - getTranslateY()) / scaleY;
			
			double width = x2 - x1;
			double height = y2 - y1;
			
			// A negative scale swaps the corners, so the minimum corner and the absolute size are
			// taken to keep the width and height non-negative.
			return new Rectangle2D.Double((x1 < x2)?x1:x2, 
					(y1 < y2)?y1:y2, 
					(width >= 0)?width:-width, 
					(height >= 0)?height:-height);
		}
		
		/// <summary> This method transforms the specified oldRectangle and returns the result
		/// as a new Rectangle2D. The oldRectangle is transformed
		/// using <CODE>getScaleX(), getScaleY(), getTranslateX(), and
		/// getTranslateY()</CODE>.
		/// 
		/// </summary>
		/// <param name="oldRectangle">A Rectangle2D that represents the Rectangle2D to be transformed.
		/// </param>
		/// <returns> A Rectangle2D that is the transformed Rectangle2D of the
		/// <B>oldRectangle</B> Rectangle2D.
		/// </returns>
		public virtual Rectangle2D transform(Rectangle2D oldRectangle)
		{
			// The forward map is device = board * scale + translate. For example, board X 50 with
			// scale 2 and translate 10 gives 110.
			double x1 = (oldRectangle.getX() * getScaleX() + getTranslateX());
			double y1 = (oldRectangle.getY() * getScaleY() + getTranslateY());
			
			double x2 = (oldRectangle.getMaxX() * getScaleX() + getTranslateX());
			double y2 = (oldRectangle.getMaxY() * getScaleY() + getTranslateY());
			
			double width = x2 - x1;
			double height = y2 - y1;
			
			// This normalises the result the same way as inverseTransform, because a flipped axis
			// leaves x2 below x1.
			return new Rectangle2D.Double((x1 < x2)?x1:x2, 
					(y1 < y2)?y1:y2, 
					(width >= 0)?width:-width, 
					(height >= 0)?height:-height);
		}
	}
}
