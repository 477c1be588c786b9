namespace drasalix.chess {
  using System;
  using System.Runtime.CompilerServices;
  using java.lang;
  using drasalix.chess.@base;
  using drasalix.chess.geom;
  using drasalix.chess.graphics;
  using drasalix.chess.tree;
  using java.util;
  /// <summary> A layer with a piecestore and all sorts of auxillary information</summary>
  public class BoardLayer {
    /// <summary> No alignment type.</summary>
    public const sbyte NONE = 0;
    /// <summary> Top left align type.</summary>
    public const sbyte TOP_LEFT = 1;
    /// <summary> Top middle align type.</summary>
    public const sbyte TOP_MIDDLE = 2;
    /// <summary> Top right align type.</summary>
    public const sbyte TOP_RIGHT = 3;
    /// <summary> Bottom left align type.</summary>
    public const sbyte BOTTOM_LEFT = 4;
    /// <summary> Bottom middle align type.</summary>
    public const sbyte BOTTOM_MIDDLE = 5;
    /// <summary> Bottom right align type.</summary>
    public const sbyte BOTTOM_RIGHT = 6;
    private CPopupMenu popupMenu;
    private CColor paint;
    private CFont font;
    private int staticScaling = 0; /* none */
    private BoardTransform additionalTransform;
    private PieceStore pieces = null;
    private SynchronizedPieceSet addQueue = new SynchronizedPieceSet(new PieceSet());
    private BoardBase boardBase;
    private TreeNode treeNode;
    private int layerType;
    private string layerCode;
    private object layerData;
    private BoardLayerContext boardLayerContext;
    private double imageRenderSizeHint = 0;
    private bool zoomable = true;
    private bool pointPieces = false;
    private Point2D deviceUnitsMinimumSize = null;
    private Point2D deviceUnitsMaximumSize = null;
    private java.lang.Double minimumScale = null;
    private Point2D extraDeviceUnits;
    private bool selectable = true;
    private bool hidden = false;
    private bool textHidden = false;
    private bool backgroundHidden = false;
    private bool showBelowMinimumSize = true;
    private BoardLayerSizes sizes = new BoardLayerSizes();
    private bool enableSubSelection = true;
    private bool uniformTextSize = false;
    private int typicalNumberOfCharacters = 10;
    private double widthToFitCharacters = 200000;
    private int bestFontSize = 0;
    private double lastScale = 0;
    private int maximumFontSize = 26;
    private int minimumFontSize = 9;
    /// <summary> A linked list</summary>
    public const int LINKED_LIST_PIECE_STORE = 0;
    private java.lang.Class editorClass = null;
    /// <summary> Create a new boardlayer</summary>
    public BoardLayer() {
      pieces = new QuadTreePieceStore();
      boardBase = null;
      treeNode = null;
    }
    /// <summary> Create a new boardlayer</summary>
    /// <param name="boardBase"> The board it belongs to</param>
    /// <param name="treeNode"> The tree node it belongs to</param>
    public BoardLayer(BoardBase boardBase, TreeNode treeNode) {
      pieces = new QuadTreePieceStore();
      this.boardBase = boardBase;
      this.treeNode = treeNode;
    }
    /// <summary> Create a new boardlayer</summary>
    /// <param name="pieceStore"> The piecestore</param>
    public BoardLayer(PieceStore pieceStore) {
      pieces = pieceStore;
      boardBase = null;
      treeNode = null;
    }
    /// <summary> Create a new boardlayer</summary>
    /// <param name="pieceStoreType"> The type of piecestore to create</param>
    public BoardLayer(java.lang.Class pieceStoreType) {
      try {
        // If the class cannot be instantiated, a quad tree store is used, so pieces is never left
        // unset by this constructor. Other exceptions propagate.
        pieces = (PieceStore) pieceStoreType.newInstance();
      } catch (java.lang.InstantiationException) {
        pieces = new QuadTreePieceStore();
      } catch (java.lang.IllegalAccessException) {
        pieces = new QuadTreePieceStore();
      }
      boardBase = null;
      treeNode = null;
    }
    /*
    * public methods
    */
    /// <summary> Add a piece to this layer</summary>
    public virtual void addPiece(Piece piece) {
      try {
        ((AbstractPiece) piece).setBoardLayer(this);
      } catch (BoardException) {
      }
      this.pieces.add(piece);
      if (boardBase != null) boardBase.informAdd(piece);
      // Sizes are updated incrementally here rather than invalidated. removePiece and
      // reconfigurePiece invalidate instead.
      sizes.updateSizesOnAdd(new PieceSet(piece));
    }
    /// <summary> Add a piece to the layer queue</summary>
    public virtual void addPieceQueued(Piece piece) {
      try {
        ((AbstractPiece) piece).setBoardLayer(this);
      } catch (BoardException) {
      }
      ((AbstractPiece) piece).suspend();
      // A queued piece is stored and suspended at once. It is not counted in sizes and the board
      // is not told about it until releaseAddQueue.
      this.pieces.add(piece);
      addQueue.add(piece);
    }
    /// <summary> Find out whether a point hits a piece, ignores hidden pieces</summary>
    /// <param name="piecesSoFar">pieces that have been added to at other layers/objects</param>
    /// <param name="point">query point</param>
    /// <param name="transform">board transform</param>
    /// <param name="selectableOnly">look at selectable pieces only</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void addPiecesAtPoint(PieceSet piecesSoFar, Point2D point, BoardTransform transform, bool selectableOnly, bool smallOnesAsWell) {
      /* added this as we seem to get notifications that there are selected pieces when they are cut */
      if (isHidden() || (selectableOnly && !selectable)) return;
      ensureSizesUpToDate();
      PieceSetIterator psi = getIterator(null, point, transform, smallOnesAsWell);
      if (psi == null) return;
      // As in getTopPieceAtPoint, the pieces test the point in their own space, before the
      // additional transform.
      if (additionalTransform != null) try {
        point = additionalTransform.inverseTransform(point, (Point2D) null);
      } catch (NoninvertibleTransformException) {
      }
      while (psi.hasNext()) {
        AbstractPiece piece = (AbstractPiece) psi.next();
        if (piece.isVisible() && (!selectableOnly || piece.isSelectable())) {
          Rectangle2D bounds = getDrawBounds(piece, transform);
          // The else binds to the inner doesPointSelect test. Proximity is checked only for points
          // inside the bounds that did not select directly. A point outside the bounds is never
          // tested.
          if (bounds.contains(point)) if (piece.doesPointSelect(point, bounds)) {
            piecesSoFar.add(piece);
            if (enableSubSelection) piece.addSubSelectionAtPoint(piecesSoFar, point, transform);
          } else {
            double p = piece.howCloseIsPoint(point, bounds, transform);
            if (p >= 0) {
              piecesSoFar.add(piece);
              if (enableSubSelection) piece.addSubSelectionAtPoint(piecesSoFar, point, transform);
            }
          }
        }
      }
    }
    /// <summary> Find out which pieces are interesected by a rectangle, ignores hidden pieces</summary>
    /// <param name="piecesSoFar">pieces that have been added to at other layers/objects</param>
    /// <param name="rectangle">query rectangle</param>
    /// <param name="transform">transform</param>
    /// <param name="selectableOnly">look at selectable pieces only</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void addPiecesAtRectangle(PieceSet piecesSoFar, Rectangle2D rectangle, BoardTransform transform, bool selectableOnly) {
      if (isHidden() || (selectableOnly && !selectable)) return;
      ensureSizesUpToDate();
      PieceSetIterator psi = getIterator(rectangle, null, transform, false);
      if (psi == null) return;
      while (psi.hasNext()) {
        AbstractPiece piece = (AbstractPiece) psi.next();
        if (piece.isVisible() && (!selectableOnly || piece.isSelectable())) {
          Rectangle2D bounds = getDrawBoundsWithAdditional(piece, transform);
          // As at a point, only a piece that is found itself offers its sub-parts.
          if (rectangle.intersects(bounds)) if (piece.doesRectangleSelect(rectangle, bounds)) {
            piecesSoFar.add(piece);
            if (enableSubSelection) piece.addSubSelectionAtRectangle(piecesSoFar, rectangle, transform);
          }
        }
      }
    }
    /// <summary> Find out which piece is capable of sub-selection</summary>
    /// <param name="piecesSoFar">The pieces that have been found already</param>
    /// <param name="transform">The transform for the drawing</param>
    /// <param name="point">The point to query</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void addSubSelectionAtPoint(PieceSet piecesSoFar, Point2D point, Piece piece, BoardTransform transform) {
      if ((piece is AbstractPiece) && enableSubSelection) ((AbstractPiece) piece).addSubSelectionAtPoint(piecesSoFar, point, transform);
    }
    /// <summary> Are the pieces the same size all the time or will they change size with different transformations?</summary>
    public virtual bool arePointPieces() {
      return pointPieces;
    }
    /// <summary> Draw this layer</summary>
    /// <param name="context">The context in which to draw it</param>
    /// <param name="clipRectangle">The clip rectangle in which to draw, pieces entirely outside of this will not be rendered</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void draw(BoardContext context, Rectangle2D clipRectangle) {
      if (isHidden()) return;
      ensureSizesUpToDate();
      CPaint oldPaint = context.getPaint();
      BoardTransform oldTransform = context.getBoardTransform();
      PieceSetIterator psi = getIterator(clipRectangle, null, oldTransform, false);
      if (psi == null) return;
      if (this.paint != null) context.setPaint(this.paint);
      if (font != null) context.setFont(font);
      /*
      * Set static size, size to fit text
      */
      if (uniformTextSize && lastScale != oldTransform.getRoughScale()) {
        lastScale = oldTransform.getRoughScale();
        /* figure out the correct size for this transform */
        char[] chars = new char[typicalNumberOfCharacters];
        for (int j = 0; j < typicalNumberOfCharacters;
             j++) chars[j] = 'm';
        string longString = new string(chars);
        CFont currentFont = context.getFont();
        float currentSize = currentFont.getSize();
        CFontMetrics fontMetrics = context.getFontMetrics(currentFont);
        float currentWidth = fontMetrics.stringWidth(longString);
        double desiredWidth = widthToFitCharacters * lastScale;
        double scale = desiredWidth / currentWidth;
        bestFontSize = com.ms.vjsharp.util.Utilities.doubleToInt(currentSize * scale);
        if (bestFontSize < minimumFontSize) bestFontSize = minimumFontSize;
        if (bestFontSize > maximumFontSize) bestFontSize = maximumFontSize;
        currentFont = new CFont(currentFont.getName(), currentFont.getStyle(), (float) bestFontSize);
        context.setFont(currentFont);
      }
      /*
      * Set static size
      */
      if (staticScaling != 0) context.setBoardTransform(new BoardTransform()); else if (additionalTransform != null) {
        BoardTransform mergedTransform = new BoardTransform(oldTransform);
        mergedTransform.concatenate(additionalTransform);
        context.setBoardTransform(mergedTransform);
      }
      /*
      * Draw stuff
      */
      Vector selected = new Vector();
      Vector selectedBounds = new Vector();
      Vector iteratedPieces = new Vector();
      Vector iteratedBounds = new Vector();
      while (psi.hasNext()) {
        AbstractPiece piece = (AbstractPiece) psi.next();
        if (piece.isVisible()) {
          Rectangle2D drawRectangle = getDrawBounds(piece, oldTransform);
          Rectangle2D backgroundRectangle = drawRectangle;
          // Clip testing uses the box after the additional transform, which is where the piece
          // actually lands. The piece itself is drawn with the untransformed box, because the
          // context transform already includes the additional transform. A static layer's context
          // has the identity transform, so its pieces are drawn in device units and the board-unit
          // box is kept for the clip test.
          if (staticScaling == 0 && additionalTransform != null) backgroundRectangle = additionalTransform.transform(drawRectangle);
          if (staticScaling != 0) drawRectangle = getDrawDeviceUnitsBounds(piece.getBoundingBox(), oldTransform);
          if (clipRectangle.intersects(backgroundRectangle)) {
            // Backgrounds are drawn during collection, so every background lies beneath every
            // piece.
            if (isBackgroundShown()) piece.drawBackground(context, drawRectangle);
            iteratedPieces.addElement(piece);
            iteratedBounds.addElement(drawRectangle);
            if (piece.isSelected()) {
              selected.addElement(piece);
              selectedBounds.addElement(drawRectangle);
            }
          }
        }
      }
      // Second pass: piece bodies in iteration order. iteratedBounds is parallel to
      // iteratedPieces, matched by index i.
      java.util.Iterator iter = iteratedPieces.iterator();
      int i = 0;
      while (iter.hasNext()) {
        AbstractPiece piece = (AbstractPiece) iter.next();
        Rectangle2D bounds = (Rectangle2D) iteratedBounds.elementAt(i++);
        piece.draw(context, bounds);
      }
      // Third pass: selection decoration drawn last, so it sits on top of all pieces.
      iter = selected.iterator();
      i = 0;
      while (iter.hasNext()) {
        AbstractPiece piece = (AbstractPiece) iter.next();
        Rectangle2D bounds = (Rectangle2D) selectedBounds.elementAt(i++);
        piece.drawSelected(context, bounds);
      }
      // Paint is restored only if this layer changed it. The transform is always restored.
      if (this.paint != null) context.setPaint(oldPaint);
      context.setBoardTransform(oldTransform);
    }
    /// <summary> Ensure that pieces have some size</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void ensureSizesUpToDate() {
      // Recomputing always starts from a null bounding box. An empty store leaves it null but
      // still marks the sizes as current.
      if (sizes.areSizesUptoDate()) return;
      sizes.setBoundingBoxToNull();
      if (pieces.size() > 0) {
        sizes.ensureSizesUpToDate(new PieceSetIterator(pieces.slowIteratorUnOrdered()));
      }
      sizes.setSizesUptoDate(true);
    }
    /// <summary> Evaluate the types of pieces for notification</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void evaluateTypes() {
      // The layer counts as zoomable only with no size limits, no padding, no point pieces and no
      // static scaling. Then draw bounds are just the stored bounding boxes.
      if (deviceUnitsMinimumSize == null && deviceUnitsMaximumSize == null && extraDeviceUnits == null && !pointPieces && staticScaling == 0) zoomable = true; else zoomable = false;
    }
    /// <summary> Find out the additional transform for this layer</summary>
    /// <returns> The transform or null</returns>
    public virtual BoardTransform getAdditionalTransform() {
      return additionalTransform;
    }
    /// <summary> Find out the best size determined by the eventual font size used at this
    /// 			transform.</summary>
    /// <returns> The maximum size</returns>
    public virtual int getBestMaximumFontSize() {
      // With uniform text size this is the size fitted by the last draw, and 0 before any draw.
      if (uniformTextSize) return bestFontSize;
      return maximumFontSize;
    }
    /// <summary> Find out the best size determined by the eventual font size used at this
    /// 			transform.</summary>
    /// <returns> The minimum size</returns>
    public virtual int getBestMinimumFontSize() {
      if (uniformTextSize) return bestFontSize;
      return minimumFontSize;
    }
    /// <summary> 			Get the board for this layer.</summary>
    /// <returns> The board.</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual BoardBase getBoard() {
      return boardBase;
    }
    /// <summary> The bounding box of the pieces</summary>
    /// <returns> The bounding box or null</returns>
    public virtual Rectangle2D getBoundingBox() {
      ensureSizesUpToDate();
      return sizes.getBoundingBox();
    }
    /// <summary> 			Return the code of this layer.</summary>
    /// <returns> The code of this layer.</returns>
    public virtual string getCode() {
      return layerCode;
    }
    /// <summary> 			Get the editor context.</summary>
    /// <returns> The editor context.</returns>
    public virtual BoardLayerContext getContext() {
      return boardLayerContext;
    }
    /// <summary> Find out the layer data</summary>
    /// <returns> The data</returns>
    public virtual object getData() {
      return layerData;
    }
    /// <summary> Find out the bounds within which we might render a piece at this zoom factor</summary>
    public virtual Rectangle2D getDrawBounds(Piece piece, BoardTransform transform) {
      return getDrawBounds(piece.getBoundingBox(), transform);
    }
    /// <summary> Find out the bounds within which we might render a piece at this zoom factor</summary>
    public virtual Rectangle2D getDrawBounds(Rectangle2D bounds, BoardTransform transform) {
      // A zoomable layer draws at the stored box. Otherwise the box is computed in device units
      // and mapped back to world units. If the transform is not invertible, the input box is
      // returned.
      if (zoomable) return bounds;
      try {
        bounds = transform.inverseTransform(getDrawDeviceUnitsBounds(bounds, transform));
      } catch (NoninvertibleTransformException) {
      }
      return bounds;
    }
    /// <summary> Find out the bounds within which we might render a piece at this zoom factor,
    /// 			including additional transformations that are optionally added to the existing
    /// 			transform</summary>
    public virtual Rectangle2D getDrawBoundsWithAdditional(Piece piece, BoardTransform transform) {
      return getDrawBoundsWithAdditional(piece.getBoundingBox(), transform);
    }
    /// <summary> Find out the bounds within which we might render a piece at this zoom factor</summary>
    public virtual Rectangle2D getDrawBoundsWithAdditional(Rectangle2D bounds, BoardTransform transform) {
      // For a zoomable layer only the additional transform moves the box. In the non-zoomable
      // path, getDrawDeviceUnitsBounds already includes it.
      if (zoomable) {
        if (additionalTransform != null) bounds = additionalTransform.transform(bounds);
        return bounds;
      }
      try {
        bounds = transform.inverseTransform(getDrawDeviceUnitsBounds(bounds, transform));
      } catch (NoninvertibleTransformException) {
      }
      return bounds;
    }
    /// <summary> Find out the bounds within which we might render a piece, in device units</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual Rectangle2D getDrawDeviceUnitsBounds(Rectangle2D bounds, BoardTransform transform) {
      BoardTransform usedTransform = transform;
      // Static scaling uses the identity transform, so the bounds are treated as device units.
      // Otherwise the additional transform is appended to the view transform.
      if (staticScaling != 0) usedTransform = new BoardTransform(); else if (additionalTransform != null) {
        usedTransform = new BoardTransform(transform);
        usedTransform.concatenate(additionalTransform);
      }
      // For point pieces the bounding box width and height are taken as device-unit sizes. The box
      // is centred on the device position of the world top-left corner and does not scale with the
      // transform.
      if (pointPieces) {
        Point2D topLeft = new Point2D.Float((float) bounds.getX(), (float) bounds.getY());
        Point2D deviceUnits = usedTransform.transform(topLeft, new Point2D.Float());
        float w = (float) bounds.getWidth();
        float h = (float) bounds.getHeight();
        if (extraDeviceUnits != null) {
          w = (float) (w + extraDeviceUnits.getX());
          h = (float) (h + extraDeviceUnits.getY());
        }
        return new Rectangle2D.Float((float) (deviceUnits.getX() - w / 2), (float) (deviceUnits.getY() - h / 2), w, h);
      }
      Rectangle2D transformedBounds = usedTransform.transform(bounds);
      /* clip the maximum size */
      if (deviceUnitsMaximumSize != null) {
        double extraHeight = 0;
        double extraWidth = 0;
        // Shrinks an oversized box about its centre. Example: width 120 with a maximum of 100
        // gives extraWidth 20, so x moves by +10 and the width becomes 100.
        if (transformedBounds.getWidth() > deviceUnitsMaximumSize.getX()) extraWidth = transformedBounds.getWidth() - deviceUnitsMaximumSize.getX();
        if (transformedBounds.getHeight() > deviceUnitsMaximumSize.getY()) extraHeight = transformedBounds.getHeight() - deviceUnitsMaximumSize.getY();
        if (extraWidth > 0 || extraHeight > 0) transformedBounds = new Rectangle2D.Double(transformedBounds.getX() + extraWidth / 2, transformedBounds.getY() + extraHeight / 2, transformedBounds.getWidth() - extraWidth, transformedBounds.getHeight() - extraHeight);
      }
      /* clip the minimum size */
      if (deviceUnitsMinimumSize != null) {
        double extraHeight = 0;
        double extraWidth = 0;
        // Grows an undersized box about its centre. Example: width 30 with a minimum of 50 gives
        // extraWidth 20, so x moves by -10. A side that already reaches the minimum keeps its size.
        if (transformedBounds.getWidth() < deviceUnitsMinimumSize.getX()) extraWidth = deviceUnitsMinimumSize.getX() - transformedBounds.getWidth();
        if (transformedBounds.getHeight() < deviceUnitsMinimumSize.getY()) extraHeight = deviceUnitsMinimumSize.getY() - transformedBounds.getHeight();
        if (extraWidth > 0 || extraHeight > 0) transformedBounds = new Rectangle2D.Double(transformedBounds.getX() - extraWidth / 2, transformedBounds.getY() - extraHeight / 2, transformedBounds.getWidth() + extraWidth, transformedBounds.getHeight() + extraHeight);
      }
      // Pads the box by extraDeviceUnits, half on each side. Example: (8, 4) moves x by -4 and y
      // by -2, and adds 8 and 4 to the size. This runs after the min and max clamps, so it can
      // exceed the maximum.
      if (extraDeviceUnits != null) transformedBounds = new Rectangle2D.Double(transformedBounds.getX() - extraDeviceUnits.getX() / 2, transformedBounds.getY() - extraDeviceUnits.getY() / 2, transformedBounds.getWidth() + extraDeviceUnits.getX(), transformedBounds.getHeight() + extraDeviceUnits.getY());
      return transformedBounds;
    }
    /// <summary> Find out the properly transformed point</summary>
    public virtual Point2D getDrawPoint(java.awt.Point point, BoardTransform transform) {
      return getDrawPoint(new drasalix.chess.geom.Point(point.x, point.y), transform);
    }
    /// <summary> Find out the properly transformed point</summary>
    public virtual Point2D getDrawPoint(Point2D point, BoardTransform transform) {
      // Maps a device point back through the additional transform only. The transform argument is
      // not used. If the transform cannot be inverted, the input point is returned.
      if (additionalTransform != null) try {
        point = additionalTransform.inverseTransform(point, new Point2D.Double());
      } catch (NoninvertibleTransformException) {
      }
      return point;
    }
    /// <summary> Get the editorclass</summary>
    public virtual java.lang.Class getEditorClass() {
      return editorClass;
    }
    /// <summary> Find out the font for this layer</summary>
    /// <returns> The font</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual CFont getFont() {
      return font;
    }
    /// <summary> 			Find out size for small piece rendering.</summary>
    /// <returns> The size.</returns>
    public virtual double getImageRenderSizeHint() {
      return imageRenderSizeHint;
    }
    /// <summary> Get an iterator over the pieces that may lie at a rectangle or point</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private PieceSetIterator getIterator(Rectangle2D rectangle, Point2D point, BoardTransform transform, bool smallOnesAsWell) {
      // Static layers store pieces in device units. The query is pushed through the view
      // transform, and the identity is used from then on.
      if (staticScaling != 0) {
        if (rectangle != null) rectangle = transform.transform(rectangle); else {
          Point2D p = new Point2D.Double();
          point = transform.transform(point, p);
        }
        transform = new BoardTransform();
      } else if (additionalTransform != null) try {
        // The additional transform is undone on the query so it matches the coordinate space the
        // pieces are stored in. A non-invertible transform leaves the query as given.
        if (rectangle != null) rectangle = additionalTransform.inverseTransform(rectangle); else {
          Point2D p = new Point2D.Double();
          point = additionalTransform.inverseTransform(point, p);
        }
      } catch (NoninvertibleTransformException) {
      }
      if (!showBelowMinimumSize && deviceUnitsMinimumSize != null && !smallOnesAsWell) {
        // The largest piece is checked first. Example: largest width 10 at scale 2 is 20 device
        // units. With a minimum of 30 nothing can qualify, so null is returned and callers treat
        // that as no pieces.
        if (sizes.getLargestWidth() * java.lang.Math.abs(transform.getScaleX()) < deviceUnitsMinimumSize.getX()) return null;
        if (sizes.getLargestHeight() * java.lang.Math.abs(transform.getScaleY()) < deviceUnitsMinimumSize.getY()) return null;
        // The minimum size is converted to world units for the store. Example: minimum 30 at scale
        // 2 gives 15.
        float minWorldWidthWorldUnits = (float) (deviceUnitsMinimumSize.getX() / java.lang.Math.abs(transform.getScaleX()));
        float minWorldHeightWorldUnits = (float) (deviceUnitsMinimumSize.getY() / java.lang.Math.abs(transform.getScaleY()));
        if (rectangle != null) return new PieceSetIterator(pieces.iterator(rectangle, minWorldWidthWorldUnits, minWorldHeightWorldUnits));
        return new PieceSetIterator(pieces.iterator(point, minWorldWidthWorldUnits, minWorldHeightWorldUnits));
      }
      // Only applies when showBelowMinimumSize is false. Below the minimum rough scale the layer
      // yields no pieces.
      if (!showBelowMinimumSize && minimumScale != null && !smallOnesAsWell && minimumScale.doubleValue() > transform.getRoughScale()) return null;
      if (extraDeviceUnits != null || pointPieces) {
        double extra_x = 0;
        double extra_y = 0;
        if (pointPieces) {
          // Device-unit padding is converted to world units so pieces whose drawn size reaches
          // past their stored box are still found. Example: 8 device units at scale 2 widens the
          // query by 4 on each side.
          extra_x += sizes.getLargestWidth() / java.lang.Math.abs(transform.getScaleX());
          extra_y += sizes.getLargestHeight() / java.lang.Math.abs(transform.getScaleY());
        }
        if (extraDeviceUnits != null) {
          extra_x += extraDeviceUnits.getX() / java.lang.Math.abs(transform.getScaleX());
          extra_y += extraDeviceUnits.getY() / java.lang.Math.abs(transform.getScaleY());
        }
        if (rectangle != null) {
          Rectangle2D boundsWithExtraDeviceUnits = new Rectangle2D.Double(rectangle.getX() - extra_x, rectangle.getY() - extra_y, rectangle.getWidth() + extra_x * 2, rectangle.getHeight() + extra_y * 2);
          return new PieceSetIterator(pieces.iterator(boundsWithExtraDeviceUnits));
        }
        Rectangle2D pointWithExtraDeviceUnits = new Rectangle2D.Double(point.getX() - extra_x, point.getY() - extra_y, extra_x * 2, extra_y * 2);
        return new PieceSetIterator(pieces.iterator(pointWithExtraDeviceUnits));
      }
      if (rectangle != null) return new PieceSetIterator(pieces.iterator(rectangle));
      return new PieceSetIterator(pieces.iterator(point));
    }
    /// <summary> Find out the maximum hint for the size of rendered text</summary>
    /// <returns> The maximum hint for the size</returns>
    public virtual int getMaximumFontSizeHint() {
      return maximumFontSize;
    }
    /// <summary> Find out the minimum hint for the size of rendered text</summary>
    /// <returns> The minimum hint for the size</returns>
    public virtual int getMinimumFontSizeHint() {
      return minimumFontSize;
    }
    /// <summary> Find out the paint for this layer</summary>
    /// <returns> The paint</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual CColor getPaint() {
      return paint;
    }
    /// <summary> Do pieces not scale with zoom?</summary>
    /// <returns> Whether pieces are static scaled or not</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual bool getPointPieces() {
      return pointPieces;
    }
    /// <summary> 			Return the right mouse click popup menu of this layer.</summary>
    /// <returns> The popup menu.</returns>
    public virtual CPopupMenu getPopupMenu() {
      return popupMenu;
    }
    /// <summary> 			Are the pieces staticScaled?</summary>
    /// <returns> The staticScaling.</returns>
    public virtual int getStaticScaling() {
      return staticScaling;
    }
    /// <summary> Get the top piece at a point</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual Piece getTopPieceAtPoint(Point2D point, BoardTransform transform, bool selectableOnly) {
      if (isHidden() || (selectableOnly && !selectable)) return null;
      ensureSizesUpToDate();
      Piece thePiece = null;
      PieceSetIterator psi = getIterator(null, point, transform, false);
      if (psi == null) return null;
      // Starts at -1, meaning no candidate yet. See the sentinel rules further down.
      double lowestDistance = -1;
      // The point is mapped back through the additional transform so it is in the same space as
      // the undecorated draw bounds used below. If the transform cannot be inverted, the point is
      // left unchanged.
      if (additionalTransform != null) try {
        point = additionalTransform.inverseTransform(point, (Point2D) null);
      } catch (NoninvertibleTransformException) {
      }
      while (psi.hasNext()) {
        AbstractPiece piece = (AbstractPiece) psi.next();
        if (piece.isVisible() && (!selectableOnly || piece.isSelectable())) {
          Rectangle2D drawnBounds = getDrawBounds(piece, transform);
          if (drawnBounds.contains(point)) {
            // With static scaling the point and bounds are moved into device units before the
            // piece tests them; the board-unit point stays for the next piece.
            Point2D piecePoint = point;
            if (staticScaling != 0) {
              piecePoint = transform.transform(point, (Point2D) null);
              drawnBounds = transform.transform(drawnBounds);
            }
            if (piece.doesPointSelect(piecePoint, drawnBounds)) {
              thePiece = piece;
              lowestDistance = -2;
            }
            // lowestDistance is a sentinel as well as a distance. -1 means nothing found yet and
            // -2 means a direct hit by doesPointSelect. Anything else is the best howCloseIsPoint
            // result so far. This test lets proximity run only while there has been no direct hit.
            // A later direct hit can still replace the chosen piece.
            if ((lowestDistance < 0 && lowestDistance > -1.5) || lowestDistance > 0) {
              double distance = piece.howCloseIsPoint(piecePoint, drawnBounds, transform);
              if (distance >= 0) if ((lowestDistance < 0) || (distance < lowestDistance)) {
                thePiece = piece;
                lowestDistance = distance;
              }
            }
          }
        }
      }
      return thePiece;
    }
    /// <summary> Return the tree node.</summary>
    /// <returns> The tree node.</returns>
    public virtual TreeNode getTreeNode() {
      return treeNode;
    }
    /// <summary> Return the type</summary>
    /// <returns> The type</returns>
    public virtual int getType() {
      return layerType;
    }
    /// <summary> Hide this layer</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void hide() {
      // Already hidden is a no-op, so reconfigure runs only on a real change.
      if (hidden) return;
      hidden = true;
      reconfigure();
    }
    /// <summary> Hide the background</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void hideBackground() {
      // Notification is suspended so the reconfigure and the flag change reach listeners as a
      // single update.
      suspendInformingListeners();
      backgroundHidden = true;
      reconfigure();
      informListeners();
    }
    /// <summary> Hide the text</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void hideText() {
      suspendInformingListeners();
      textHidden = true;
      reconfigure();
      informListeners();
    }
    /// <summary> Inform the onscreen context that some pieces were deselected
    /// 			Should not be called for piece code only.</summary>
    /// <param name="piece"> The piece.</param>
    public virtual void informDeselect(Piece piece) {
      if (boardBase != null) boardBase.informDeselect(piece);
    }
    /// <summary> Inform the onscreen context that some pieces were hidden.</summary>
    /// <param name="piece"> The piece.</param>
    public virtual void informHide(Piece piece) {
      if (boardBase != null) boardBase.informHide(piece);
    }
    /// <summary> Inform the listeners that something changed.</summary>
    public virtual void informListeners() {
      if (boardBase != null) boardBase.informListeners();
    }
    /// <summary> Inform the onscreen context that some pieces were selected
    /// 			Should not be called for piece code only.</summary>
    /// <param name="piece"> The piece.</param>
    public virtual void informSelect(Piece piece) {
      if (boardBase != null) boardBase.informSelect(piece);
    }
    /// <summary> Inform the onscreen context that some pieces were shown.</summary>
    /// <param name="piece"> The piece.</param>
    public virtual void informShow(Piece piece) {
      if (boardBase != null) boardBase.informShow(piece);
    }
    /// <summary> Is the background hidden?</summary>
    /// <returns> Whether it is hidden.</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual bool isBackgroundHidden() {
      return backgroundHidden;
    }
    /// <summary> Is the background shown?</summary>
    /// <returns> Whether it is shown.</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual bool isBackgroundShown() {
      // XOR with true is plain negation.
      return backgroundHidden ^ true;
    }
    /// <summary> Is this layer hidden</summary>
    /// <returns> Whether this layer is hidden</returns>
    public virtual bool isHidden() {
      return hidden;
    }
    /// <summary> Are pieces selectable?</summary>
    /// <returns> Selectable or not</returns>
    public virtual bool isSelectable() {
      return selectable;
    }
    /// <summary> Determine if this is a static layer</summary>
    public virtual bool isStaticLayer() {
      return (staticScaling != 0);
    }
    /// <summary> Is the text hidden?</summary>
    /// <returns> Whether it is hidden.</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual bool isTextHidden() {
      return textHidden;
    }
    /// <summary> Is the text shown?</summary>
    /// <returns> Whether it is shown.</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual bool isTextShown() {
      return textHidden ^ true;
    }
    /// <summary> Is this layer visible</summary>
    /// <returns> Whether this layer is visible</returns>
    public virtual bool isVisible() {
      return hidden ^ true;
    }
    /// <summary> Can the pieces in this layer be zoomed?</summary>
    /// <returns> whether or not they can be zoomed</returns>
    public virtual bool isZoomable() {
      return zoomable;
    }
    /// <summary> Get an iterator</summary>
    public virtual PieceSetIterator iterator() {
      return new PieceSetIterator(pieces.slowIterator());
    }
    /// <summary> Randomise the storage structure 'a little'</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void randomise() {
      pieces.randomise();
    }
    /// <summary> Reconfigure this user interface as a result of a change</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void reconfigure() {
      if (boardBase != null) boardBase.reconfigure();
    }
    /// <summary> Reconfigure this user interface as a result of a change</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void reconfigurePiece(Piece piece) {
      pieces.reconfigure(piece);
      sizes.invalidate();
    }
    /// <summary> Release all pieces in the add queue</summary>
    public virtual void releaseAddQueue() {
      // The queue is swapped for a fresh set in one step, so pieces queued during the release go
      // into the next batch. Each piece is released before one batched informAdd and size update.
      PieceSet addQueue = this.addQueue.setObjectSet(new PieceSet());
      PieceSetIterator iter = addQueue.iterator();
      while (iter.hasNext()) {
        AbstractPiece piece = (AbstractPiece) iter.next();
        piece.release();
      }
      if (boardBase != null) boardBase.informAdd(addQueue);
      sizes.updateSizesOnAdd(addQueue);
    }
    /// <summary> Remove a piece from this layer</summary>
    public virtual void removePiece(Piece piece) {
      // Deselection happens while the piece still belongs to this layer. The layer link is cleared
      // only after the board has been told of the removal.
      piece.deselect();
      pieces.remove(piece);
      if (boardBase != null) boardBase.informRemove(piece);
      sizes.invalidate();
      try {
        ((AbstractPiece) piece).setBoardLayer((BoardLayer) null);
      } catch (BoardException) {
      }
    }
    /// <summary> Set the additional board transform</summary>
    /// <param name="transform">The additional transform</param>
    public virtual void setAdditionalTransform(BoardTransform transform) {
      /* do not use equals here, just identity */
      if (this.additionalTransform != transform || (this.additionalTransform != null && !this.additionalTransform.Equals(transform))) {
        this.additionalTransform = transform;
        reconfigure();
      }
    }
    /// <summary> Set the board and tree node for which this layer represents a part</summary>
    /// <param name="boardBase">The board of which this layer is a part</param>
    /// <param name="treeNode">The tree node of which this layer is a part</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setBoard(BoardBase boardBase, TreeNode treeNode) {
      this.boardBase = boardBase;
      this.treeNode = treeNode;
      /* Update the static layers info */
      if (boardBase != null) boardBase.updateHasStaticLayers();
    }
    /// <summary> Set the code.</summary>
    public virtual void setCode(string value) {
      layerCode = value;
    }
    /// <summary> 			Set the editor context.</summary>
    public virtual void setContext(BoardLayerContext value) {
      boardLayerContext = value;
    }
    /// <summary> Set the layer data</summary>
    /// <param name="value">The data</param>
    public virtual void setData(object value) {
      layerData = value;
    }
    /// <summary> Set the maximum size in device units</summary>
    /// <param name="maximumSize">The maximum size in device units</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setDeviceUnitsMaximumSize(double maximumSize) {
      deviceUnitsMaximumSize = new Point2D.Double(maximumSize, maximumSize);
      evaluateTypes();
    }
    /// <summary> Set the maximum size in device units</summary>
    /// <param name="size">The maximum size in device units</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setDeviceUnitsMaximumSize(Point2D size) {
      deviceUnitsMaximumSize = size;
      evaluateTypes();
    }
    /// <summary> Set the minimum size in device units</summary>
    /// <param name="minimumSize">The minimum size in device units</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setDeviceUnitsMinimumSize(double minimumSize) {
      deviceUnitsMinimumSize = new Point2D.Double(minimumSize, minimumSize);
      evaluateTypes();
    }
    /// <summary> Set the minimum size in device units</summary>
    /// <param name="size">The minimum size in device units</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setDeviceUnitsMinimumSize(Point2D size) {
      deviceUnitsMinimumSize = size;
      evaluateTypes();
    }
    /// <summary> Set the editorclass</summary>
    public virtual void setEditorClass(java.lang.Class editorClass) {
      this.editorClass = editorClass;
    }
    /// <summary> Set extra allocated device units, yields surrounding zone that is not rendered on.</summary>
    /// <param name="value">The extra allocated device units.</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setExtraDeviceUnits(Point2D value) {
      extraDeviceUnits = value;
      evaluateTypes();
    }
    /// <summary> Set the font for this layer</summary>
    /// <param name="value">The font</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setFont(CFont value) {
      /* do not use equals here, just identity */
      if (this.font != value || (this.font != null && !this.font.Equals(value))) {
        this.font = value;
        reconfigure();
      }
    }
    /// <summary> 			Set the size for small piece rendering.</summary>
    /// <param name="value"> The size.</param>
    public virtual void setImageRenderSizeHint(double value) {
      imageRenderSizeHint = value;
    }
    /// <summary> Set maximum size likely needed to do some rendering.</summary>
    public virtual void setMaximumFontSizeHint(int value) {
      maximumFontSize = value;
    }
    /// <summary> Set minimum size likely needed to do some rendering.</summary>
    public virtual void setMinimumFontSizeHint(int value) {
      minimumFontSize = value;
    }
    /// <summary> Set the minimum scale to draw the pieces, set to 0 to always draw the pieces</summary>
    /// <param name="scale">The minimum scale to draw the pieces</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setMinimumScale(double scale) {
      // Stored as a boxed value. While it is unset (null), no minimum-scale culling happens.
      minimumScale = new java.lang.Double(scale);
    }
    /// <summary> Set the paint for this layer</summary>
    /// <param name="value">The paint</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setPaint(CColor value) {
      /* do not use equals here, just identity */
      if (this.paint != value || (this.paint != null && !this.paint.Equals(value))) {
        this.paint = value;
        reconfigure();
      }
    }
    /// <summary> Set whether or not the pieces are displayed as a point (not zo0mable)</summary>
    /// <param name="value">Whether to display as a point</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setPointPieces(bool value) {
      pointPieces = value;
      evaluateTypes();
    }
    /// <summary> 			Set the right mouse click popupmenu for this layer.</summary>
    /// <param name="popupMenu"> The popup menu.</param>
    public virtual void setPopupMenu(CPopupMenu popupMenu) {
      this.popupMenu = popupMenu;
    }
    /// <summary> Set this layer to be selectable or not</summary>
    /// <param name="isSelectable">Whether this layer should be selectable</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setSelectable(bool isSelectable) {
      suspendInformingListeners();
      // Pieces are deselected before selectable is cleared. Listener notification is suspended and
      // sent once at the end.
      if (!isSelectable) pieces.operateOnAll(new DeselectOperation());
      selectable = isSelectable;
      informListeners();
    }
    /// <summary> Show pieces smaller than the minimum size</summary>
    /// <param name="value">Whether to show them</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setShowBelowMinimumSize(bool value) {
      showBelowMinimumSize = value;
    }
    /// <summary> 			Set if the pieces should be statically scaled.</summary>
    /// <param name="value"> Whether they should.</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setStaticScaling(int value) {
      // Changing static scaling changes zoomability, so types are re-evaluated, and the board's
      // record of static layers is refreshed.
      if (this.staticScaling != value) {
        this.staticScaling = value;
        evaluateTypes();
        reconfigure();
        if (boardBase != null) boardBase.updateHasStaticLayers();
      }
    }
    /// <summary> This method has been promoted to public so that the board can call it from another
    /// package</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setTreeNode(TreeNode value) {
      treeNode = value;
    }
    /// <summary> Set the type</summary>
    /// <param name="layerType">The type</param>
    public virtual void setType(int layerType) {
      this.layerType = layerType;
    }
    /// <summary> Set the typical number of characters the text should fit</summary>
    /// <param name="value">The number of characters</param>
    public virtual void setTypicalNumberOfCharacters(int value) {
      typicalNumberOfCharacters = value;
      // Setting either fit parameter switches on uniform text sizing in draw.
      uniformTextSize = true;
    }
    /// <summary> Set the width of the widest string</summary>
    /// <param name="value">The width</param>
    public virtual void setWidthToFitCharacters(int value) {
      widthToFitCharacters = value;
      uniformTextSize = true;
    }
    /// <summary> Show this layer</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void show() {
      if (!hidden) return;
      hidden = false;
      reconfigure();
    }
    /// <summary> Show all the pieces in this layer</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void showAllPieces() {
      suspendInformingListeners();
      pieces.operateOnAll(new ShowOperation());
      informListeners();
    }
    /// <summary> Show the background</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void showBackground() {
      suspendInformingListeners();
      backgroundHidden = false;
      reconfigure();
      informListeners();
    }
    /// <summary> Show the text</summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void showText() {
      suspendInformingListeners();
      textHidden = false;
      reconfigure();
      informListeners();
    }
    /// <summary> Suspend all informing of listeners (can be restored with informListeners)</summary>
    public virtual void suspendInformingListeners() {
      if (boardBase != null) boardBase.suspendInformingListeners();
    }
    /// <summary> 			Make a shallow copy of this board layer.</summary>
    /// <returns> The clone of this board layer.</returns>
    public new virtual object MemberwiseClone() {
      com.ms.vjsharp.lang.ObjectImpl.clone(this);
      return base.MemberwiseClone();
    }
    /// <summary> Return a string equivalent of this object, for debugging</summary>
    public override string ToString() {
      return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
    }
    /// <summary> Deselects each piece it is applied to</summary>
    public class DeselectOperation : PieceStoreOperation {
      public override void operate(Piece piece) {
        piece.deselect();
      }
    }
    /// <summary> Shows each piece it is applied to</summary>
    public class ShowOperation : PieceStoreOperation {
      public override void operate(Piece piece) {
        piece.show();
      }
    }
  }
}
