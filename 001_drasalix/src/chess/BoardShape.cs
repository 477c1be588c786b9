/*
 * Wraps a geometric Shape as a board piece whose bounding box is the shape's bounds. A point
 * selects it in one of three ways: by an even-odd ray test against straight edges (the default),
 * by the shape's own contains when simpleShape is off, or, with selectOnLine set, by closeness to
 * the outline measured in howCloseIsPoint. An editor is made through createEditor on select or
 * create and dropped on deselect. The centroid and its widths are computed lazily and cached until
 * setShape replaces the shape.
 */
namespace drasalix.chess
{
    using com.ms.vjsharp.cor;

    using drasalix.chess.geom;

    public class BoardShape : AbstractPiece
    {
        [JavaFlags(4)]
        public Shape shape;
        
        private PieceEditor editor;
        
        private Point2D centroid;
        
        private double centroidWidth;
        
        private double centroidHeight;
        
        private double textHeight;
        
        private bool simpleShape;
        
        /// <summary>
        /// Reference point for the ray test, set by setBoundingBox to lie outside the box, 10% of
        /// the width and height beyond its minimum corner.
        /// </summary>
        private double xl;
        
        private double yl;
        
        /// <summary>
        /// Reusable buffer for path segment coordinates in contains, allocated on demand.
        /// </summary>
        private double[] segmentCoords;
        
        private static readonly AffineTransform identitytransform;

        private bool selectOnLine;
        
        public BoardShape()
        {
            this.editor = null;
            this.textHeight = 25000.0;
            this.simpleShape = true;
            this.segmentCoords = null;
            this.selectOnLine = false;
        }
        
        public BoardShape(Shape theShape)
        {
            this.editor = null;
            this.textHeight = 25000.0;
            this.simpleShape = true;
            this.segmentCoords = null;
            this.selectOnLine = false;
            this.setShape(theShape);
        }
        
        /// <summary>
        /// Even-odd test. After a quick reject against the bounding box, it counts how many
        /// straight edges the segment from (x, y) to the reference point (xl, yl) crosses; an odd
        /// count means inside. For a square from (0,0) to (10,10) with reference (-1,-1), the point
        /// (5,2) gives a segment that crosses only the y = 0 edge, at (1,0). The count is 1, so the
        /// point is inside.
        /// </summary>
        private bool contains(double x, double y)
        {
            Rectangle2D bounds = this.getBoundingBox();
            if (x < bounds.getX())
            {
                return false;
            }
            if (x > bounds.getX() + bounds.getWidth())
            {
                return false;
            }
            if (y < bounds.getY())
            {
                return false;
            }
            if (y > bounds.getY() + bounds.getHeight())
            {
                return false;
            }
            if (segmentCoords == null)
            {
                this.segmentCoords = new double[6];
            }
            int crossings = 0;
            PathIterator pi = this.shape.getPathIterator(identitytransform);
            double closeX = 0.0;
            double closeY = 0.0;
            double lastX = closeX;
            double lastY = closeY;
            double nextX = 0.0;
            double nextY = 0.0;
            while (!pi.isDone())
            {
                // Only MOVETO (0), LINETO (1) and CLOSE (4) are edges. A QUADTO (2) or CUBICTO (3)
                // is skipped, but the next edge starts at its end point.
                switch (pi.currentSegment(segmentCoords))
                {
                    // Each branch that continues calls pi.next itself, because continue skips the
                    // pi.next at the bottom of the loop. MOVETO also records the subpath start
                    // that CLOSE returns to.
                    case PathIteratorConstants.SEG_MOVETO: 
                        
                        closeX = lastX = segmentCoords[0];
                        closeY = lastY = segmentCoords[1];
                        pi.next();
                        continue;
                    
                    case PathIteratorConstants.SEG_LINETO: 
                        
                        nextX = segmentCoords[0];
                        nextY = segmentCoords[1];
                        break;
                    
                    case PathIteratorConstants.SEG_QUADTO: 
                        
                        lastX = segmentCoords[2];
                        lastY = segmentCoords[3];
                        pi.next();
                        continue;
                    
                    case PathIteratorConstants.SEG_CUBICTO: 
                        
                        lastX = segmentCoords[4];
                        lastY = segmentCoords[5];
                        pi.next();
                        continue;
                    
                    case PathIteratorConstants.SEG_CLOSE: 
                        
                        // Cheat by pretending we got called with a SEG_LINETO
                        // up to the original closeX and closeY
                        nextX = closeX;
                        nextY = closeY;
                        break;
                }
                // An edge whose start point lies on the line through the test point and the
                // reference point has its crossing taken back. So where the segment passes through
                // a vertex shared by two edges, only the edge ending there counts, and the vertex
                // adds one crossing, not two.
                if (Line2D.linesIntersect(x,y,this.xl,this.yl,lastX,lastY,nextX,nextY))
                {
                    crossings += 1;
                    if (Line2D.ptLineDistSq(x, y, this.xl, this.yl, lastX, lastY) == 0)
                    {
                        // The point is ON a shape boundary line...
                        crossings -= 1;
                        // ...so we don't count a crossing.
                    }
                }
                lastX = nextX;
                lastY = nextY;
                pi.next();
            }
            return (crossings & 1) == 1;
        }
        
        public virtual bool contains(Point2D point)
        {
            return this.contains(point.getX(),point.getY());
        }
        
        /// <summary>
        /// The editor that creates and edits this shape; a plain shape has none.
        /// </summary>
        public virtual PieceEditor createEditor()
        {
            return null;
        }
        
        /// <summary>
        /// Builds the editor only if none is held, then starts its creation step. With the base
        /// createEditor returning null, nothing happens.
        /// </summary>
        public virtual void create()
        {
            if (editor == null)
            {
                editor = this.createEditor();
            }
            if (editor != null)
            {
                editor.create();
            }
        }
        
        /// <summary>
        /// Once created, the shape keeps the editor made by create only while it is selected, as
        /// select and deselect would, so that a click selects it.
        /// </summary>
        public virtual void createFinished(BoardTransform transform)
        {
            if (!this.isSelected())
            {
                editor = null;
            }
        }
        
        /// <summary>
        /// Drops the editor so the next select builds a fresh one through createEditor.
        /// </summary>
        public override void deselect()
        {
            base.deselect();
            editor = null;
        }
        
        /// <summary>
        /// Distance from a point to the segment p1–p2. The endpoints are ordered by x. Unless the
        /// segment is nearly vertical, the nearest point on the line is where it meets the line of
        /// slope -1/slope through the point; a flat segment skips that division. The result is
        /// clamped to the nearer endpoint. Segment (0,0)–(10,0) with point (4,3) gives (4,0) and
        /// distance 3; point (15,3) clamps to (10,0) and gives about 5.83.
        /// </summary>
        private double distanceFromLine(double pointX, double pointY, double p1X, double p1Y, double p2X, double p2Y)
        {
            double tempDouble;
            
            if (p1X > p2X)
            {
                tempDouble = p1X;
                p1X = p2X;
                p2X = tempDouble;
                tempDouble = p1Y;
                p1Y = p2Y;
                p2Y = tempDouble;
            }
            double lineClosestPointX = 0.0;
            double lineClosestPointY = 0.0;
            double deltaX = p2X - p1X;
            if (deltaX > 0.00000001)
            {
                double slope = (p2Y - p1Y) / deltaX;
                double yIntercept1 = p1Y - slope * p1X;
                if (System.Math.Abs(slope) < 0.00000001)
                {
                    lineClosestPointX = pointX;
                    lineClosestPointY = p1Y;
                }
                else
                {
                    double inverseSlope = -1.0 / slope;
                    double yIntercept2 = pointY - inverseSlope * pointX;
                    lineClosestPointX = (yIntercept2 - yIntercept1) / (slope - inverseSlope);
                    lineClosestPointY = slope * lineClosestPointX + yIntercept1;
                }
                if (lineClosestPointX > p2X)
                {
                    lineClosestPointX = p2X;
                    lineClosestPointY = p2Y;
                }
                if (lineClosestPointX < p1X)
                {
                    lineClosestPointX = p1X;
                    lineClosestPointY = p1Y;
                }
            }
            else
            {
                // A nearly vertical segment, with an x change of at most 1e-8, is ordered by y.
                // The nearest point keeps the point's own y, clamped to the segment's ends.
                if (p1Y > p2Y)
                {
                    tempDouble = p1X;
                    p1X = p2X;
                    p2X = tempDouble;
                    tempDouble = p1Y;
                    p1Y = p2Y;
                    p2Y = tempDouble;
                }
                lineClosestPointX = p1X;
                lineClosestPointY = pointY;
                if (lineClosestPointY > p2Y)
                {
                    lineClosestPointX = p2X;
                    lineClosestPointY = p2Y;
                }
                if (lineClosestPointY < p1Y)
                {
                    lineClosestPointX = p1X;
                    lineClosestPointY = p1Y;
                }
            }
            double deltaXx = lineClosestPointX - pointX;
            double deltaYy = lineClosestPointY - pointY;
            double distanceSquared = deltaXx * deltaXx + deltaYy * deltaYy;
            return System.Math.Sqrt(distanceSquared);
        }
        
        public override bool doesPointSelect(Point2D point)
        {
            if (selectOnLine)
            {
                // Must use howCloseIsPoint instead
                return false;
            }
            // The ray test ignores curve segments apart from their end points. With simpleShape
            // false, the shape's own contains decides instead.
            if (this.simpleShape)
            {
                return this.contains(point.getX(),point.getY());
            }
            return this.shape.contains(point);
        }
        
        /// <summary>
        /// A rubber band selects the shape only when it encloses the whole bounding box; the second
        /// bounds argument is ignored.
        /// </summary>
        public override bool doesRectangleSelect(Rectangle2D rubberBand, Rectangle2D boundsNotUsed)
        {
            Rectangle2D ourBounds = this.getBoundingBox();
            return rubberBand.contains(ourBounds);
        }
        
        /// <summary>
        /// Outline only; nothing is filled.
        /// </summary>
        public override void draw(BoardContext context, Rectangle2D bounds)
        {
            if (this.shape != null)
            {
                context.draw(this.shape);
            }
        }
        
        public override void drawSelected(BoardContext context, Rectangle2D bounds)
        {
            base.drawSelected(context, bounds);
        }
        
        /// <summary>
        /// Computes the centroid once with ShapeUtilities. It then shifts the centroid's x by half
        /// the difference between room entries 3 and 2, sets the width to 90% of the sum of entries
        /// 2 and 3, and sets the height to 90% of the sum of entries 0 and 1. With centroid x 50
        /// and entries 2 and 3 of 10 and 30, x becomes 60 and the width 36. A null shape leaves the
        /// centroid null and sets the width to 0.
        /// </summary>
        public virtual Point2D getCentroid()
        {
            if (this.centroid == null && shape != null)
            {
                this.centroid = ShapeUtilities.centroid(shape);
                double cx = this.centroid.getX();
                double cy = this.centroid.getY();
                double[] quad = ShapeUtilities.room(shape,centroid);
                double tlQuadX = quad[2];
                double brQuadX = quad[3];
                this.centroid = new Point2D.Double((brQuadX - tlQuadX) / 2.0 + cx,cy);
                this.centroidWidth = (brQuadX + tlQuadX) * 0.9;
                double tlQuadY = quad[0];
                double brQuadY = quad[1];
                this.centroidHeight = (tlQuadY + brQuadY) * 0.9;
            }
            if (this.shape == null)
            {
                this.centroidWidth = 0.0;
            }
            return this.centroid;
        }
        
        /// <summary>
        /// Fills the cache through getCentroid when no centroid is held.
        /// </summary>
        public virtual double getCentroidHeight()
        {
            if (this.centroid == null)
            {
                this.getCentroid();
            }
            return this.centroidHeight;
        }
        
        public virtual double getCentroidWidth()
        {
            if (this.centroid == null)
            {
                this.getCentroid();
            }
            return this.centroidWidth;
        }
        
        public override PieceEditor getEditor()
        {
            return this.editor;
        }
        
        public virtual bool getSelectOnLine()
        {
            return this.selectOnLine;
        }
        
        public virtual Shape getShape()
        {
            return this.shape;
        }
        
        [JavaFlags(4)]
        public virtual double getTextHeight()
        {
            return this.textHeight;
        }
        
        /// <summary>
        /// With selectOnLine set, measures the point's distance to every straight edge in shape
        /// coordinates and keeps the least, with -1 meaning none yet (hence the test against -0.5).
        /// That distance counts only if, multiplied by the transform's rough scale, it is under 5.
        /// A distance of 0.5 at scale 4 gives 2 and returns 0.5; a distance of 2 at scale 4 gives 8
        /// and returns -1. Without selectOnLine, the base method decides.
        /// </summary>
        public override double howCloseIsPoint(Point2D point, BoardTransform transform)
        {
            if (selectOnLine)
            {
                PathIterator it = this.shape.getPathIterator(((AffineTransform)(null)));
                double firstX = 0.0;
                double firstY = 0.0;
                double prevX = 0.0;
                double prevY = 0.0;
                double shortDistance = -1.0;
                bool pathOpen = false;
                while (!(it.isDone()))
                {
                    // Room for a cubic segment's three points. Only LINETO and CLOSE edges are
                    // measured, and only after a MOVETO has opened a subpath; a curve only moves the
                    // previous point on to its end.
                    double[] coords = new double[6];
                    int segmentType = it.currentSegment(coords);
                    double x = coords[0];
                    double y = coords[1];
                    switch (segmentType)
                    {
                        case PathIteratorConstants.SEG_MOVETO: 
                            pathOpen = true;
                            firstX = prevX = x;
                            firstY = prevY = y;
                            break;
                        
                        case PathIteratorConstants.SEG_LINETO: 
                            if (pathOpen)
                            {
                                double distance = this.distanceFromLine(point.getX(),point.getY(),prevX,prevY,x,y);
                                if (shortDistance < -0.5 || distance < shortDistance)
                                {
                                    shortDistance = distance;
                                }
                                prevX = x;
                                prevY = y;
                            }
                            break;
                        
                        case PathIteratorConstants.SEG_QUADTO: 
                            prevX = coords[2];
                            prevY = coords[3];
                            break;
                        
                        case PathIteratorConstants.SEG_CUBICTO: 
                            prevX = coords[4];
                            prevY = coords[5];
                            break;
                        
                        case PathIteratorConstants.SEG_CLOSE: 
                            if (pathOpen)
                            {
                                double distance = this.distanceFromLine(point.getX(),point.getY(),prevX,prevY,firstX,firstY);
                                if (shortDistance < -0.5 || distance < shortDistance)
                                {
                                    shortDistance = distance;
                                }
                            }
                            pathOpen = false;
                            break;
                    }
                    it.next();
                }
                double pixLimit = shortDistance * transform.getRoughScale();
                if (pixLimit < 5.0)
                {
                    return shortDistance;
                }
                else
                {
                    return - 1;
                }
            }
            else
            {
                return this.howCloseIsPoint(point);
            }
        }
        
        /// <summary>
        /// Builds the editor if none exists, so a selected shape holds one whenever createEditor
        /// supplies it.
        /// </summary>
        public override void select()
        {
            base.select();
            if (editor == null)
            {
                editor = this.createEditor();
            }
        }
        
        /// <summary>
        /// Bounds (20, 30, 100, 50) put the reference point at (10, 25). Abs keeps the offset on
        /// the minimum side even for a negative width or height. The coordinate buffer is dropped,
        /// and the next contains allocates a new one.
        /// </summary>
        public override void setBoundingBox(Rectangle2D bounds)
        {
            base.setBoundingBox(bounds);
            this.xl = bounds.getMinX() - System.Math.Abs(bounds.getWidth()) * 0.1;
            this.yl = bounds.getMinY() - System.Math.Abs(bounds.getHeight()) * 0.1;
            this.segmentCoords = null;
        }
        
        public virtual void setSelectOnLine(bool value)
        {
            this.selectOnLine = value;
        }
        
        /// <summary>
        /// The bounding box follows the new shape's bounds, but a null shape keeps the old box. The
        /// cached centroid is cleared either way.
        /// </summary>
        public virtual void setShape(Shape newShape)
        {
            this.shape = newShape;
            if (this.shape != null)
            {
                this.setBoundingBox(this.shape.getBounds2D());
            }
            this.centroid = null;
        }
        
        public virtual void setSimpleShape(bool value)
        {
            this.simpleShape = value;
        }
    }
}
