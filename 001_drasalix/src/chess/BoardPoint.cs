/*
 * Draws a solid square or circle marker, square by default, whose bounding box is a symbolSize
 * square starting at the given position. The fill uses whatever paint the context already holds.
 * The selection outline is drawn in black on a child context that is then disposed, so the paint
 * change does not reach the caller's context. A symbol type other than the two constants draws
 * nothing.
 */
namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    
    using drasalix.chess.graphics;
    using drasalix.chess.geom;
    
    public class BoardPoint : AbstractPiece
    {
        public const sbyte SQUARE = 0;

        public const sbyte CIRCLE = 1;

        private sbyte symbolType;

        public BoardPoint(double xPosition, double yPosition, double symbolSize)
        {
            this.symbolType = SQUARE;
            this.setBoundingBox(new Rectangle2D.Double(xPosition, yPosition, symbolSize, symbolSize));
        }
        
        /// <summary>
        /// For a circle, the point selects when its squared distance from the centre of bounds is
        /// at most radiusX times radiusY. For bounds (0,0,10,10) and point (8,5), the offsets are
        /// -3 and 0, and 9 is at most 25, so it selects. A square defers to the base point test.
        /// </summary>
        public override bool doesPointSelect(Point2D point, Rectangle2D bounds)
        {
            if (this.symbolType == CIRCLE)
            {
                double radiusX = bounds.getWidth() / 2.0;
                double radiusY = bounds.getHeight() / 2.0;
                double checkX = bounds.getX() + radiusX - point.getX();
                double checkY = bounds.getY() + radiusY - point.getY();
                return checkX * checkX + checkY * checkY <= radiusX * radiusY;
            }
            return this.doesPointSelect(point);
        }
        
        public override void draw(BoardContext context, Rectangle2D bounds)
        {
        }
        
        public override void drawBackground(BoardContext context, Rectangle2D bounds)
        {
            if (this.symbolType == SQUARE)
            {
                context.fill(bounds);
            }
            else if (this.symbolType == CIRCLE)
            {
                context.fillOval(bounds);
            }
        }
        
        public override void drawSelected(BoardContext context, Rectangle2D bounds)
        {
            if (this.isSelected())
            {
                BoardContext use = context.create();
                use.setPaint(CColor.black);
                if (this.symbolType == SQUARE)
                {
                    use.draw(bounds);
                }
                else if (this.symbolType == CIRCLE)
                {
                    use.drawOval(bounds);
                }
                use.dispose();
            }
        }
        
        [JavaThrownExceptions("1;drasalix/chess/BoardException;")]
        public override void setBoardLayer(BoardLayer value)
        {
            base.setBoardLayer(value);
        }
        
        public virtual void setSymbolType(sbyte symbolType)
        {
            this.symbolType = symbolType;
        }
    }
}
