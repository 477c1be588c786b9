/*
 * Same square or circle marker as BoardPoint, except that drawBackground may draw a named image
 * into the bounds instead of the fill. The image comes from the owning layer's context, looked up
 * by imageName. The piece passes itself as the observer when it asks the image for its size.
 */
namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    
    using drasalix.chess.graphics;
    using drasalix.chess.geom;
    
    [JavaInterfaces("1;drasalix/chess/graphics/CImageObserver;")]
    public class BoardPointImage : AbstractPiece, CImageObserver
    {
        public const sbyte SQUARE = 0;

        public const sbyte CIRCLE = 1;

        private sbyte symbolType;

        /// <summary>
        /// Key handed to the layer context's getImage.
        /// </summary>
        private string imageName;

        private CImage image = null;

        private bool gotWidth = false;

        private bool gotHeight = false;

        public BoardPointImage(double xPosition, double yPosition, double symbolSize, string imageName)
        {
            this.symbolType = SQUARE;
            this.imageName = imageName;
            this.setBoundingBox(new Rectangle2D.Double(xPosition, yPosition, symbolSize, symbolSize));
        }
        
        /// <summary>
        /// Same circle test as BoardPoint; a square defers to the base point test.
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
        
        /// <summary>
        /// The piece must already be on a layer, because boardLayer is read without a null check.
        /// </summary>
        public override void drawBackground(BoardContext context, Rectangle2D bounds)
        {
            // The image is looked up from the layer's context only when the symbol is drawn wider
            // than the layer's render size hint, and only once; it is cached afterwards.
            if (this.boardLayer.getImageRenderSizeHint() < bounds.getWidth() && this.boardLayer.getContext() != null)
            {
                // A null lookup leaves image null, so the lookup is tried again on each later draw
                // that passes the size check.
                if (image == null)
                {
                    image = this.boardLayer.getContext().getImage(imageName);
                }
                // CImage knows the size at once and only stores this as the observer; an image with
                // no size is not drawn.
                if (image != null && image.getWidth(this) > 0 && image.getHeight(this) > 0)
                {
                    context.drawImage(image, bounds);
                    return;
                }
            }
            // Without an image the square or circle fill is drawn.
            if (this.symbolType == SQUARE)
            {
                context.fill(bounds);
            }
            else if (this.symbolType == CIRCLE)
            {
                context.fillOval(bounds);
            }
        }
        
        /// <summary>
        /// The outline is drawn only when the piece is selected, in black on a child context
        /// disposed afterwards, so the caller's paint is untouched.
        /// </summary>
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
        
        /// <summary>
        /// Records which size flags have arrived across all calls. It returns true once both width
        /// and height have been reported, in this call or an earlier one. A call with only WIDTH
        /// returns false, and a later call with only HEIGHT returns true.
        /// </summary>
        public virtual bool imageUpdate(CImage img, int infoflags, int x, int y, int width, int height)
        {
            if ((infoflags & CImageObserverConstants.WIDTH) > 0)
            {
                gotWidth = true;
            }
            if ((infoflags & CImageObserverConstants.HEIGHT) > 0)
            {
                gotHeight = true;
            }
            if (gotWidth && gotHeight)
            {
                return true;
            }
            return false;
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
