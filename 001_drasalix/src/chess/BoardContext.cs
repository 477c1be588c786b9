namespace drasalix.chess {
using System;

/// BoardContext holds the graphics state used to draw the board
public class BoardContext {
    public BoardContext (drasalix.chess.graphics.CGraphics theGraphics) {
        // constructor
        this.graphics = theGraphics.create();
        this.real2D = false;
        this.fontNameAndStyle = null;
        this.metrics = this.graphics.getFontMetrics();
    }
    private bool real2D = false;
    private drasalix.chess.graphics.CGraphics graphics;
    private BoardTransform transform;
    private drasalix.chess.graphics.CFontMetrics metrics;
    /// <summary>
    /// Font cache shared by all instances: name and style key, then a table from size string to
    /// FontCacheEntry.
    /// </summary>
    private static java.util.Hashtable fonts = new java.util.Hashtable();
    private string fontNameAndStyle;
    private java.util.Hashtable fontSizes;

    private void changeFontSize(int ih) {
        drasalix.chess.graphics.CFont font = this.graphics.getFont();
        if (font.getSize() != ih) {
            if (this.fontNameAndStyle == null) {
                // The cache key is the font name followed by its numeric style, so each name and
                // style pair shares one table of sizes across every BoardContext. It is worked out
                // once per font and cleared by setFont, so a font change made straight on the
                // graphics object would keep using the old table.
                this.fontNameAndStyle = new java.lang.StringBuffer().append(font.getName()).append(font.getStyle()).ToString();
                this.fontSizes = (java.util.Hashtable) fonts.get(this.fontNameAndStyle);
                if (this.fontSizes == null) {
                    this.fontSizes = new java.util.Hashtable();
                    fonts.put(this.fontNameAndStyle, this.fontSizes);
                }
            }
            // Sizes are keyed by their decimal string, using intToString so that small sizes reuse
            // the same string instead of building a new one on each call.
            String keyInt = this.intToString(ih);
            FontCacheEntry cache = (FontCacheEntry) this.fontSizes.get(keyInt);
            if (cache == null) {
                // This runs only on a cache miss. Fonts and metrics built here stay in the static
                // table for as long as the process runs.
                font = new drasalix.chess.graphics.CFont(font.getName(), font.getStyle(), (float) ih);
                this.metrics = this.graphics.getFontMetrics(font);
                cache = new FontCacheEntry();
                cache.font = font;
                cache.metrics = this.metrics;
                this.fontSizes.put(keyInt, cache);
            } else {
                font = cache.font;
                this.metrics = cache.metrics;
            }
            this.graphics.setFont(font);
        }
    }

    /*
     * Duplicates a BoardContext.
     *
     * @return a copy (clone) of this BoardContext object.
     */
    public virtual BoardContext create() {
        // The constructor makes the copy's own graphics from this one's.
        BoardContext ret = new BoardContext(this.graphics);
        // The copy gets its own initialTransform, so translateDeviceUnits on one context does not
        // move the other. It is set before the board transform, which builds the graphics
        // transform from both.
        ret.initialTransform = new drasalix.chess.geom.AffineTransform(this.initialTransform);
        ret.setBoardTransform(this.getBoardTransform());
        ret.real2D = this.real2D;
        return ret;
    }
    /// <summary>
    /// Disposes of a board context.  Calling this function on a board
    /// context you ar not using can not do anything bad.
    /// </summary>
    public virtual void dispose() {
        this.graphics.dispose();
    }
    /**
     * draws a shape
     *
     * @param shape The shape to be drawed.
     */
    public virtual void draw(drasalix.chess.geom.Shape shape) {
        if (this.real2D) {
        }
        this.graphics.draw(shape);
    }
    /**
     * draws a rectangle2D.
     *
     * @param shape The rectangle2D to be drawed.
     */
    public virtual void draw(drasalix.chess.geom.Rectangle2D shape) {
        if (this.real2D) {
        }
        this.graphics.draw(shape);
    }
    public virtual void drawCentredString(string s, float height, float x, float y) {
        this.drawString(s, height, x, y, 4, int.MaxValue, int.MaxValue, false, BoardContext.CENTRE, BoardContext.CENTRE);
    }
    public virtual void drawCentredString(string s, float height, float x, float y, int maxh) {
        this.drawString(s, height, x, y, 4, maxh, int.MaxValue, false, BoardContext.CENTRE, BoardContext.CENTRE);
    }
    public virtual bool drawCentredString(string s, float height, float x, float y, int minh, float maxh, float maxw, bool display) {
        return this.drawString(s, height, x, y, minh, int.MaxValue, maxh, maxw, display, CENTRE, CENTRE);
    }
    public virtual bool drawCentredString(string s, float height, float x, float y, int minh, int maxh, float userMaxh, float userMaxw, bool display) {
        return this.drawString(s, height, x, y, minh, maxh, userMaxh, userMaxw, display, CENTRE, CENTRE);
    }
    public virtual bool drawCentredString(string s, float height, float x, float y, int minh, int maxh, float maxw, bool display) {
        return this.drawString(s, height, x, y, minh, maxh, maxw, display, CENTRE, CENTRE);
    }
    public virtual bool drawCentredString(string s, float height, float x, float y, int minh, int maxh, int maxw, bool display) {
        return this.drawString(s, height, x, y, minh, maxh, (float) maxw, display, CENTRE, CENTRE);
    }
    public virtual bool drawCentredString(string s, float height, float x, float y, int minh, int maxh, bool display) {
        return this.drawString(s, height, x, y, minh, maxh, (float) int.MaxValue, display, CENTRE, CENTRE);
    }
    public virtual void drawComponent(int x, int y, drasalix.chess.graphics.CComponent component) {
        // The component paints in device pixels at the transformed board point. The translation is
        // undone afterwards, and the board transform is restored.
        this.setDeviceUnitsTransform();
        drasalix.chess.geom.Point2D boardCoords = new drasalix.chess.geom.Point2D.Double(x, y);
        if (this.transform != null) { boardCoords = this.transform.transform(boardCoords, new drasalix.chess.geom.Point2D.Double()); }
        this.graphics.translate(com.ms.vjsharp.util.Utilities.doubleToInt(boardCoords.getX()), com.ms.vjsharp.util.Utilities.doubleToInt(boardCoords.getY()));
        bool doubleBuffered = component.isDoubleBuffered();
        // Double buffering is turned off while painting onto this surface and then set back to
        // its earlier value.
        component.setDoubleBuffered(false);
        component.paint(this.graphics);
        component.setDoubleBuffered(doubleBuffered);
        this.graphics.translate(com.ms.vjsharp.util.Utilities.doubleToInt(-boardCoords.getX()), com.ms.vjsharp.util.Utilities.doubleToInt(-boardCoords.getY()));
        this.setGraphicsTransform();
    }
    /**
     * draws a oval on the screen
     *
     * @param rectangle The rectangle of which will inscribe the oval
     */
    public virtual void drawOval(drasalix.chess.geom.Rectangle2D rectangle) {
        if (this.real2D) {
        } else {
            this.graphics.drawOval(rectangle);
        }
    }
    /**
     * draws an image scaled to a rectangle
     *
     * @param image The image to draw.
     * @param rectangle The rectangle it fills.
     */
    public virtual void drawImage(drasalix.chess.graphics.CImage image, drasalix.chess.geom.Rectangle2D rectangle) {
        this.graphics.drawImage(image, rectangle);
    }
    public virtual void drawPolygonDeviceUnits(int[] xPoints, int[] yPoints, int nPoints) {
        if (nPoints == 0) { return; }
        if (this.real2D) {
        } else {
            this.setDeviceUnitsTransform();
            this.graphics.drawPolygon(xPoints, yPoints, nPoints);
            this.setGraphicsTransform();
        }
    }
    public virtual void drawPolylineDeviceUnits(int[] xPoints, int[] yPoints, int nPoints) {
        if (this.real2D) {
        } else {
            this.setDeviceUnitsTransform();
            this.graphics.drawPolyline(xPoints, yPoints, nPoints);
            this.setGraphicsTransform();
        }
    }
    /**
     * draws a string
     *
     * @param s The string to show.
     * @param x x coordinate
     * @param y y coordinate
     */
    public virtual void drawString(string s, double x, double y) {
        drasalix.chess.graphics.CFont font = this.graphics.getFont();
        this.drawString(s, font.getSize(), (float) x, (float) y);
    }

    public virtual void drawString(string s, double x, double y, int hjust, int vjust) {
        drasalix.chess.graphics.CFont font = this.graphics.getFont();
        this.drawString(s, font.getSize(), (float) x, (float) y, hjust, vjust);
    }
    public virtual void drawString(string s, float height, float x, float y) {
        this.drawString(s, height, x, y, 4, int.MaxValue, int.MaxValue, int.MaxValue, false, BoardContext.LEFT, BoardContext.BOTTOM);
    }
    public virtual void drawString(string s, float height, float x, float y, int hjust, int vjust) {
        this.drawString(s, height, x, y, 4, int.MaxValue, int.MaxValue, int.MaxValue, false, hjust, vjust);
    }
    /**
     * draws a string
     *
     * @param s The string to show.
     * @param height The height of the string
     * @param x x coordinate
     * @param y y coordinate
     * @param minh The minimum height
     * @param maxh The maximum height
     * @param maxw The maximum width
     * @param display true means show anyway
     * @param hjust horizontal justification
     * @param vjust vertical justification
     */
    public virtual bool drawString(string s, float height, float x, float y, int minh, int maxh, float userMaxh, float userMaxw, bool display, int hjust, int vjust) {
        // The user-unit limit is scaled to device pixels by the absolute board scale; for example
        // a limit of 10 at scale -2.5 gives 25. With no transform the limit is taken as already in
        // pixels.
        int maxTextHeight = com.ms.vjsharp.util.Utilities.floatToInt(this.transform != null ? java.lang.Math.round(userMaxh * java.lang.Math.abs(this.transform.getScaleY())) : userMaxh);
        int maxTextWidth = com.ms.vjsharp.util.Utilities.floatToInt(this.transform != null ? java.lang.Math.round(userMaxw * java.lang.Math.abs(this.transform.getScaleX())) : userMaxw);
        return this.drawString(s, height, x, y, minh, maxh, maxTextHeight, maxTextWidth, display, hjust, vjust);
    }
    public virtual bool drawString(string s, float height, float x, float y, int minh, int maxh, float userMaxw, bool display, int hjust, int vjust) {
        int maxTextWidth = com.ms.vjsharp.util.Utilities.floatToInt(this.transform != null ? java.lang.Math.round(userMaxw * java.lang.Math.abs(this.transform.getScaleX())) : userMaxw);
        return this.drawString(s, height, x, y, minh, maxh, int.MaxValue, maxTextWidth, display, hjust, vjust);
    }
    public virtual bool drawString(string s, float height, float x, float y, int minFontHeight, int maxFontHeight, int maxTextHeight, int maxTextWidth, bool display, int hjust, int vjust) {
        if (s == null) { return true; }
        switch (hjust) {                                // horizontal
        case LEFT: case RIGHT: case CENTRE:
            break;
        default: throw new java.lang.IllegalArgumentException("invalid horizontal justification");
        }
        switch (vjust) {                                // and vertical
        case TOP: case BOTTOM: case CENTRE:
            break;
        default: throw new java.lang.IllegalArgumentException("invalid vertical justification");
        }
        // There is no font height to choose when the allowed range is empty, so the text is
        // reported as not drawn.
        if (minFontHeight > maxFontHeight) { return false; }
        // A width of zero is raised to one pixel so the text shrinks to the minimum instead of
        // throwing; only negative widths are rejected.
        if (maxTextWidth == 0) { maxTextWidth = 1; }
        if (maxTextWidth <= 0) { throw new java.lang.IllegalArgumentException("invalid maximum width"); }

        StringSplitter scanner = new StringSplitter(s);
        drasalix.chess.geom.Point2D working = new drasalix.chess.geom.Point2D.Float(x, y);
        if (this.transform != null) { this.transform.transform(working, working); }
        int xi = com.ms.vjsharp.util.Utilities.doubleToInt(working.getX());
        int yi = com.ms.vjsharp.util.Utilities.doubleToInt(working.getY());
        // The height is converted to pixels by roughScale, the mean of the absolute x and y
        // scales. For example, height 12 with scales 2 and -3 gives round(12 * 2.5) = 30.
        int ih = (int) java.lang.Math.round(height * this.roughScale);
        if (ih < minFontHeight) { ih = minFontHeight; }
        // When the clamps conflict because minFontHeight is above maxFontHeight, display picks the
        // minimum; otherwise nothing is drawn.
        if (ih > maxFontHeight) {
            ih = maxFontHeight;
            if (ih < minFontHeight) {
                if (display) { ih = minFontHeight; }
                else { return false; }
            }
        }
        this.changeFontSize(ih);
        drasalix.chess.geom.Dimension sz = scanner.getDimension(this.metrics);

        int textHeight = sz.height;
        if (textHeight > maxTextHeight) {
            // The font size is cut by the same ratio the text overflows by. For example, text 50
            // high with a limit of 20 at size 30 becomes size 12. The text is measured again
            // afterwards, because metrics do not scale exactly.
            ih = com.ms.vjsharp.util.Utilities.doubleToInt(((double) maxTextHeight / (double) textHeight) * ih);
            if (ih < minFontHeight) {
                if (display) { ih = minFontHeight; }
                else { return false; }
            }
            this.changeFontSize(ih);
            sz = scanner.getDimension(this.metrics);
        }

        int textWidth = sz.width;
        // This check runs after the height fit, so the width test sees the text at its already
        // reduced size.
        if (textWidth > maxTextWidth) {
            ih = com.ms.vjsharp.util.Utilities.doubleToInt(((double) maxTextWidth / (double) textWidth) * ih);
            if (ih < minFontHeight) {
                if (display) { ih = minFontHeight; }
                else { return false; }
            }
            this.changeFontSize(ih);
            sz = scanner.getDimension(this.metrics);
        }
        // The anchor is moved in device pixels, so the offset does not depend on the board scale.
        // With BOTTOM, the anchor marks the bottom of the text block.
        switch (hjust) {                                // horizontal
        case RIGHT: xi -= sz.width; break;
        case CENTRE: xi -= sz.width / 2; break;
        }
        switch (vjust) {                                // and vertical
        case BOTTOM: yi -= sz.height; break;
        case CENTRE: yi -= sz.height / 2; break;
        }
        // Text is drawn at device coordinates xi and yi, so the board transform is switched off
        // while drawing and put back afterwards.
        this.setDeviceUnitsTransform();
        scanner.drawStrings(this.graphics, this.metrics, xi, yi);
        this.setGraphicsTransform();
        return true;
    }
    public virtual bool drawString(string s, float height, float x, float y, int minh, int maxh, bool display, int hjust, int vjust) {
        return this.drawString(s, height, x, y, minh, maxh, (float) int.MaxValue, display, hjust, vjust);
    }
    /**
     * draws a thick polygon on the screen
     *
     * @param xPoints The x coordinates of points (int [])
     * @param yPoints The y coordinates of points (int [])
     * @param nPoints The number of points
     * @see #drawPolygonDeviceUnits
     * @see #fillPolygonDeviceUnits
     */
    public virtual void drawThickPolygonDeviceUnits(int[] xPoints, int[] yPoints, int nPoints) {
        // The polygon is drawn four times, shifted one pixel up, down, right and left. The
        // relative steps add up to (0,0), so initialTransform ends where it began; keep that sum
        // at zero if this sequence is changed.
        this.translateDeviceUnits(0, 1);
        this.drawPolygonDeviceUnits(xPoints, yPoints, nPoints);
        this.translateDeviceUnits(0, -2);
        this.drawPolygonDeviceUnits(xPoints, yPoints, nPoints);
        this.translateDeviceUnits(1, 1);
        this.drawPolygonDeviceUnits(xPoints, yPoints, nPoints);
        this.translateDeviceUnits(-2, 0);
        this.drawPolygonDeviceUnits(xPoints, yPoints, nPoints);
        this.translateDeviceUnits(1, 0);
    }
    /**
     * draws a thick polyline on the screen
     *
     * @param xPoints The x coordinates of points (int [])
     * @param yPoints The y coordinates of points (int [])
     * @param nPoints The number of points
     */
    public virtual void drawThickPolylineDeviceUnits(int[] xPoints, int[] yPoints, int nPoints) {
        // Same four one-pixel offsets as the thick polygon; the net translation is zero.
        this.translateDeviceUnits(0, 1);
        this.drawPolylineDeviceUnits(xPoints, yPoints, nPoints);
        this.translateDeviceUnits(0, -2);
        this.drawPolylineDeviceUnits(xPoints, yPoints, nPoints);
        this.translateDeviceUnits(1, 1);
        this.drawPolylineDeviceUnits(xPoints, yPoints, nPoints);
        this.translateDeviceUnits(-2, 0);
        this.drawPolylineDeviceUnits(xPoints, yPoints, nPoints);
        this.translateDeviceUnits(1, 0);
    }
    /**
     * fills a shape
     *
     * @param shape The shape to be filled.
     */
    public virtual void fill(drasalix.chess.geom.Shape shape) {
        this.graphics.fill(shape);
    }
    /**
     * fills a rectangle2D.
     *
     * @param shape The rectangle2D to be filled.
     */
    public virtual void fill(drasalix.chess.geom.Rectangle2D shape) {
        this.graphics.fill(shape);
    }
    /**
     * fills a 3d rectangle
     *
     * @param x x coordinate
     * @param y y coordinate
     * @param Width width of the 3d rectangle.
     * @param Height height of the 3d rectangle.
     * @param raised true if the corner points up and to the left
     */
    public virtual void fill3DRect(int x, int y, int width, int height, bool raised) {
        this.graphics.fill3DRect(x, y, width, height, raised);
    }
    /**
     * fills this oval with the current color
     *
     * @param rectangle The rectangle that descripts this oval.
     */
    public virtual void fillOval(drasalix.chess.geom.Rectangle2D rectangle) {
        if (this.real2D) {
        } else {
            this.graphics.fillOval(rectangle);
        }
    }
    public virtual void fillPolygonDeviceUnits(int[] xPoints, int[] yPoints, int nPoints) {
        if (nPoints == 0) { return; }
        if (this.real2D) {
        } else {
            this.setDeviceUnitsTransform();
            this.graphics.fillPolygon(xPoints, yPoints, nPoints);
            this.setGraphicsTransform();
        }
    }
    /**
     * Gets the transformation matrix used by this board.
     */
    public virtual BoardTransform getBoardTransform() {
        return this.transform;
    }
    /**
     * Gets the bounds of the clipping region in physical (rather than
     * logical) coordinates
     *
     * @value A Rectangle containing the bounds of the clipping region.
     */
    public virtual drasalix.chess.geom.Rectangle getDeviceClipBounds() {
        this.setDeviceUnitsTransform();
        drasalix.chess.geom.Rectangle ret = new drasalix.chess.geom.Rectangle(this.graphics.getClipBounds());
        this.setGraphicsTransform();
        return ret;
    }
    /**
     * Gets the bounds of the current clipping rectangle.
     *
     * @return A Rectangle with the bounds of the clipping region.
     */
    public virtual drasalix.chess.geom.Rectangle getClipBounds() {
        return new drasalix.chess.geom.Rectangle(this.graphics.getClipBounds());
    }
    /**
     * Sets the bounds of the current clipping rectangle.  This should
     * be regarded as an idempotent operation.
     *
     * @param clipBounds The current clipping rectangle.
     */
    public virtual void setClipBounds(drasalix.chess.geom.Rectangle clipBounds) {
        this.graphics.setClip(clipBounds.x, clipBounds.y, clipBounds.width, clipBounds.height);
    }
    /**
     * Gets the current font.
     */
    public virtual drasalix.chess.graphics.CFont getFont() {
        return this.graphics.getFont();
    }
    /**
     * Gets the font metrics.
     */
    public virtual drasalix.chess.graphics.CFontMetrics getFontMetrics(drasalix.chess.graphics.CFont font) {
        return this.graphics.getFontMetrics(font);
    }
    /**
     * Gets the current paint.
     */
    public virtual drasalix.chess.graphics.CPaint getPaint() {
        return this.graphics.getPaint();
    }
    /**
     * Gets the turrent stroke.
     */
    public virtual drasalix.chess.graphics.CStroke getStroke() {
        return this.graphics.getStroke();
    }

    private static System.String[] intMapping = new System.String[101];

    private System.String intToString(int value) {
        // Strings are cached only for values 0 to 99, although the array holds 101 entries. A
        // negative value would index outside the array.
        if (value < 100) {
            System.String ret = intMapping[value];
            if (ret == null) {
                ret = java.lang.Integer.toString(value);
                intMapping[value] = ret;
            }
            return ret;
        } else { return java.lang.Integer.toString(value); }
    }
    /**
     * Is the board being printed?
     * @value true if this board context is being used to generate output
     * for a printer. Some faster interactive implementations actually generate
     * infererior images for streamed printers.
     */
    public virtual bool isPrinting() {
        return this.printing;
    }
    /**
     * Set the graphics transformation matrix used by this board.
     */
    public virtual void setBoardTransform(BoardTransform transform) {
        if (transform == null) { transform = new BoardTransform(); }
        // The mean absolute scale is the single factor used to turn text heights into pixels. It
        // must be updated together with the transform.
        this.roughScale = (java.lang.Math.abs(transform.getScaleX()) + java.lang.Math.abs(transform.getScaleY())) / 2.0;
        this.transform = transform;
        // Each transform change rebuilds the graphics transform as initialTransform followed by
        // the board transform.
        this.setGraphicsTransform();
    }
    private void setDeviceUnitsTransform() {
        // Device units mean the initial transform alone, which keeps any translateDeviceUnits
        // offsets while leaving out the board scale.
        this.graphics.setTransform(new drasalix.chess.geom.AffineTransform(this.initialTransform));
    }

    /**
     * Sets the font.
     */
    public virtual void setFont(drasalix.chess.graphics.CFont font) {
        // The cached font key is cleared so the next size change looks up the cache for this new
        // font.
        this.fontNameAndStyle = null;
        this.graphics.setFont(font);
        this.metrics = this.graphics.getFontMetrics(font);
    }
    private void setGraphicsTransform() {
        drasalix.chess.geom.AffineTransform at = new drasalix.chess.geom.AffineTransform(this.initialTransform);
        if (this.transform != null) { at.concatenate(this.transform); }
        this.graphics.setTransform(at);
    }
    /**
     * Sets the paint to use.  Shapes painted get the color of the paint
     * @param color the color to use in drawing shapes
     */
    public virtual void setPaint(drasalix.chess.graphics.CColor color) {
        this.graphics.setPaint(color);
    }
    /**
     * Sets the paint to use.  Shapes painted get the color of the paint
     */
    public virtual void setPaint(drasalix.chess.graphics.CPaint paint) {
        this.graphics.setPaint(paint);
    }
    /**
     * Sets the mode to be that of painting a color
     */
    public virtual void setPaintMode() {
        this.graphics.setPaintMode();
    }
    private bool printing = false;
    /**
     * Mark this board context as for printign rather than dynamic display
     */
    public virtual void setPrinting() {
        this.printing = true;
    }
    /**
     * Set the stroke to use.
     * @param a suitable stroke for drawing lines
     */
    public virtual void setStroke(drasalix.chess.graphics.CStroke stroke) {
        this.graphics.setStroke(stroke);
    }
    /**
     * Sets the paint mode to xor any drawn shapes against the color provided
     * @param color the reference color to xor against
     */
    public virtual void setXORMode(drasalix.chess.graphics.CColor color) {
        this.graphics.setXORMode(color);
    }
    /**
     * Translates the graphics coordinates by an offset
     * @param x the x offset (which is separately an offset in the board transformation matrix)
     * @param y the y offset (which is separately an offset in the board transformation matrix)
     */
    public virtual void translate(double x, double y) {
        // The offset goes on both the graphics object and the board transform, so text placed
        // through the transform stays in line with shapes drawn directly.
        this.graphics.translate(x, y);
        if (this.transform == null) { this.transform = new BoardTransform(); }
        this.transform.translate(x, y);
    }
    /**
     * Translates the coordinates by an offset, assuming device units.
     * Useful for setting appropriate initial coordinates.
     * @param x the x offset
     * @param y the y offset
     */
    public virtual void translateDeviceUnits(int x, int y) {
        // The device offset is stored in initialTransform so it survives later switches between
        // device and board transforms.
        this.initialTransform.translate(x, y);
        this.setGraphicsTransform();
    }

    public const int LEFT = 0;
    public const int RIGHT = 1;
    public const int CENTRE = 2;
    public const int CENTER = 2;
    public const int TOP = 3;
    public const int BOTTOM = 4;
    private double roughScale = 1f;
    private drasalix.chess.geom.AffineTransform initialTransform = new drasalix.chess.geom.AffineTransform();

    private class FontCacheEntry {
        public drasalix.chess.graphics.CFont font;
        public drasalix.chess.graphics.CFontMetrics metrics;
    }
}
}
