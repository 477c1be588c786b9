/*
 * Outlines the bounds with the context's current stroke, using a stroke built from it with
 * argument 2 while selected, and restores the previous stroke so later drawing is unaffected.
 */
namespace drasalix.chess
{
    using drasalix.chess.graphics;
    using drasalix.chess.geom;

    public class BoardRectangle : AbstractPiece
    {
        public override void draw(BoardContext context, Rectangle2D bounds)
        {
            CStroke prevStroke = context.getStroke();
            if (this.isSelected())
            {
                context.setStroke(new CBasicStroke(prevStroke, 2));
            }
            context.draw(bounds);
            context.setStroke(prevStroke);
        }
    }
}
