/*
 * Draws and erases a rubber band over a board view. Outside edit mode it is a selection box; while
 * a piece is being created or edited it is a line, a double line, a moved shape outline or the
 * piece's box. Callers set an anchor with setCurrent, and setBandToPoint or setLineEditPoint then
 * update the live rectangle and edit points. switchOn and setLineEditPoint call clear and then
 * draw. draw copies the live values into the rendered fields and paints them in XOR mode, and
 * clear paints those same rendered values again, which removes them. The on and rendered flags
 * stop a band from being painted twice or erased when it is not on screen.
 */
using drasalix.chess.graphics;
using drasalix.chess.geom;
using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
namespace drasalix
{
    namespace chess
    {
        namespace @base
        {
            public class BoardViewBand
            {
                /// <summary>
                /// Read by inEditMode to tell create mode from select mode.
                /// </summary>
                [JavaFlags(0)]
                public BoardViewMode mode;
                /// <summary>
                /// Maps board coordinates to view pixels for edit points, the move shape and the
                /// piece's box.
                /// </summary>
                [JavaFlags(0)]
                public BoardViewTransform boardTransform;
                /// <summary>
                /// Set together with pieceEditor by setEditablePiece; the SHAPE and BOX paths read
                /// the piece's board layer through it.
                /// </summary>
                [JavaFlags(0)]
                public AbstractPiece editablePiece;
                /// <summary>
                /// Null whenever editablePiece is null; supplies the edit type and edit points that
                /// draw turns into a band kind.
                /// </summary>
                [JavaFlags(0)]
                public PieceEditor pieceEditor;
                /// <summary>
                /// Band kinds, stored in renderedType by draw and matched by doDraw.
                /// </summary>
                private const int NO_BAND = 0;
                private const int BOX_BAND = 1;
                private const int LINE_BAND = 2;
                private const int DOUBLE_LINE_BAND = 3;
                private const int SHAPE_BAND = 4;
                private const int EDIT_BOX_BAND = 5;
                /// <summary>
                /// Live band: setBandToPoint normalizes it to a top-left corner with a non-negative
                /// width and height.
                /// </summary>
                private Rectangle rectangle;
                /// <summary>
                /// This field and the other rendered fields hold copies of what draw last painted,
                /// so clear can repaint exactly that figure even after rectangle or the edit points
                /// have moved.
                /// </summary>
                private Rectangle renderedRectangle;
                private int renderedType;
                private Point renderedPoint1;
                private Point renderedPoint2;
                private Shape renderedShape;
                /// <summary>
                /// editStart is the anchor and editEnd the pointer, and their difference is the
                /// drag offset applied to the SHAPE and BOX outlines.
                /// </summary>
                private Point editStart;
                private Point editEnd;
                private Point renderedEditStart;
                private Point renderedEditEnd;
                /// <summary>
                /// on asks for the band to be shown, and rendered records that its XOR image is
                /// currently on screen.
                /// </summary>
                private bool on;
                private bool rendered;
                /// <summary>
                /// Anchor of the drag; it starts null, so setCurrent has to run before
                /// setBandToPoint, getTransformTo or isZero.
                /// </summary>
                private Point current;
                /// <summary>
                /// Preallocates the rectangles and points that draw and setBandToPoint fill one
                /// field at a time; current is left for setCurrent.
                /// </summary>
                public BoardViewBand(BoardViewMode mode, BoardViewTransform boardTransform)
                {
                    this.mode = null;
                    this.boardTransform = null;
                    editablePiece = null;
                    pieceEditor = null;
                    this.rectangle = new Rectangle();
                    this.renderedRectangle = new Rectangle();
                    this.renderedPoint1 = new Point();
                    this.renderedPoint2 = new Point();
                    this.editStart = new Point();
                    this.editEnd = new Point();
                    this.renderedEditStart = new Point();
                    this.renderedEditEnd = new Point();
                    this.on = false;
                    this.rendered = false;
                    this.mode = mode;
                    this.boardTransform = boardTransform;
                }
                /// <summary>
                /// Repaints the last rendered figure, and painting the same figure twice in XOR
                /// mode restores the pixels beneath it. When nothing is rendered it does nothing,
                /// so a second clear cannot paint the band back.
                /// </summary>
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual void clear(CGraphics graphics)
                {
                    if (this.rendered)
                    {
                        // With a null graphics doDraw paints nothing, yet rendered is still reset
                        // below.
                        this.doDraw(graphics);
                        this.rendered = false;
                    }
                }
                /// <summary>
                /// Paints the figure that renderedType names, reading only the rendered fields. XOR
                /// mode is set on entry and paint mode is restored on exit, so later drawing on
                /// this graphics is normal. NO_BAND matches no branch and paints nothing.
                /// </summary>
                [MethodImpl(MethodImplOptions.Synchronized)]
                private void doDraw(CGraphics graphics)
                {
                    if (graphics == null)
                    {
                        return;
                    }
                    graphics.setXORMode(CColor.white);
                    if (this.renderedType == LINE_BAND)
                    {
                        // The line runs from the first edit point to the pointer, the edit end
                        // point that setBandToPoint and setLineEditPoint set.
                        graphics.drawLine(this.renderedPoint1.x, this.renderedPoint1.y, this.renderedEditEnd.x, this.renderedEditEnd.y);
                    }
                    else
                    {
                        // A polyline from edit point 1 through the pointer to edit point 2; e.g.
                        // (0,0), (50,20) and (100,0) give two segments that meet at the pointer.
                        if (this.renderedType == DOUBLE_LINE_BAND)
                        {
                            int[] xPoints = new int[3];
                            int[] yPoints = new int[3];
                            xPoints[0] = this.renderedPoint1.x;
                            yPoints[0] = this.renderedPoint1.y;
                            xPoints[1] = this.renderedEditEnd.x;
                            yPoints[1] = this.renderedEditEnd.y;
                            xPoints[2] = this.renderedPoint2.x;
                            yPoints[2] = this.renderedPoint2.y;
                            graphics.drawPolyline(xPoints, yPoints, 3);
                        }
                        else
                        {
                            // The selection box, taken from the normalized copy of rectangle.
                            if (this.renderedType == BOX_BAND)
                            {
                                graphics.drawRect(this.renderedRectangle.x, this.renderedRectangle.y, this.renderedRectangle.width, this.renderedRectangle.height);
                            }
                            else
                            {
                                if (this.renderedType == SHAPE_BAND)
                                {
                                    // The graphics is shifted by the drag offset, pointer minus
                                    // anchor, before the move shape is drawn and shifted back
                                    // after it, so later drawing is not offset. E.g. an anchor of
                                    // (100,50) and a pointer of (130,40) give a shift of (30,-10).
                                    int dx = this.renderedEditEnd.x - this.renderedEditStart.x;
                                    int dy = this.renderedEditEnd.y - this.renderedEditStart.y;
                                    graphics.translate(dx, dy);
                                    BoardContext boardContext = new BoardContext(graphics);
                                    BoardTransform boardTransform = this.editablePiece.getBoardLayer().getAdditionalTransform();
                                    BoardTransform transform = this.boardTransform.getTransform();
                                    // Adds the piece layer's own transform, if it has one, to the
                                    // view transform, so the outline lands where the layer draws
                                    // the piece.
                                    if (boardTransform != null)
                                        transform.concatenate(boardTransform);
                                    boardContext.setBoardTransform(transform);
                                    boardContext.draw(this.renderedShape);
                                    boardContext.dispose();
                                    graphics.translate(-dx, -dy);
                                }
                                else
                                {
                                    // Here the shape is already in view coordinates (built from
                                    // getDrawDeviceUnitsBounds with the view transform), so no
                                    // board transform is set.
                                    if (this.renderedType == EDIT_BOX_BAND)
                                    {
                                        // The same drag offset as the SHAPE case, applied to the
                                        // box outline.
                                        int dx = this.renderedEditEnd.x - this.renderedEditStart.x;
                                        int dy = this.renderedEditEnd.y - this.renderedEditStart.y;
                                        graphics.translate(dx, dy);
                                        BoardContext boardContext2 = new BoardContext(graphics);
                                        boardContext2.draw(this.renderedShape);
                                        boardContext2.dispose();
                                        graphics.translate(-dx, -dy);
                                    }
                                }
                            }
                        }
                    }
                    graphics.setPaintMode();
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual void draw(CGraphics graphics)
                {
                    // The guard keeps draw from painting a figure that is already on screen, which
                    // in XOR mode would remove it. Only a clear, which resets rendered, lets draw
                    // paint again.
                    if (this.on && !this.rendered)
                    {
                        // An edit type that none of the checks below match leaves renderedType at
                        // NO_BAND, which doDraw skips.
                        this.renderedType = NO_BAND;
                        if (this.inEditMode())
                        {
                            int editType = this.pieceEditor.getEditType();
                            // CLICK_LINE, LINE and DOUBLE_LINE all start from edit point 1 as a
                            // single line; DOUBLE_LINE then upgrades it to a double line.
                            if (editType == PieceEditorConstants.CLICK_LINE || editType == PieceEditorConstants.LINE || editType == PieceEditorConstants.DOUBLE_LINE)
                            {
                                // The edit point is in board coordinates; boardTransform maps it
                                // to view space and doubleToInt turns each coordinate into a pixel
                                // int.
                                Point2D editPoint = this.pieceEditor.getEditPoint1();
                                Point2D point = this.boardTransform.transform(editPoint, new Point2D.Double());
                                this.renderedPoint1.x = Utilities.doubleToInt(point.getX());
                                this.renderedPoint1.y = Utilities.doubleToInt(point.getY());
                                this.renderedType = LINE_BAND;
                            }
                            if (editType == PieceEditorConstants.DOUBLE_LINE)
                            {
                                // Edit point 2 becomes the far end of the polyline, and
                                // renderedPoint1, filled above, stays its start.
                                Point2D editPoint2 = this.pieceEditor.getEditPoint2();
                                Point2D point2 = this.boardTransform.transform(editPoint2, new Point2D.Double());
                                this.renderedType = DOUBLE_LINE_BAND;
                                this.renderedPoint2.x = Utilities.doubleToInt(point2.getX());
                                this.renderedPoint2.y = Utilities.doubleToInt(point2.getY());
                            }
                            if (editType == PieceEditorConstants.SHAPE)
                            {
                                // The move shape stays in board coordinates here, and doDraw
                                // applies the view and layer transforms when it paints.
                                this.renderedShape = this.pieceEditor.getMoveShape();
                                this.renderedType = SHAPE_BAND;
                            }
                            if (editType == PieceEditorConstants.BOX)
                            {
                                // The piece's bounding box, converted by its board layer into
                                // device units under the view transform.
                                this.renderedShape = this.editablePiece.getBoardLayer().getDrawDeviceUnitsBounds(this.editablePiece.getBoundingBox(), this.boardTransform.getTransform());
                                this.renderedType = EDIT_BOX_BAND;
                            }
                        }
                        else
                        {
                            this.renderedType = BOX_BAND;
                        }
                        // The live values are copied just before painting, so doDraw now and a
                        // later clear read the same snapshot.
                        this.renderedRectangle.x = this.rectangle.x;
                        this.renderedRectangle.y = this.rectangle.y;
                        this.renderedRectangle.width = this.rectangle.width;
                        this.renderedRectangle.height = this.rectangle.height;
                        this.renderedEditStart.x = this.editStart.x;
                        this.renderedEditStart.y = this.editStart.y;
                        this.renderedEditEnd.x = this.editEnd.x;
                        this.renderedEditEnd.y = this.editEnd.y;
                        this.doDraw(graphics);
                        this.rendered = true;
                    }
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual Piece getEditablePiece()
                {
                    return this.editablePiece;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual PieceEditor getPieceEditor()
                {
                    return this.pieceEditor;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual Rectangle getRectangle()
                {
                    // Returns a new Rectangle built from the live band, so changing the result
                    // leaves the band as it was.
                    return new Rectangle(this.rectangle);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual AffineTransform getTransformTo(java.awt.Point point)
                {
                    // Converts the java.awt.Point to the board Point and uses the other overload.
                    return this.getTransformTo(new Point(point.x, point.y));
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual AffineTransform getTransformTo(Point point)
                {
                    // A pure translation from the anchor to the given point; e.g. an anchor of
                    // (5,5) and a point of (8,1) give a translation of (3,-4).
                    AffineTransform affineTransform = new AffineTransform();
                    affineTransform.setToTranslation(point.x - this.current.x, point.y - this.current.y);
                    return affineTransform;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual bool inEditMode()
                {
                    // Create mode always counts as edit mode. Select mode counts only while a
                    // piece editor exists and reports that it is editing.
                    bool flag = this.mode.inCreateMode();
                    if (this.mode.inSelectMode() && this.pieceEditor != null && this.pieceEditor.isEditing())
                    {
                        flag = true;
                    }
                    return flag;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual bool isBandVisible()
                {
                    // Outside edit mode the selection box is always visible. The move outline
                    // (SHAPE) shows only when the editor has a shape.
                    bool flag = false;
                    if (this.inEditMode())
                    {
                        int editType = this.pieceEditor.getEditType();
                        if (editType == PieceEditorConstants.LINE || editType == PieceEditorConstants.CLICK_LINE || editType == PieceEditorConstants.DOUBLE_LINE || editType == PieceEditorConstants.BOX)
                        {
                            flag = true;
                        }
                        if (editType == PieceEditorConstants.SHAPE)
                        {
                            flag = this.pieceEditor.getMoveShape() != null;
                        }
                    }
                    else
                    {
                        flag = true;
                    }
                    return flag;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual bool isSignificant()
                {
                    int result;
                    // The band counts only if both sides measure more than 2; e.g. a 3 by 2 band
                    // is not significant, while a 3 by 3 band is.
                    if (!(java.lang.Math.abs(this.rectangle.getWidth()) > 2.0) || !(java.lang.Math.abs(this.rectangle.getHeight()) > 2.0))
                    {
                        result = 0;
                    }
                    else
                    {
                        result = 1;
                    }
                    return result != 0;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual bool isZero(java.awt.Point point)
                {
                    int result;
                    // True only when the point equals the anchor in both x and y.
                    if (point.x != this.current.x || point.y != this.current.y)
                    {
                        result = 0;
                    }
                    else
                    {
                        result = 1;
                    }
                    return result != 0;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual String setBandToPoint(java.awt.Point point)
                {
                    return this.setBandToPoint(new Point(point.x, point.y));
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual String setBandToPoint(Point point)
                {
                    // The anchor becomes editStart and the given point editEnd, and the rectangle
                    // starts at the anchor with a signed width and height.
                    this.editStart.x = this.current.x;
                    this.editStart.y = this.current.y;
                    this.editEnd.x = point.x;
                    this.editEnd.y = point.y;
                    this.rectangle.x = this.current.x;
                    this.rectangle.y = this.current.y;
                    this.rectangle.width = point.x - this.current.x;
                    this.rectangle.height = point.y - this.current.y;
                    // A compass direction from the anchor to the point, with y growing downward,
                    // so a negative height is north. If the width or the height is zero, no branch
                    // matches and the empty string comes back.
                    String result = "";
                    if (this.rectangle.width < 0 && this.rectangle.height < 0)
                    {
                        result = "NW";
                    }
                    else
                    {
                        if (this.rectangle.width < 0 && this.rectangle.height > 0)
                        {
                            result = "SW";
                        }
                        else
                        {
                            if (this.rectangle.width > 0 && this.rectangle.height < 0)
                            {
                                result = "NE";
                            }
                            else
                            {
                                if (this.rectangle.width > 0 && this.rectangle.height > 0)
                                {
                                    result = "SE";
                                }
                            }
                        }
                    }
                    // A negative side is flipped and the corner moved to the point; e.g. an anchor
                    // of (10,10) and a point of (4,20) return "SW" and give x 4, y 10, width 6,
                    // height 10.
                    if (this.rectangle.width < 0)
                    {
                        this.rectangle.width = -this.rectangle.width;
                        this.rectangle.x = point.x;
                    }
                    if (this.rectangle.height < 0)
                    {
                        this.rectangle.height = -this.rectangle.height;
                        this.rectangle.y = point.y;
                    }
                    return result;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual void setCurrent(java.awt.Point point)
                {
                    // Stores a new board Point built from the AWT point's coordinates.
                    this.current = new Point(point.x, point.y);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual void setCurrent(Point point)
                {
                    this.current = point;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual void setEditablePiece(Piece editablePiece)
                {
                    // The piece is cast to AbstractPiece, and its editor is fetched here, so the
                    // two fields always change together.
                    this.editablePiece = (AbstractPiece)editablePiece;
                    this.pieceEditor = ((editablePiece != null) ? editablePiece.getEditor() : null);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual void setLineEditPoint(CGraphics graphics, java.awt.Point point)
                {
                    // Moves only the pointer end; the anchor and the rectangle stay as they are.
                    // clear has to run before draw, because draw does nothing while rendered is
                    // true.
                    this.editEnd.x = point.x;
                    this.editEnd.y = point.y;
                    this.on = true;
                    this.clear(graphics);
                    this.draw(graphics);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual void setLineEditPoint(CGraphics graphics, Point point)
                {
                    // Same steps as the java.awt.Point overload, taking the board Point directly.
                    this.editEnd.x = point.x;
                    this.editEnd.y = point.y;
                    this.on = true;
                    this.clear(graphics);
                    this.draw(graphics);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual void switchOff()
                {
                    // Only stops later draws; a figure already on screen stays until clear runs.
                    this.on = false;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                [JavaFlags(32)]
                public virtual void switchOn(CGraphics graphics)
                {
                    // clear runs first so that rendered is false and draw repaints the band from
                    // the current values.
                    this.on = true;
                    this.clear(graphics);
                    this.draw(graphics);
                }
                [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
                [JavaFlags(4227077)]
                public virtual Object MemberwiseClone()
                {
                    ObjectImpl.clone(this);
                    return base.MemberwiseClone();
                }
                [JavaFlags(4227073)]
                public override String ToString()
                {
                    return ObjectImpl.jloToString(this);
                }
            }
        }
    }
}
