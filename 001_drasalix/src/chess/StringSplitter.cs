/*
 * Splits a string at each '\n' into a list of lines, then draws them stacked one font height apart
 * or measures the block they fill. A null string yields no lines at all.
 */
using System;
using java.util;
using drasalix.chess.geom;
using drasalix.chess.graphics;


namespace drasalix.chess
{
	public class StringSplitter
	{
		private String @string;
		private Vector lines;

		public StringSplitter(String @string)
		{
			this.lines = new Vector();
			this.@string = @string;
			if (@string == null)
				return;	

			int lineStart = 0, index;

			// Get a line and add it to the list.
			for (index = 0; index < @string.Length; index++)
			{
				if (@string[index] == '\n')
				{
					// The newline itself is left out of every line: "a\nb" gives "a" and "b".
					String line = @string.Substring(lineStart, index - lineStart);
					lines.addElement(line);
					lineStart = index + 1;
				}
			}

      // Add the remaining characters to the list.
			String remaining = lineStart != @string.Length ?
				@string.Substring(lineStart, index - lineStart) : "";
      // The remainder is always added, so a trailing newline yields a final empty line and ""
      // yields one empty line.
      lines.addElement(remaining);
		}

		public virtual void drawStrings(CGraphics graphics, int x, int y)
		{
			drawStrings(graphics, graphics.getFontMetrics(graphics.getFont()), x, y);
		}

		public virtual void drawStrings(CGraphics graphics, CFontMetrics fm, int x, int y)
		{
			// drawString takes a baseline, so the first line's baseline sits one ascent below y.
			int ly = fm.getAscent() + y;
			for (int i = 0; i < getNumberOfLines(); i++)
			{
				String line = getLine(i);
				graphics.drawString(line, x, ly);
				ly += fm.getHeight() + 0;
			}
		}

		public virtual Dimension getDimension(CFontMetrics fm)
		{
			int width = 0;
			for (int i = 0; i < getNumberOfLines(); i++)
			{
				String line = getLine(i);
				int w = fm.stringWidth(line);
				if (w > width)
					width = w;
			}
			int height = fm.getHeight();
			// Height is one font height per line; the second term is always zero.
			return new Dimension(width, height * getNumberOfLines() + 0 * (getNumberOfLines() - 1));
		}

		public virtual Dimension getDimension(CGraphics graphics)
		{
			return getDimension(graphics, graphics.getFont());
		}

		public virtual Dimension getDimension(CGraphics graphics, CFont font)
		{
			return getDimension(graphics.getFontMetrics(font));
		}

		public virtual String getLine(int lineNumber)
		{
			return (String)lines.elementAt(lineNumber);
		}

		public virtual int getNumberOfLines()
		{
			return lines.size();
		}
	}
}
