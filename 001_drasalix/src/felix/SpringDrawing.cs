/*
 * Draws springs and struts between two axis-aligned points on a BoardContext, building outlines
 * and zigzags into GeneralPath objects. The full draw method paints an optional selection band and
 * one-way end marker, then pulls both ends in by a pixel. It then picks a colour from the error,
 * justified, minimum and preferred flags and hands off to drawStrut, drawSpring or
 * drawSpringStrut, which set the stroke they are given. isHorizontal is tested first everywhere,
 * so any other pair, diagonal ones included, takes the vertical branch. draw saves the caller's
 * stroke on entry and puts it back at the end.
 */
using System;
using drasalix.chess.geom;
using drasalix.chess;
using drasalix.chess.graphics;
using Math = java.lang.Math;

namespace drasalix.felix
{
	/**
	* Class 		: SpringDrawing
	*/
	public class SpringDrawing
	{
		/// <summary>
		/// Pixel offset for the one-way end marker; drawStrut also uses BUFFER - 1 as the inset of
		/// the inner horizontal outline.
		/// </summary>
		public const int BUFFER = 4;
		public const int SELECT_BUFFER = 2;
		/**
		* draw
		*/
		public static void draw(BoardContext context, Point start, Point end, bool selected, bool minimum, bool preferred, bool stretchy, bool locked, bool justified, bool error, int length, int flexibility, int strokeWidth)
		{
				// Passes reversibleOrBorder as true, so this overload never paints the one-way end
				// marker.
				draw(context, start, end, selected, minimum, preferred, stretchy, locked, justified, error, length, flexibility, true, strokeWidth);
		} // draw(BoardContext context, Point start, Point end, boolean selected, boolean minimum, boolean preferred, boolean stretchy, boolean locked, boolean justified, boolean error, int length, int flexibility)

		/**
		* draw
		*/
		public static void draw(BoardContext context, Point start, Point end, bool selected, bool minimum, bool preferred, bool stretchy, bool locked, bool justified, bool error, int length, int flexibility, bool reversibleOrBorder, int strokeWidth)
		{
				// find out what the paint/stroke was when we started, so that we can reset this at the end of the method
				CStroke	originalStroke	= context.getStroke();
				CPaint	originalPaint	= context.getPaint();

				// if the piece is selected
				if(selected)
				{
						// draw the selection blob
						Rectangle2D	rectangle	= null;

						// if the strut is horizontal
						if(isHorizontal(start, end))
						{
								// Inset at each end of the selection band: 5 pixels for a minimum
								// or preferred strut longer than 10 pixels, otherwise 1.
								int			inset	= (!(minimum || preferred) || Math.abs(end.x - start.x) <= 10) ? 1 : 5;

								// The band is 5 pixels high, centred on the line. For start
								// (10,20), end (40,20) and minimum set, inset is 5, giving x 15, y
								// 18, width 30 + 1 - 10 = 21 and height 5.
								rectangle	= new Rectangle2D.Double(Math.min(start.x, end.x) + inset, Math.min(start.y, end.y) - 2, Math.abs(end.x - start.x) + 1 - inset - inset, 5);
						} // if
						else
						{
								int			inset	= (!(minimum || preferred) || Math.abs(end.y - start.y) <= 10) ? 1 : 5;

								rectangle	= new Rectangle2D.Double(Math.min(start.x, end.x) - 2, Math.min(start.y, end.y) + inset, 5, Math.abs(end.y - start.y) + 1 - inset - inset);
						} // else

						context.setStroke(new CBasicStroke(Colors.selected(), strokeWidth));
						context.fill(rectangle);
						// Only the paint is put back here; the selection stroke stays until
						// drawStrut or drawSpring sets their own, and the original stroke returns
						// at the end.
						context.setPaint(originalPaint);
				} // if

				// The 13-argument overload never reaches this block, because it always passes
				// true.
				if(!reversibleOrBorder)
				{
						// determine the location and size of the end pieces, where applicable
						Rectangle2D	rectangle	= null;

						// A 5 by 5 square at end, stepped back by BUFFER when the strut runs right
						// or down. For start (10,20), end (40,20) it covers x 36 to 41; for start
						// (40,20), end (10,20) it covers x 10 to 15.
						if(isHorizontal(start, end))
								rectangle	= new Rectangle2D.Double(end.x - ((start.x >= end.x) ? 0 : BUFFER), Math.min(start.y, end.y) - 2, 5, 5);
						else
								rectangle	= new Rectangle2D.Double(Math.min(start.x, end.x) - 2, end.y - ((start.y >= end.y) ? 0 : BUFFER), 5, 5);

						// draw the one way indication
						context.setStroke(new CBasicStroke(Colors.oneWay(), strokeWidth));
						context.fill(rectangle);
						context.setPaint(originalPaint);
				} // if

				// make a copy of the start and end locations
				start	= new Point(start);
				// Both points are rebuilt as new objects, so the one-pixel shifts below alter
				// these and not the objects the caller passed.
				end		= new Point(end);

				// buffer the area somewhat for the left
				if(isLeft(start, end))
				{
						// Each direction test pulls both ends one pixel toward each other: start
						// (40,20), end (10,20) becomes (39,20) to (11,20).
						start.x	-= 1;
						end.x   += 1;
				} // if

				// buffer the area somewhat for the right
				if(isRight(start, end))
				{
						// Each test sees the points already shifted by the tests before it. A
						// zero-length strut at (5,5) passes isRight and becomes (6,5) to (4,5),
						// which is no longer vertical, so the up and down tests skip it.
						start.x   += 1;
						end.x	-= 1;
				} // if

				// buffer the area somewhat for the up
				if(isUp(start, end))
				{
						start.y   -= 1;
						end.y	  += 1;
				} // if

				// buffer the area somewhat for the down
				if(isDown(start, end))
				{
						start.y += 1;
						end.y	-= 1;
				} // if

				// draw the strut and possibly the spring as well
				if(minimum || preferred)
						if(stretchy)
								drawSpringStrut(context, (!error) ? ((!justified) ? ((!minimum) ? (CStroke)new CBasicStroke(Colors.preferred(), strokeWidth) : (CStroke)new CBasicStroke(Colors.minimum(), strokeWidth)) : (CStroke)new CBasicStroke(Colors.justify(), strokeWidth)) : (CStroke)new CBasicStroke(Colors.error(), strokeWidth), start, end, minimum, preferred);
						else
								drawStrut(context, (!error) ? ((!justified) ? ((!minimum) ? (CStroke)new CBasicStroke(Colors.preferred(), strokeWidth) : (CStroke)new CBasicStroke(Colors.minimum(), strokeWidth)) : (CStroke)new CBasicStroke(Colors.justify(), strokeWidth)) : (CStroke)new CBasicStroke(Colors.error(), strokeWidth), start, end, minimum, preferred);
				else
				{
						// Colour priority is error, then justified, then the flag colour; above,
						// minimum wins when both flags are set, and locked is not passed on. Here,
						// with neither flag, a stretchy spring of length 0 is a bare continuous
						// zigzag in the normal colour. Other cases fall back from error to
						// justified to normal and pass locked.
						if(stretchy && length == 0)
								drawSpring(context, new CBasicStroke(Colors.normal(), strokeWidth), start, end, false, false, false);
						else
								if(stretchy)
										drawSpringStrut(context, (!error) ? ((!justified) ? (CStroke)new CBasicStroke(Colors.normal(), strokeWidth) : (CStroke)new CBasicStroke(Colors.justify(), strokeWidth)) : (CStroke)new CBasicStroke(Colors.error(), strokeWidth), start, end, locked);
								else
										drawStrut(context, (!error) ? ((!justified) ? (CStroke)new CBasicStroke(Colors.normal(), strokeWidth) : (CStroke)new CBasicStroke(Colors.justify(), strokeWidth)) : (CStroke)new CBasicStroke(Colors.error(), strokeWidth), start, end, locked);
				} // else

				// restore the stroke
				context.setStroke(originalStroke);
		} // draw(BoardContext context, Point start, Point end, boolean minimum, boolean preferred)

		/**
		* drawDotted
		*/
		public static void drawDotted(BoardContext context, Point start, Point end)
		{
				// create a path
				GeneralPath	path	= new GeneralPath();

				// Never sets a stroke, so the dots use whatever stroke the context already holds.
				path.moveTo(start.x, start.y);

				// if the strut is horizontal
				if(isHorizontal(start, end))
				{
						int direction		= (end.x <= start.x) ? -1 : 1;
						int		strutLength	= (end.x - start.x);
						// Integer division truncates. A 20-pixel strut gets 2 ticks, drawing 0 to
						// 4 and 8 to 12, and the final lineTo adds 16 to 20. Under 8 pixels there
						// are no ticks and one solid line.
						int		numTicks	= Math.abs((strutLength / 8));
						int		currentX	= start.x;
						int		currentY	= start.y;

						for(int i = 0; i < numTicks; ++i)
						{
								currentX        += direction * 4;
								path.lineTo(currentX, currentY);
								currentX        += direction * 4;
								path.moveTo(currentX, currentY);
						} // for

						path.lineTo(end.x, end.y);
				} // if
				else // strut is vertical
				{
						int direction		= (end.y <= start.y) ? -1 : 1;
						int		strutLength	= (end.y - start.y);
						int		numTicks	= Math.abs((strutLength / 8));
						int		currentX	= start.x;
						int		currentY	= start.y;

						for(int i = 0; i < numTicks; ++i)
						{
								currentY        += direction * 4;
								path.lineTo(currentX, currentY);
								currentY        += direction * 4;
								path.moveTo(currentX, currentY);
						} // for

						path.lineTo(end.x, end.y);
				} // else

				context.draw(path);
		} // drawDotted

		/**
		* drawStrut
		*/
		public static void drawStrut(BoardContext context, CStroke color, Point start, Point end, bool minimum, bool preferred)
		{
				drawStrut(context, color, start, end, minimum, preferred, false);
		} // drawStrut(Graphics2D graphics, CStroke color, Point start, Point end, boolean minimum, boolean preferred)

		/**
		* drawStrut
		*/
		public static void drawStrut(BoardContext context, CStroke color, Point start, Point end, bool locked)
		{
				drawStrut(context, color, start, end, false, false, locked);
		} // drawStrut(Graphics2D graphics, CStroke color, Point start, Point end, boolean locked)

		/**
		* addHorizontalStrutOutline
		*/
		private static void addHorizontalStrutOutline(GeneralPath path, Point start, Point end, bool minimum, bool preferred)
		{
				// Half-height of the outline and depth of its end shapes; buffer is the same 2
				// pixels, signed to point from start toward end.
				int	offset	= 2;
				int	buffer	= (start.x >= end.x) ? -offset : offset;

				// draw an outline of the strut
				if(preferred)
				{
						// Preferred is tested first, so it wins when both flags are set. It gives
						// pointed ends: for start (10,20), end (40,20) the points are (12,22),
						// (10,20), (12,18), (38,18), (40,20), (38,22).
						path.moveTo(start.x + buffer, start.y + offset);
						path.lineTo(start.x, start.y);
						path.lineTo(start.x + buffer, start.y - offset);
						path.lineTo(end.x - buffer, start.y - offset);
						path.lineTo(end.x, start.y);
						path.lineTo(end.x - buffer, start.y + offset);
				} // if

				else
						if(minimum)
						{
								// Minimum gives notched ends: (10,22), (12,20), (10,18), (40,18),
								// (38,20), (40,22) for the same points.
								path.moveTo(start.x, start.y + offset);
								path.lineTo(start.x + buffer, start.y);
								path.lineTo(start.x, start.y - offset);
								path.lineTo(end.x, start.y - offset);
								path.lineTo(end.x - buffer, start.y);
								path.lineTo(end.x, start.y + offset);
						} // if
						else
						{
								path.moveTo(start.x, start.y + offset);
								path.lineTo(start.x, start.y - offset);
								path.lineTo(end.x, start.y - offset);
								path.lineTo(end.x, start.y + offset);
						} // else

				// Closes back to the first point, adding the lower edge; only start.y is read, so
				// the outline stays on that row.
				path.closePath();
		} // addHorizontalStrutOutline

		/**
		* addVerticalStrutOutline
		*/
		private static void addVerticalStrutOutline(GeneralPath path, Point start, Point end, bool minimum, bool preferred)
		{
				// Mirrors the horizontal outline with x and y swapped; only start.x is read, and
				// buffer points from start toward end along y.
				int	offset	= 2;
				int	buffer	= (start.y >= end.y) ? -offset : offset;

				// draw an outline of the strut
				if(preferred)
				{
						path.moveTo(start.x + offset, start.y + buffer);
						path.lineTo(start.x, start.y);
						path.lineTo(start.x - offset, start.y + buffer);
						path.lineTo(start.x - offset, end.y - buffer);
						path.lineTo(start.x, end.y);
						path.lineTo(start.x + offset, end.y - buffer);
				} // if
				else
						if(minimum)
						{
								path.moveTo(start.x + offset, start.y);
								path.lineTo(start.x, start.y + buffer);
								path.lineTo(start.x - offset, start.y);
								path.lineTo(start.x - offset, end.y);
								path.lineTo(start.x, end.y - buffer);
								path.lineTo(start.x + offset, end.y);
						} // if
						else
						{
								path.moveTo(start.x + offset, start.y);
								path.lineTo(start.x - offset, start.y);
								path.lineTo(start.x - offset, end.y);
								path.lineTo(start.x + offset, end.y);
						} // else

				path.closePath();
		} // addVerticalStrutOutline

		/**
		* drawStrut
		*/
		public static void drawStrut(BoardContext context, CStroke color, Point start, Point end, bool minimum, bool preferred, bool locked)
		{
				GeneralPath	path	= new GeneralPath();

				context.setStroke(color);

				// if the strut is horizontal
				if(isHorizontal(start, end))
				{
						int			strutLength	= Math.abs(end.x - start.x);
						// A minimum or preferred strut longer than 10 pixels gets a second
						// outline, inset at both ends by 3 pixels signed toward end. Start
						// (10,20), end (40,20) gives outlines over 10 to 40 and 13 to 37.
						int			middle		= ((minimum || preferred) && strutLength > 10) ? ((start.x >= end.x) ? -BUFFER + 1 : BUFFER - 1) : 0;

						addHorizontalStrutOutline(path, start, end, minimum, preferred);

						if(middle != 0)
								addHorizontalStrutOutline(path, new Point(start.x + middle, start.y), new Point(end.x - middle, start.y), minimum, preferred);

						// draw the lock
						if(locked)
						{
								// The lock is a centre line between the inner outline's ends, or
								// over the full length when middle is 0.
								path.moveTo(start.x + middle, start.y);
								path.lineTo(end.x - middle, end.y);
						} // if

						context.draw(path);
				} // if
				else
				{
						int	strutLength	= Math.abs(end.y - start.y);
						// Uses a literal 3 where the horizontal branch uses BUFFER - 1; the two
						// agree only while BUFFER is 4.
						int		middle		= ((minimum || preferred) && strutLength > 10) ? ((start.y >= end.y) ? -3 : 3) : 0;

						addVerticalStrutOutline(path, start, end, minimum, preferred);

						if(middle != 0)
								addVerticalStrutOutline(path, new Point(start.x, start.y + middle), new Point(end.x, end.y - middle), minimum, preferred);

						// draw the lock
						if(locked)
						{
								path.moveTo(start.x, start.y + middle);
								path.lineTo(end.x, end.y - middle);
						} // if

						context.draw(path);
				} // else
		} // drawStrut

		/**
		* drawSpring
		*/
		public static void drawSpring(BoardContext context, CStroke color, Point start, Point end, bool minimum, bool preferred, bool broken)
		{
				// create a path
				GeneralPath	path	= new GeneralPath();

				context.setStroke(color);

				// if the strut is horizontal
				if(isHorizontal(start, end))
				{
						int direction	= (end.x <= start.x) ? -1 : 1;
						int middle		= 0;

						// Both ends are pulled in by middle, signed toward end. A broken spring
						// longer than 10 pixels gets 3, plus 2 for preferred, plus 2 for minimum;
						// otherwise it gets 2, plus 2 for minimum. A broken preferred spring over
						// (10,20) to (40,20) gets 5 and runs 15 to 35.
						if(minimum || preferred)
								if(broken && Math.abs(end.x - start.x) > 10)
										middle	= (3 + ((preferred) ? 2 : 0) + ((minimum) ? 2 : 0)) * direction;
								else
										if(minimum || preferred)
												middle	= (2 + ((minimum) ? 2 : 0)) * direction;

						// If the insets cross, as with start.x 10, end.x 14 and middle 4, the
						// first point already lies past end and nothing beyond the initial moveTo
						// is added.
						if(middle != 0)
						{
								start   = new Point(start.x + middle, start.y);
								end		= new Point(end.x - middle, end.y);
						} // if

						int     strutLength	= (end.x - start.x);
						// One segment per full 8 pixels plus one; the end checks cut off any
						// surplus. A 20-pixel spring gets 3.
						int     segments	= Math.abs((strutLength / 8)) + 1;

						path.moveTo(start.x, start.y);

						int currentX    = start.x;
						int currentY    = start.y;

						// Each segment drops 2 below the line, climbs to 2 above it in four steps
						// of 2 across and 1 up, then returns to the line, advancing 8 pixels. For
						// 15 to 35 on y 20 the strokes are (15,22) to (23,18) and (23,22) to
						// (31,18). The last runs (31,22) to (35,20), and the step to 37 breaks.
						for(int i = 0; i < segments; ++i)
						{
								currentX	+= 0;
								currentY	+= 2;

								if(direction == 1 && currentX > end.x || direction == -1 && currentX < end.x)
								{
										break;
								} // if

								// When broken, the drops and returns are moves, so only the
								// slanted strokes are drawn; drawSpringStrut always passes broken
								// as true.
								if(broken)
										path.moveTo(currentX, currentY);
								else
										path.lineTo(currentX, currentY);

								currentX        += direction * 2;
								currentY        -= 1;

								if(direction == 1 && currentX > end.x || direction == -1 && currentX < end.x)
								{
										break;
								} // if

								path.lineTo(currentX, currentY);

								currentX        += direction * 2;
								currentY        -= 1;

								if(direction == 1 && currentX > end.x || direction == -1 && currentX < end.x)
								{
										break;
								} // if

								path.lineTo(currentX, currentY);

								currentX        += direction * 2;
								currentY        -= 1;

								if(direction == 1 && currentX > end.x || direction == -1 && currentX < end.x)
								{
										break;
								} // if

								path.lineTo(currentX, currentY);

								currentX        += direction * 2;
								currentY        -= 1;

								if(direction == 1 && currentX > end.x || direction == -1 && currentX < end.x)
								{
										break;
								} // if

								path.lineTo(currentX, currentY);

								currentX	+= 0;
								currentY	+= 2;

								if(direction == 1 && currentX > end.x || direction == -1 && currentX < end.x)
								{
										break;
								} // if

								if(broken)
										path.moveTo(currentX, currentY);
								else
										path.lineTo(currentX, currentY);
						} // for
				} // if
				else // strut is vertical
				{
						int direction	= (end.y <= start.y) ? -1 : 1;
						int middle		= 0;

						if(minimum || preferred)
								if(broken && Math.abs(end.y - start.y) > 10)
										middle	= (3 + ((preferred) ? 2 : 0) + ((minimum) ? 2 : 0)) * direction;
								else
										if(minimum || preferred)
												middle	= (2 + ((minimum) ? 2 : 0)) * direction;

						if(middle != 0)
						{
								start   = new Point(start.x, start.y + middle);
								end		= new Point(end.x, end.y - middle);
						} // if

						int     strutLength = (end.y - start.y);
						int     segments	= Math.abs((strutLength / 8)) + 1;

						path.moveTo(start.x, start.y);

						int currentX    = start.x;
						int currentY    = start.y;

						// Vertically, each segment steps 2 right, then makes two diagonal steps of
						// 2 left and 4 along the direction, then steps 2 right back onto the line,
						// advancing 8 pixels.
						for(int i = 0; i < segments; ++i)
						{
								currentX	+= 2;
								currentY	+= 0;

								if(direction == 1 && currentY > end.y || direction == -1 && currentY < end.y)
								{
										break;
								} // if

								if(broken)
										path.moveTo(currentX, currentY);
								else
										path.lineTo(currentX, currentY);
								currentX        -= 2;
								currentY        += direction * 4;

								if(direction == 1 && currentY > end.y || direction == -1 && currentY < end.y)
								{
										break;
								} // if

								path.lineTo(currentX, currentY);

								currentX        -= 2;
								currentY        += direction * 4;

								if(direction == 1 && currentY > end.y || direction == -1 && currentY < end.y)
								{
										break;
								} // if

								path.lineTo(currentX, currentY);

								currentX	+= 2;
								currentY	+= 0;

								if(direction == 1 && currentY > end.y || direction == -1 && currentY < end.y)
								{
										break;
								} // if

								if(broken)
										path.moveTo(currentX, currentY);
								else
										path.lineTo(currentX, currentY);
						} // for
				} // else

				context.draw(path);
		} // drawSpring

		/**
		* drawSpringStrut
		*/
		public static void drawSpringStrut(BoardContext context, CStroke color, Point start, Point end, bool minimum, bool preferred)
		{
				drawSpringStrut(context, color, start, end, minimum, preferred, false);
		} // drawSpringStrut

		/**
		* drawSpringStrut
		*/
		public static void drawSpringStrut(BoardContext context, CStroke color, Point start, Point end, bool locked)
		{
				drawSpringStrut(context, color, start, end, false, false, locked);
		} // drawSpringStrut

		/**
		* drawSpringStrut
		*/
		public static void drawSpringStrut(BoardContext context, CStroke color, Point start, Point end, bool minimum, bool preferred, bool locked)
		{
				// Draws the strut outline first, then a broken spring with the same stroke and
				// flags; locked reaches only the strut.
				drawStrut(context, color, start, end, minimum, preferred, locked);
				drawSpring(context, color, start, end, minimum, preferred, true);
		} // drawSpringStrut

		/**
		* isDown
		*/
		public static bool isDown(Point start, Point end)
		{
				// Equal y counts as down, so a zero-length pair is both down and right.
				return (isVertical(start, end) && start.y <= end.y);
		} // isDown

		/**
		* isHorizontal
		*/
		public static bool isHorizontal(Point start, Point end)
		{
				// A zero-length pair is both horizontal and vertical; the drawing methods test
				// this first, so it is drawn as horizontal.
				return (start.y == end.y);
		} // isHorizontal

		/**
		* isLeft
		*/
		public static bool isLeft(Point start, Point end)
		{
				return (isHorizontal(start, end) && start.x > end.x);
		} // isLeft

		/**
		* isRight
		*/
		public static bool isRight(Point start, Point end)
		{
				return (isHorizontal(start, end) && start.x  <= end.x);
		} // isRight

		/**
		* isUp
		*/
		public static bool isUp(Point start, Point end)
		{
				return (isVertical(start, end) && start.y > end.y);
		} // isUp

		/**
		* isVertical
		*/
		public static bool isVertical(Point start, Point end)
		{
				return (start.x == end.x);
		} // isVertical
	} // class SpringDrawing
} // namespace drasalix.felix
