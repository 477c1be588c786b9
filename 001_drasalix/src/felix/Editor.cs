/*
 * Provides a layout editor view: hosted WinForms controls sit inside a resizable, bordered design
 * area, and each component or bar in a helix layout model has a matching piece on one of the
 * board's layers. Edits such as adding, deleting, dragging the border or packing change the helix
 * or the area size and then call updateHelix. updateHelix lays the helix out at width by height,
 * moves the layers and border through updateBorder, rebuilds or refreshes the justify pieces, and
 * then informs board listeners. Each selection change sends the single selected control to the
 * controller and the selected objects to the connection panel. setConnectionPanel must run before
 * any add, updateHelix, getEditSide or selectionChanged call, because all of them use that panel.
 */
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.graphics;
using drasalix.helix;
using drasalix.helix.net;
using drasalix.helix.core;
using java.util;
using System;
using System.Collections;
using System.Windows.Forms;

namespace drasalix.felix {

    public class Editor : CBoardView,EditorInterface,BorderEditorInterface {
    
	/// <summary>
	/// Receives the control of the single selected component as its target, or null, from
	/// selectionChanged.
	/// </summary>
	private FelixController felix;
	private CFrame frame;
	private Board board;
	private Helix helix;
	private HelixBuilder builder;
	/// <summary>
	/// componentLayer holds the ComponentPieces. borderLayer holds the eight BorderPieces.
	/// connectionLayer holds the BarPieces, every rim and side piece, and the JustifyPieces.
	/// </summary>
	private BoardLayer componentLayer,borderLayer,connectionLayer;
	/// <summary>
	/// barPieces and componentPieces track the pieces for the helix's bars and components.
	/// justifyPieces is rebuilt from the helix's justify groups whenever justifyDirty is set.
	/// </summary>
	private Vector barPieces,componentPieces,justifyPieces;
	/// <summary>
	/// Set by refreshJustify and cleared by updateJustify once it has rebuilt the justify pieces.
	/// </summary>
	private bool justifyDirty=false;
	private ConnectionPanel connectionPanel;

	/// <summary>
	/// INSET is the margin from the view's edge to the border. WIDTH and HEIGHT give the starting
	/// size of the design area.
	/// </summary>
	private const int INSET=10,WIDTH=150,HEIGHT=100;
	public const int BORDER_WIDTH=9;
	/// <summary>
	/// editWidth and editHeight hold the area size captured by borderPressed, and the drag deltas
	/// apply to them. width and height are the current area, and they are the size the helix is
	/// laid out at.
	/// </summary>
	private int editWidth,editHeight,width=WIDTH,height=HEIGHT;
	/// <summary>
	/// The -1 values can never equal an inset, so the first updateBorder always installs the layer
	/// translation.
	/// </summary>
	private int insetX=INSET,insetY=INSET,lastInsetX=-1,lastInsetY=-1;

	/// <summary>
	/// These values are compared with BorderPiece.getEdge in borderDragged. Any other value makes
	/// it throw.
	/// </summary>
	private const int EDGE_TOP_LEFT=1,EDGE_TOP_RIGHT=2,EDGE_BOTTOM_LEFT=3,EDGE_BOTTOM_RIGHT=4,
	    EDGE_LEFT=5,EDGE_RIGHT=6,EDGE_TOP=7,EDGE_BOTTOM=8;

	/// <summary>
	/// SIDE_NONE is what the connection panel's getEditSide is compared with in updateHelix.
	/// </summary>
	private const int SIDE_LEFT=0,SIDE_RIGHT=1,SIDE_TOP=2,SIDE_BOTTOM=3,SIDE_NONE=19;
	/// <summary>
	/// INTERNAL_WIDTH and INTERNAL_HEIGHT act as sides for builder.fix and as directions for
	/// internal connections and justify groups.
	/// </summary>
	private const int INTERNAL_WIDTH=6,INTERNAL_HEIGHT=7,JUSTIFY_SPACING=24;

	private BorderPiece topLeftCorner=new BorderPiece(EDGE_TOP_LEFT),
	    topRightCorner=new BorderPiece(EDGE_TOP_RIGHT),
	    bottomLeftCorner=new BorderPiece(EDGE_BOTTOM_LEFT),
	    bottomRightCorner=new BorderPiece(EDGE_BOTTOM_RIGHT),
	    top=new BorderPiece(EDGE_TOP),
	    bottom=new BorderPiece(EDGE_BOTTOM),
	    left=new BorderPiece(EDGE_LEFT),
	    right=new BorderPiece(EDGE_RIGHT);

	/// <summary>
	/// Starting offsets for new components and bars. Each add moves its offset on by INSET, so new
	/// items cascade instead of stacking.
	/// </summary>
	private int componentPlacement=INSET,barPlacement=INSET;

	/// <summary>
	/// Caches of the helix's layout errors. clearErrors drops them after each layout, and the
	/// getters fill them again on demand.
	/// </summary>
	Vector horizontalErrors,verticalErrors;

	public Editor(FelixController felix) {
	    frame=new CFrame();
	    board=new Board();
	    helix=new Helix();
	    componentLayer=new BoardLayer(java.lang.Class.FromType(typeof(LinkedListPieceStore)));
	    barPieces=new Vector();
	    componentPieces=new Vector();
	    justifyPieces=new Vector();
	    borderLayer=new BoardLayer(java.lang.Class.FromType(typeof(LinkedListPieceStore)));
	    connectionLayer=new BoardLayer(java.lang.Class.FromType(typeof(LinkedListPieceStore)));
	    setDoubleBuffering(true);
	    setBackground(Colors.background());
	    this.felix=felix;
	    builder=new HelixBuilder(helix);
	    topLeftCorner.setFelixEditor(this);
	    topRightCorner.setFelixEditor(this);
	    bottomLeftCorner.setFelixEditor(this);
	    bottomRightCorner.setFelixEditor(this);
	    top.setFelixEditor(this);
	    bottom.setFelixEditor(this);
	    left.setFelixEditor(this);
	    right.setFelixEditor(this);
	    // Places the border pieces and installs the layer translation. Unlike updateHelix, this
	    // does not need the connection panel, so it can run here.
	    updateBorder();
	    setTransform(new AffineTransform());
	    enterSelectMode();
	    board.addLayer(componentLayer);
	    board.addLayer(borderLayer);
	    board.addLayer(connectionLayer);
	    borderLayer.addPiece(topLeftCorner);
	    borderLayer.addPiece(topRightCorner);
	    borderLayer.addPiece(bottomLeftCorner);
	    borderLayer.addPiece(bottomRightCorner);
	    borderLayer.addPiece(top);
	    borderLayer.addPiece(bottom);
	    borderLayer.addPiece(left);
	    borderLayer.addPiece(right);
	    setBoard(board);
	    
	}

    public virtual void  addHBar()
	{
	    addBar(HelixBar.HORIZONTAL);
	}

    public virtual void  clearDesignerSelection()
	{
	}

    public virtual void  designerSelectBar(HelixBar bar)
	{
	}

    public virtual void  startTransaction(System.String transactionName, HComponent component)
	{
	}

    public virtual void  endTransaction(HComponent component)
	{
	}

    public virtual void  cancelTransaction(System.String reason)
	{
	}

    public virtual void  startTransaction(System.String transactionName, BarPiece barPiece)
	{
	}

    public virtual void  endTransaction(BarPiece barPiece)
	{
	}

    public virtual void  startAlignerTransaction(System.String transactionName)
	{
	}

    public virtual void  endAlignerTransaction()
	{
	}

    public virtual void  menuClicked(Point point)
	{
	}

    public virtual void  addVBar()
	{
	    addBar(HelixBar.VERTICAL);
	}

	protected override void OnPaint(PaintEventArgs e) {
	    base.OnPaint(e);
	}

    /// <summary>
    /// Listeners stay suspended through the add and the selection change, and are informed at the
    /// end. With the default height of 100, bars go in at distances 10, 20 and so on up to 100, and
    /// then start again at 10.
    /// </summary>
    public virtual void  addBar(int orientation)
	{
	    getBoard().suspendInformingListeners();
	    HelixBar bar=new HelixBar(orientation);
	    bar.setDistance(barPlacement);
	    helix.add(bar);
	    BarPiece piece=createBarPiece(bar);
	    addCreatedBarPiece(piece);
	    updateHelix();
	    barPlacement+=INSET;
	    if(barPlacement>getViewableHeight()) barPlacement=INSET;
	    getBoard().clearSelection();
	    piece.select();
	    getBoard().informListeners();
	}

    public virtual void  addComponent(FComponent component)
	{
	addComponent(component,false);
	}

	/// <summary>
	/// Leaves out the base background fill, so only OnPaint draws the view.
	/// </summary>
	protected override void OnPaintBackground(PaintEventArgs e) { }

	/// <summary>
	/// Under Mono a press over a hosted control, which addComponent disables, comes in that
	/// control's coordinates; it is taken in the editor's, as the moves and the release come.
	/// </summary>
	protected override void OnMouseDown(MouseEventArgs e) {
	    System.Drawing.Point point=PointToClient(MousePosition);
	    // Only the position changes. The button, click count and wheel delta are kept.
	    if(GetChildAtPoint(point)!=null) e=new MouseEventArgs(e.Button,e.Clicks,point.X,point.Y,e.Delta);
	    base.OnMouseDown(e);
	}

    /// <summary>
    /// The design area inside the border. Hosted controls are placed relative to it, by the same
    /// offset that updateBorder translates the component and connection layers by.
    /// </summary>
    public override System.Drawing.Rectangle DisplayRectangle
	{
	    get { return new System.Drawing.Rectangle(insetX+BORDER_WIDTH,insetY+BORDER_WIDTH,width,height); }
	}

    /// <summary>
    /// Listeners are suspended for the whole add and informed once at the end. The control is
    /// hosted first, and then its helix component and piece are created.
    /// </summary>
    public virtual void  addComponent(FComponent component, bool select)
	{
	    getBoard().suspendInformingListeners();
	    try {
		// Gives the component the same origin as DisplayRectangle and the translated layers, which
		// is the inner corner of the border.
		component.setOffset(insetX+BORDER_WIDTH,insetY+BORDER_WIDTH);

		Control comp=component.get();

		comp.Location=new System.Drawing.Point(100,32);

		comp.TabIndex=INSET;
		
		// With the control disabled, it does not handle presses itself, which is why OnMouseDown
		// remaps them.
		comp.Enabled=false;
		Controls.Add(comp);

	    } catch(Exception ex) {
		System.Console.Error.WriteLine(ex);
	    }
	    helix.add(new HelixComponent(component.getHComponent()));
	    ComponentPiece piece=createComponentPiece(component.getHComponent());
	    addCreatedComponentPiece(piece);
	    // Fixes the left and top sides at the current cascade offset. The first component goes at
	    // 10,10, the next at 20,20, and so on.
	    getBuilder().fix(component.get(),SIDE_LEFT,componentPlacement);
	    getBuilder().fix(component.get(),SIDE_TOP,componentPlacement);
	    Dimension minSize=component.getPreferredSize();
	    // A component with a preferred width or height under 2 gets an internal size of 50 on that
	    // axis, so it does not collapse to nothing.
	    if(minSize.width<2) getBuilder().fix(component.get(),INTERNAL_WIDTH,50);
	    if(minSize.height<2) getBuilder().fix(component.get(),INTERNAL_HEIGHT,50);
	    updateHelix();
	    componentPlacement+=INSET;
	    // Wraps to INSET when the offset passes either dimension. With the default 150 by 100
	    // area, the eleventh component goes back to 10.
	    if((componentPlacement>getViewableHeight())||(componentPlacement>getViewableWidth())) componentPlacement=INSET;
	    if(select) {
		getBoard().clearSelection();
		piece.select();
	    }
	    getBoard().informListeners();
	}

    /// <summary>
    /// Each of the four selection overrides lets the board view handle the change first, then
    /// refreshes the controller target and the connection panel through selectionChanged.
    /// </summary>
    public override void  boardDeselectPiece(Piece piece)
	{
	    base.boardDeselectPiece(piece);
	    
	    selectionChanged();
	}

    public override void  boardDeselectPieces(PieceSet pieceSet)
	{
	    base.boardDeselectPieces(pieceSet);
	    selectionChanged();
	}

    public override void  boardSelectPiece(Piece piece)
	{
	    base.boardSelectPiece(piece);

	    selectionChanged();
	}

    public override void  boardSelectPieces(PieceSet pieceSet)
	{
	    base.boardSelectPieces(pieceSet);
	    selectionChanged();
	}

    /// <summary>
    /// Deltas are measured from the size stored by borderPressed. For example, dragging the left
    /// edge right by 20 from the defaults gives width 130 and insetX 30, so the right edge stays at
    /// 160. Moving the left or top edge moves the inset, while right and bottom change only the
    /// size.
    /// </summary>
    public virtual void  borderDragged(BorderPiece piece, int deltaX, int deltaY)
	{
	    switch (piece.getEdge()) {
		case EDGE_TOP_LEFT:
		    width=editWidth-deltaX;
		    height=editHeight-deltaY;
		    insetX=INSET+deltaX;
		    insetY=INSET+deltaY;
		    break;
		case EDGE_TOP_RIGHT:
		    width=editWidth+deltaX;
		    height=editHeight-deltaY;
		    insetY=INSET+deltaY;
		    break;
		case EDGE_BOTTOM_LEFT:
		    width=editWidth-deltaX;
		    height=editHeight+deltaY;
		    insetX=INSET+deltaX;
		    break;
		case EDGE_BOTTOM_RIGHT:
		    width=editWidth+deltaX;
		    height=editHeight+deltaY;
		    break;
		case EDGE_LEFT:
		    width=editWidth-deltaX;
		    insetX=INSET+deltaX;
		    break;
		case EDGE_RIGHT:
		    width=editWidth+deltaX;
		    break;
		case EDGE_TOP:
		    height=editHeight-deltaY;
		    insetY=INSET+deltaY;
		    break;
		case EDGE_BOTTOM:
		    height=editHeight+deltaY;
		    break;
		default:
		    throw new java.lang.RuntimeException("border exception");
	    }
	    updateHelix();
	}

    /// <summary>
    /// Takes the size at the start of a border drag, as the base for every borderDragged delta.
    /// </summary>
    public virtual void  borderPressed()
	{
	    editWidth=width;
	    editHeight=height;
	}

    /// <summary>
    /// Puts the inset back to INSET after a drag from the left or top. updateHelix lays the
    /// controls out again and updateBorder sees that the inset changed and moves the layers back,
    /// so the shrunken area is drawn from the usual corner again.
    /// </summary>
    public virtual void  borderReleased()
	{
	    insetX=INSET;
	    insetY=INSET;
	    updateHelix();
	}

    /// <summary>
    /// Takes every component and bar piece, with its side pieces and hosted controls, off the
    /// board. It then starts over with a new, empty helix and builder. The border pieces and
    /// justify pieces stay, which is why newLayout follows this with refreshJustify.
    /// </summary>
    private void  clearLayout()
	{
	    Iterator i=componentPieces.iterator();
	    while(i.hasNext()) {
		ComponentPiece piece=(ComponentPiece)i.next();
		connectionLayer.removePiece(piece.getRim());
		connectionLayer.removePiece(piece.getLeft());
		connectionLayer.removePiece(piece.getRight());
		connectionLayer.removePiece(piece.getTop());
		connectionLayer.removePiece(piece.getBottom());
		componentLayer.removePiece(piece);
		Controls.Remove(piece.getComponent().get());
	    }
	    componentPieces=new Vector();
	    i=barPieces.iterator();
	    while(i.hasNext()) {
		BarPiece piece=(BarPiece)i.next();
		connectionLayer.removePiece(piece.getLeft());
		connectionLayer.removePiece(piece.getRight());
		connectionLayer.removePiece(piece.getTop());
		connectionLayer.removePiece(piece.getBottom());
		connectionLayer.removePiece(piece);
	    }
	    barPieces=new Vector();
	    helix=new Helix();
	    builder=new HelixBuilder(helix);
	}

    /// <summary>
    /// The box is updated before the side pieces go on the layer. Call this after createBarPiece.
    /// </summary>
    private void  addCreatedBarPiece(BarPiece piece)
	{
	    piece.updateBox();
	    connectionLayer.addPiece(piece.getLeft());
	    connectionLayer.addPiece(piece.getRight());
	    connectionLayer.addPiece(piece.getTop());
	    connectionLayer.addPiece(piece.getBottom());
	}

    /// <summary>
    /// The bar piece goes on connectionLayer, not componentLayer, and into barPieces.
    /// </summary>
    private BarPiece createBarPiece(HelixBar bar)
	{
	    ConnectedObject co=helix.getConnectedObject(bar);
	    BarPiece piece=new BarPiece(co,this);
	    connectionLayer.addPiece(piece);
	    barPieces.add(piece);
	    return piece;
	}

    /// <summary>
    /// Puts the rim and four side pieces of a piece from createComponentPiece onto connectionLayer.
    /// </summary>
    private void  addCreatedComponentPiece(ComponentPiece piece)
	{
	    connectionLayer.addPiece(piece.getRim());
	    connectionLayer.addPiece(piece.getLeft());
	    connectionLayer.addPiece(piece.getRight());
	    connectionLayer.addPiece(piece.getTop());
	    connectionLayer.addPiece(piece.getBottom());
	}

    /// <summary>
    /// Fetches the helix's connected object for the component, so the component must already have
    /// been added to the helix.
    /// </summary>
    private ComponentPiece createComponentPiece(HComponent component)
	{
	    
	    ConnectedObject co=helix.getConnectedObject(component);
	    ComponentPiece piece=new ComponentPiece(co,this);
	    componentLayer.addPiece(piece);
	    componentPieces.add(piece);
	    return piece;
	}

    public virtual void  deleteSelected()
	{
	    // A copy is walked, because removing a piece deselects it, which takes it out of the
	    // board's selection.
	    PieceSet selection=new PieceSet(getBoard().getSelection());
	    PieceSetIterator psi=selection.iterator();
	    while(psi.hasNext()) {
		object piece=psi.next();
		if(piece is ComponentPiece) {
		    ComponentPiece cPiece=(ComponentPiece)piece;
		    connectionLayer.removePiece(cPiece.getRim());
		    connectionLayer.removePiece(cPiece.getLeft());
		    connectionLayer.removePiece(cPiece.getRight());
		    connectionLayer.removePiece(cPiece.getTop());
		    connectionLayer.removePiece(cPiece.getBottom());
		    componentLayer.removePiece(cPiece);
		    Controls.Remove(cPiece.getComponent().get());
		    componentPieces.remove(cPiece);
		    ConnectedObject co=cPiece.getConnectedObject();
		    // After removing the deleted object from a justify group, a group with one member left
		    // is dissolved by also removing that member in the group's direction. For example,
		    // deleting A from the group {A, B} also takes B out. The width group and the height
		    // group are handled separately.
		    JustifyGroup group=co.getInternalConnection(INTERNAL_WIDTH).getJustifyGroup();
		    if(group!=null) {
			helix.removeFromJustifyGroup(co,INTERNAL_WIDTH);
			if(group.size()==1) {
			    ConnectedObject other=group.firstItem();
			    helix.removeFromJustifyGroup(other,group.getDirection());
			}
		    }
		    group=co.getInternalConnection(INTERNAL_HEIGHT).getJustifyGroup();
		    if(group!=null) {
			helix.removeFromJustifyGroup(co,INTERNAL_HEIGHT);
			if(group.size()==1) {
			    ConnectedObject other=group.firstItem();
			    helix.removeFromJustifyGroup(other,group.getDirection());
			}
		    }
		    // The connected object is removed from the helix only after it has left its justify
		    // groups.
		    helix.remove(co);
		    
		} else if(piece is BarPiece) {
		    BarPiece barPiece=(BarPiece)piece;
		    connectionLayer.removePiece(barPiece.getLeft());
		    connectionLayer.removePiece(barPiece.getRight());
		    connectionLayer.removePiece(barPiece.getTop());
		    connectionLayer.removePiece(barPiece.getBottom());
		    connectionLayer.removePiece(barPiece);
		    barPieces.remove(barPiece);
		    helix.remove(barPiece.getConnectedObject());
		}
	    }
	    // Marks the justify pieces for a rebuild, so the next updateJustify drops the pieces of
	    // removed groups.
	    refreshJustify();
	    updateHelix();
	}

    public override Board getBoard()
	{
	    return board;
	}

    public virtual int getViewableWidth()
	{
	    return width;
	}

    public virtual int getViewableHeight()
	{
	    return height;
	}

    public virtual int getLayoutWidth()
	{
	    return width;
	}

    public virtual int getLayoutHeight()
	{
	    return height;
	}

    public virtual int getAdornedWidth()
	{
	    return width;
	}

    public virtual int getAdornedHeight()
	{
	    return height;
	}

    public virtual int getScrollPositionX()
	{
	    return 0;
	}

    public virtual int getScrollPositionY()
	{
	    return 0;
	}

    public virtual int getOuterBorderRight()
	{
	    return width+BORDER_WIDTH;
	}

    public virtual int getOuterBorderBottom()
	{
	    return height+BORDER_WIDTH;
	}

    /// <summary>
    /// Returns whichever border edge on the given axis is nearer to the point. A tie goes to the
    /// right or bottom. For example, with width 150 and x 75, both distances are 75 and the result
    /// is SIDE_RIGHT.
    /// </summary>
    public virtual int getBorderSide(int side, Point point)
	{
	    if(side==SIDE_LEFT||side==SIDE_RIGHT) {
		int distLeft=point.x;
		int distRight=width-point.x;
		if(distLeft<distRight) return SIDE_LEFT;
		else return SIDE_RIGHT;
	    } else {
		int distBottom=height-point.y;
		int distTop=point.y;
		if(distTop<distBottom) return SIDE_TOP;
		else return SIDE_BOTTOM;
	    }
	}

    public virtual void  deselectRootEditor()
	{
	}

    public virtual HelixBuilder getBuilder()
	{
	    return builder;
	}

    /// <summary>
    /// Left and right count as horizontal sides. Bars are matched against this flag in
    /// getClosestPiece.
    /// </summary>
    private static bool isHorizontal(int side)
	{
	    return (side==SIDE_LEFT||side==SIDE_RIGHT)?true:false;
	}

    /// <summary>
    /// Finds the nearest piece, other than exclude, to the point. Component pieces are searched
    /// only when exclude is itself a ComponentPiece. Bars are searched only when their horizontal
    /// flag differs from the side's. The result is null when nothing is found, or when the best
    /// distance is more than the point's distance to either area edge on that axis. For example,
    /// with width 150, x 30 and side left, the best distance must be 30 or less.
    /// </summary>
    public virtual Piece getClosestPiece(Piece exclude, int side, Point point)
	{
	    Piece closest=null;
	    int min=System.Int32.MaxValue;
	    Iterator cPieces=componentPieces.iterator();
	    if(exclude is ComponentPiece)
	    while(cPieces.hasNext()) {
		ComponentPiece component=(ComponentPiece)cPieces.next();
		if(exclude!=component) {
		    int distance=getDistance(component.getBoundingBox(),point);
		    if(distance<min) {
			min=distance;
			closest=component;
		    }
		}
	    }
	    Iterator bPieces=barPieces.iterator();
	    while(bPieces.hasNext()) {
		BarPiece bar=(BarPiece)bPieces.next();
		if(exclude!=bar&&bar.isHorizontal()!=isHorizontal(side)) {
		    int distance=getDistance(bar.getBoundingBox(),point);
		    if(distance<min) {
			min=distance;
			closest=bar;
		    }
		}
	    } 
	    if(isHorizontal(side)) {
		if(min>point.x||min>width-point.x) return null;
	    } else {
		if(min>height-point.y||min>point.y) return null;
	    }
	    return closest;
	}


    /// <summary>
    /// Takes the shortest distance from the point to the rectangle's four edges as segments,
    /// truncated to an int. A point inside the rectangle gets the distance to its nearest edge, not
    /// 0.
    /// </summary>
    public virtual int getDistance(Rectangle2D rectangle, Point point)
	{
		Line2D line=new Line2D.Double(rectangle.getX(),rectangle.getY(),rectangle.getX(),rectangle.getY()+rectangle.getHeight());
		double dist=line.ptSegDist(point);
		line=new Line2D.Double(rectangle.getX(),rectangle.getY(),rectangle.getX()+rectangle.getWidth(),rectangle.getY());
		dist=System.Math.Min(dist,line.ptSegDist(point));
		line=new Line2D.Double(rectangle.getX(),rectangle.getY()+rectangle.getHeight(),rectangle.getX()+rectangle.getWidth(),rectangle.getY()+rectangle.getHeight());
		dist=System.Math.Min(dist,line.ptSegDist(point));
		line=new Line2D.Double(rectangle.getX()+rectangle.getWidth(),rectangle.getY(),rectangle.getX()+rectangle.getWidth(),rectangle.getY()+rectangle.getHeight());
		dist=System.Math.Min(dist,line.ptSegDist(point));
		return (int)dist;
	}

    public virtual int getEditSide()
	{
	    return connectionPanel.getEditSide();
	}

	 public virtual Helix getHelix()
	{
	    return helix;
	}

    /// <summary>
    /// When pieces overlap, the last one in the list that contains the point wins. The result is
    /// null if none contains it.
    /// </summary>
    public virtual ComponentPiece getTopPiece(Point point)
	{
	    ComponentPiece topPiece=null;
	    Iterator i=componentPieces.iterator();
	    while(i.hasNext()) {
		ComponentPiece piece=(ComponentPiece)i.next();
		if(piece.getBoundingBox().contains(point)) topPiece=piece;
	    }
	    return topPiece;
	}

    /// <summary>
    /// Matches by reference and returns null when no piece holds the bar.
    /// </summary>
    public virtual BarPiece getBarPiece(HelixBar bar)
	{
	    Iterator i=barPieces.iterator();
	    while(i.hasNext()) {
		BarPiece piece=(BarPiece)i.next();
		if(piece.getBar()==bar) return piece;
	    }
	    return null;
	}



    public virtual void  load(System.String filename)
	{
	}

    /// <summary>
    /// Clears the layout and lays out the empty helix under a single listener notification.
    /// </summary>
    public virtual void  newLayout()
	{
	    getBoard().suspendInformingListeners();
	    clearLayout();
	    refreshJustify();
	    updateHelix();
	    getBoard().informListeners();
	}

    /// <summary>
    /// Sizes the area to the helix's preferred size, but never larger than the view's own width and
    /// height.
    /// </summary>
    public virtual void  pack()
	{
	    System.Drawing.Size size=helix.getPreferredSize();
	    width=System.Math.Min(size.Width,getWidth());
	    height=System.Math.Min(size.Height,getHeight());
	    updateHelix();
	}

    public virtual void  refreshJustify()
	{
	    justifyDirty=true;
	}

    public virtual void  save(System.String filename)
	{
	}

    /// <summary>
    /// Sets the controller's target only when exactly one component piece is selected. Bars do not
    /// count towards that. The justify pieces are shown only for groups that a selected component
    /// belongs to.
    /// </summary>
    public virtual void  selectionChanged()
	{
	Vector list=new Vector();
	    PieceSet selection=getBoard().getSelection();
	    int count=0;
	    ComponentPiece last=null;
	    PieceSetIterator i=selection.iterator();
	    while(i.hasNext()) {
		object item=i.next();
		if(item is ComponentPiece) {
		    count++;
		    if(last==null) last=(ComponentPiece)item;
		}
	    }
	    // Here count is 1, so last is the one selected component piece.
	    if(count==1) {
		object target=last.getComponent().get();
		felix.setTarget(target);
		
	    } else felix.setTarget(null);
	    
	    java.util.HashSet jgSet=new java.util.HashSet();
	    i=selection.iterator();
	    while(i.hasNext()) {
		object item=i.next();
		if(item is ComponentPiece) {
		    ComponentPiece comp=(ComponentPiece)item;
		    ConnectedObject co=comp.getConnectedObject();
		    list.add(co);
		    // A component outside any justify group adds null to the set, and no justify piece
		    // matches that.
		    jgSet.add(co.getInternalConnection(INTERNAL_WIDTH).getJustifyGroup());
		    jgSet.add(co.getInternalConnection(INTERNAL_HEIGHT).getJustifyGroup());
		} else if(item is BarPiece) {
		    BarPiece bar=(BarPiece)item;
		    ConnectedObject co=bar.getConnectedObject();
		    list.add(co);
		}
	    }
	    connectionPanel.setEditingObjects(list);
	    Iterator ji=justifyPieces.iterator();
	    while(ji.hasNext()) {
		JustifyPiece piece=(JustifyPiece)ji.next();
		if(jgSet.contains(piece.getJustifyGroup())) piece.show();
		else ((AbstractPiece)piece).hide();
	    }
     
	}

    public virtual void  selectSide(ComponentPiece piece, int side)
	{
	    connectionPanel.selectSide(piece.getConnectedObject(),side);
	}

    public virtual void  sideClicked(BarPiece piece, int side, Point point)
	{
	}

    public virtual void  sideClicked(ComponentPiece piece, int side, Point point)
	{
	}

    public virtual void  justifyGroupClicked(JustifyGroup group, Point point)
	{
	}

    public virtual void  selectSide(BarPiece piece, int side)
	{
	    connectionPanel.selectSide(piece.getConnectedObject(), side);
	}

    public virtual void  setConnectionPanel(ConnectionPanel connectionPanel)
	{
	    this.connectionPanel=connectionPanel;
	}

    /// <summary>
    /// The layer translation is replaced only when the inset has changed. With the defaults it is
    /// 19,19. The corners are 18 by 18 boxes. The top bar starts at insetX+20 with length width-22,
    /// which is 30 and 128 for the defaults. Every component and bar box is updated last.
    /// </summary>
    public virtual void  updateBorder()
	{
	    if((lastInsetX!=insetX)||(lastInsetY!=insetY)) {
		AffineTransform transform=new AffineTransform();
		transform.translate(insetX+BORDER_WIDTH,insetY+BORDER_WIDTH);
		componentLayer.setAdditionalTransform(new BoardTransform(transform));
		connectionLayer.setAdditionalTransform(new BoardTransform(transform));
		lastInsetX=insetX;
		lastInsetY=insetY;
	    }
	    int d=BORDER_WIDTH<<1;
	    topLeftCorner.setBox(insetX,insetY,d,d);
	    topRightCorner.setBox(insetX+width,insetY,d,d);
	    bottomLeftCorner.setBox(insetX,insetY+height,d,d);
	    bottomRightCorner.setBox(insetX+width,insetY+height,d,d);
	    top.setBox(insetX+d+2,insetY,width-d-4,BORDER_WIDTH);
	    bottom.setBox(insetX+d+2,insetY+height+BORDER_WIDTH,width-d-4,BORDER_WIDTH);
	    left.setBox(insetX,insetY+d+2,BORDER_WIDTH,height-d-4);
	    right.setBox(insetX+width+BORDER_WIDTH,insetY+d+2,BORDER_WIDTH,height-d-4);
	    Iterator cPieces=componentPieces.iterator();
	    while(cPieces.hasNext()){
		ComponentPiece component=(ComponentPiece)cPieces.next();
		component.updateBox();
	    }
	    Iterator bPieces=barPieces.iterator();
	    while(bPieces.hasNext()){
		BarPiece bar=(BarPiece)bPieces.next();
		bar.updateBox();
	    }
	}

    public virtual void  updateConnectionDisplay()
	{
	    connectionPanel.updateConnectionDisplay();
	}

    public virtual void  newJustifyGroup(HComponent component1, HComponent component2, int direction)
	{
	    // Puts the two components in a new group and justifies it with a spacing of 24 in the
	    // given direction.
	    HelixGroup group=new HelixGroup(getHelix());
	    group.add(component1);
	    group.add(component2);
	    group.justify(JUSTIFY_SPACING,direction);
	}

    /// <summary>
    /// Component1 must already belong to a justify group in this direction. Component2 joins it,
    /// and its internal connection then points to the same group.
    /// </summary>
    public virtual void  addToJustifyGroup(HComponent component1, HComponent component2, int direction)
	{
	    InternalConnection ic=getHelix().getInternalConnection(component1,direction);
	    ic.getJustifyGroup().add(getHelix().getConnectedObject(component2));
	    InternalConnection ic2=getHelix().getInternalConnection(component2,direction);
	    ic2.setJustifyGroup(ic.getJustifyGroup());
	}

    public virtual void  removeFromJustifyGroup(HComponent component, int direction, bool keepIfOne)
	{
	    // The group is kept from before the removal, so that it can be checked afterwards.
	    InternalConnection ic=getHelix().getInternalConnection(component,direction);
	    JustifyGroup jGroup=ic.getJustifyGroup();
	    getHelix().removeFromJustifyGroup(getHelix().getConnectedObject(component),direction);
	    // A group left with a single member is dissolved unless keepIfOne is set. It is dissolved
	    // only if the removal really moved component1 out of its group.
	    if(jGroup!=null&&jGroup!=ic.getJustifyGroup()&&jGroup.size()==1&&(!keepIfOne)) {
		ConnectedObject other=jGroup.firstItem();
		getHelix().removeFromJustifyGroup(other,direction);
	    }
	    refreshJustify();
	}

    /// <summary>
    /// First, for each selected piece, copyIfReversible runs on its external piece at the panel's
    /// edit side. Then the helix is laid out at the current area size. The boxes and justify pieces
    /// are updated after the layout, and the error caches are dropped before listeners hear of the
    /// change.
    /// </summary>
    public virtual void  updateHelix()
	{
	getBoard().suspendInformingListeners();
setBackground(Colors.background());
	int side=connectionPanel.getEditSide();
	       if(side!=SIDE_NONE) {
		PieceSet selection=getBoard().getSelection();
		PieceSetIterator psi=selection.iterator();
		while(psi.hasNext()) {
		    object item=psi.next();
		    if(item is ComponentPiece) {
			ComponentPiece comp=(ComponentPiece)item;
			ExternalPiece pe=comp.getExternalPiece(side);
			if(pe!=null) pe.copyIfReversible();
		    } else if(item is BarPiece) {
			BarPiece bar=(BarPiece)item;
			BarExternalPiece pe=bar.getBarExternalPiece(side);
			if(pe!=null) pe.copyIfReversible();
		    }
		}
	    }

	    helix.layout(new System.Drawing.Size(width,height));
	    updateBorder();
	    updateJustify();
	    getBoard().reconfigure();
	    clearErrors();
	    getBoard().informListeners();
	    getBoard().catchupNow();
	}

    private void  clearErrors()
	{
	    horizontalErrors=null;
	    verticalErrors=null;
	}

    /// <summary>
    /// Copies the collection into a new Vector, keeping the enumeration order.
    /// </summary>
    public static Vector toVector(ICollection collection)
	{
	    Vector vector=new Vector();
	    IEnumerator i=collection.GetEnumerator();
	    while(i.MoveNext()) vector.add(i.Current);
	    return vector;
	}

    public virtual Vector getHorizontalErrors()
	{
	    // Read from the helix only once per layout, because every updateHelix variant clears the
	    // cache.
	    if(horizontalErrors==null) horizontalErrors=toVector(helix.getHorizontalErrors());
	    return horizontalErrors;
	}

    public virtual Vector getVerticalErrors()
	{
	    if(verticalErrors==null) verticalErrors=toVector(helix.getVerticalErrors());
	    return verticalErrors;
	}

    /// <summary>
    /// Lays out with the given component held, and does not touch the edit side. Otherwise the
    /// steps match updateHelix().
    /// </summary>
    public virtual void  updateHelix(HComponent component)
	{
	getBoard().suspendInformingListeners();

	    helix.layoutWithHold(new System.Drawing.Size(width,height),component);
	    updateBorder();
	    updateJustify();
	    clearErrors();
	    getBoard().reconfigure();
	    getBoard().informListeners();
	    getBoard().catchupNow();
	}

    /// <summary>
    /// Works like updateHelix(HComponent), but holds a bar during the layout.
    /// </summary>
    public virtual void  updateHelix(HelixBar bar)
	{
	    getBoard().suspendInformingListeners();

	    helix.layoutWithHold(new System.Drawing.Size(width,height),bar);
	    updateBorder();
	    updateJustify();
	    clearErrors();
	    getBoard().reconfigure();
	    getBoard().informListeners();
	    getBoard().catchupNow();
	}

	/// <summary>
	/// When justifyDirty is set, every justify piece is replaced by a new piece for each group the
	/// helix now has. Otherwise the existing pieces only update their geometry.
	/// </summary>
	public virtual void  updateJustify()
	{
	    HelixAccess access=new HelixAccess(helix);
	    if(justifyDirty) {
		Iterator i=justifyPieces.iterator();
		while(i.hasNext()) connectionLayer.removePiece((Piece)i.next());
	 	justifyPieces.clear();
		Iterator j=toVector(access.getJustifyGroups()).iterator();
		while(j.hasNext()) {
		    JustifyGroup group=(JustifyGroup)j.next();
		    JustifyPiece jp=new JustifyPiece(group,this);
		    jp.update();
		    connectionLayer.addPiece(jp);					
		    justifyPieces.add(jp);	
		}
		justifyDirty=false;
	    } else {
		Iterator ji=justifyPieces.iterator();
		while(ji.hasNext()) {
		    JustifyPiece piece=(JustifyPiece)ji.next();
		    piece.update();
		}
	    }


	}

    /// <summary>
    /// Writes the helix with object serialization. Only the layout model is written, not the
    /// pieces on the board, nor the hosted controls.
    /// </summary>
    public virtual void write(System.String filename)
	{
	    java.io.FileOutputStream fos=new java.io.FileOutputStream(filename);
	    // The file stream is closed in finally, even when serialization throws. The flush pushes
	    // the buffered object data out before that.
	    try {
		java.io.ObjectOutputStream oos=new java.io.ObjectOutputStream(fos);
		oos.writeObject(helix);
		oos.flush();
	    } finally {
		fos.close();
	    }
	}

    } // Editor
}
