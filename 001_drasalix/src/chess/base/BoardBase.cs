namespace drasalix.chess.@base{public class BoardBase
{private Board board=null;private bool hitBoard=false;private BoardLayerSet layers=new BoardLayerSet();
/// <summary>
/// Listeners are told of events in the order they registered. The inform methods walk this vector
/// without taking the lock.
/// </summary>
private java.util.Vector listeners=new java.util.Vector();
/// <summary>
/// Counts nested suspendInformingListeners calls. informListeners decrements it and restarts the
/// listeners only when it reaches zero. It is clamped so extra informListeners calls never leave it
/// negative.
/// </summary>
private volatile int suspendListenersCount=0;
/// <summary>
/// The selection is kept in step by informSelect and informDeselect rather than by the selecting
/// methods themselves.
/// </summary>
private PieceSet selection=new PieceSet();private bool relayered=false;
/// <summary>
/// Both areas start as a 500 by 500 rectangle at -100,-100 until they are set or calculated. A
/// yDirection of 0 means y grows downward, and any other value means it grows upward.
/// </summary>
private bool staticLayersPresent=false;private int yDirection=0;private drasalix.chess.geom.Rectangle2D areaOfInterest=new drasalix.chess.geom.Rectangle2D.Float(-100f,-100f,500f,500f);private drasalix.chess.geom.Rectangle2D boardArea=new drasalix.chess.geom.Rectangle2D.Float(-100f,-100f,500f,500f);private bool disposed=false;public BoardBase(Board board){this.board=board;}public virtual bool getHit(){return hitBoard;}public virtual void setHit(bool hitBoard){this.hitBoard=hitBoard;}/// <summary>
///     Add a layer to the collection of layers.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="layer">Layer to draw on top of.</param>
/// <param name="leaf">
///     Name of the leaf node the layer is grouped under.
/// </param>
/// <returns>The node where you can find this layer after it's added.</returns>

public virtual drasalix.chess.tree.TreeNode addLayer(BoardLayer layer,string leaf){lock(this){return layers.addLayer(layer,leaf);}}/// <summary>
///     Registers BoardListeners to be informed about events.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="listener">Object receiving events.</param>

public virtual void addListener(BoardListener listener){lock(this){listeners.addElement(listener);}}/// <summary>
///  Add the Topmost Piece at this point as Selected if not already selected.
/// 	Also add any other small ones that are at that location within the same layer(the assumption here is that they overlay each other).
///  Apply Click() to all.
/// </summary>
/// <param name="point"> Location to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>

public virtual void addSelectAndClickTopPieceAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform){suspendInformingListeners();Piece piece=getTopSelectablePieceAtPoint(point,transform);if(piece!=null){piece.select();piece.click();PieceSet pieces=new PieceSet();piece.getBoardLayer().addSubSelectionAtPoint(pieces,point,piece,transform);for(PieceSetIterator iter=pieces.iterator();iter.hasNext();piece.select()){piece=iter.next();}}informListeners();}/// <summary>
///     Add the Pieces at this Rectangle to be Selected.
/// </summary>
/// <param name="rectangle">Rectangle to check for Pieces.</param>
/// <param name="transform">Transform to be used for hitTesting.</param>

public virtual void addSelectPiecesAtRectangle(drasalix.chess.geom.Rectangle2D rectangle,BoardTransform transform){suspendInformingListeners();PieceSet pieces=getSelectablePiecesAtRectangle(rectangle,transform);if(pieces!=null){for(PieceSetIterator iter=pieces.iterator();iter.hasNext();){Piece piece=iter.next();piece.select();}}informListeners(-1);}/// <summary>
///     Return when all BoardListeners are blocking on a paint.
/// </summary>

public virtual void blockTillPaint(){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardBlockTillPaint();}}/// <summary>
///     Sets AreaOfInterest to the minimum enclosing rectangle of all layers.
/// </summary>

public virtual void calculateAndSetAreaOfInterest(){areaOfInterest=calculateBoundingBox();}public virtual void calculateAndSetBoardArea(double borderExtra){drasalix.chess.geom.Rectangle2D box=calculateBoundingBox();boardArea=new drasalix.chess.geom.Rectangle2D.Float((float)(box.getX()-borderExtra*box.getWidth()),(float)(box.getY()-borderExtra*box.getHeight()),(float)(box.getWidth()+borderExtra*box.getWidth()*2d),(float)(box.getHeight()+borderExtra*box.getHeight()*2d));}/// <summary>
///     Calculate the minimum enclosing rectangle of all layers.
/// </summary>
/// <returns> Minimum enclosing rectangle.
/// </returns>

public virtual drasalix.chess.geom.Rectangle2D calculateBoundingBox(){lock(this){drasalix.chess.geom.Rectangle2D box=new drasalix.chess.geom.Rectangle2D.Float(0f,0f,100f,100f);
// With no layers, or no layer reporting a box, the result stays the default 0,0,100,100. The first
// loop seeds the box from the first non-null layer box so the default never widens the union. The
// clone keeps the layer's own rectangle from being handed out. Example: boxes 0,0,10,10 and
// 5,5,20,20 give 0,0,25,25.
if(layers.size()>0){BoardLayerSetIterator layerIterator=layers.iterator();while(layerIterator.hasNext()){BoardLayer layer=layerIterator.next();drasalix.chess.geom.Rectangle2D aBox=layer.getBoundingBox();if(aBox!=null){box=(drasalix.chess.geom.Rectangle2D)aBox.MemberwiseClone();break;}}layerIterator=layers.iterator();while(layerIterator.hasNext()){BoardLayer layer=layerIterator.next();drasalix.chess.geom.Rectangle2D aBox=layer.getBoundingBox();if(aBox!=null)box=box.createUnion(aBox);}}
// The returned box belongs to the caller. areaOfInterest and boardArea replace theirs instead of
// changing it.
return box;}}/// <summary>
///     Catchup with any updated Pieces in any layer.
/// </summary>

public virtual void catchup(int catchUpWhen){if(catchUpWhen<0)return;
// A negative catchUpWhen skips the catch-up. The rectangle selection methods pass -1, so listeners
// restart but are not told to catch up.
java.util.Iterator iter=listeners.iterator();while(iter.hasNext()){BoardListener listener=(BoardListener)iter.next();listener.boardCatchupNow();}}/// <summary>
///     Clear (to Deselect) all current Selections.
/// </summary>

public virtual void clearSelection(){lock(this){suspendInformingListeners();PieceSet oldSelection=new PieceSet(selection);PieceSetIterator iter=oldSelection.iterator();while(iter.hasNext()){Piece apiece=iter.next();
// The loop walks a copy because informDeselect removes pieces from selection while this runs.
apiece.deselect();}informListeners();}}/// <summary>
///     Dispose this Board Base.
/// </summary>

public virtual void dispose(){lock(this){disposed=true;layers=null;listeners=null;selection=null;}}/// <summary>
///  Do the action for double-clicking on the topmost Piece at this point.
/// </summary>
/// <param name="point"> Location to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>

public virtual void doubleClickTopPieceAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform){Piece piece=getTopSelectablePieceAtPoint(point,transform);if(piece!=null){piece.doubleClick();}}/// <summary>
///     Draw all layers(or dynamic layers).
///     Layers are drawn in order.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="context">Information about what to draw layers onto.</param>
/// <param name="clipRectangle">Rectangle that we are clipping to.</param>
/// <param name="staticLayers">
///     True if we are drawing static layers.
///     False if we drawing dynamic layers.
/// </param>

public virtual void draw(BoardContext context,drasalix.chess.geom.Rectangle2D clipRectangle,bool staticLayers){lock(this){
// drawStatic only names the true case. A static pass returns at once when updateHasStaticLayers
// found no static layers, which relies on that flag being current. A dynamic pass always walks
// every layer in draw order.
bool drawStatic=true;if(staticLayers==drawStatic&&!staticLayersPresent)return;BoardLayerSetIterator layerIterator=layers.iterator();while(layerIterator.hasNext()){BoardLayer layer=layerIterator.next();if(layer!=null&&staticLayers==layer.isStaticLayer()){layer.draw(context,clipRectangle);}}
}}/// <summary>
///     The area in which Pieces are actually placed.
///     The distance between this and BoardArea
///     is the margin.
/// </summary>
/// <returns> The AreaOfInterest.
/// </returns>

public virtual drasalix.chess.geom.Rectangle2D getAreaOfInterest(){return areaOfInterest;}/// <returns> The board.
/// </returns>

public virtual Board getBoard(){return board;}/// <summary>
///     The area the Pieces are allowed to be in.
///     The distance between this and AreaOfInterest
///     is the margin.
/// </summary>
/// <returns> The BoardArea.
/// </returns>

public virtual drasalix.chess.geom.Rectangle2D getBoardArea(){return boardArea;}/// <param name="layerType">Types of layers to return.
/// </param>
/// <returns> The Layers of the given type.
/// </returns>

public virtual java.util.Vector getLayersOfType(int layerType){lock(this){java.util.Vector typeSpecificLayers=new java.util.Vector();BoardLayerSetIterator layerIterator=layers.iterator();while(layerIterator.hasNext()){BoardLayer layer=layerIterator.next();if(layer!=null&&layer.getType()==layerType){typeSpecificLayers.addElement(layer);}}return typeSpecificLayers;}}/// <summary>
///     Public for XML support.
///     It is a bit of a hack that this is public and returns an
///     int(do not know how to support an unsigned long in XML).
///     It isn't perfect as the index in the list may not be the same
///     as this number, but it is close(unless a layer is removed).
/// </summary>
/// <returns> The next layerNumber that would be assigned.
/// </returns>

public virtual int getNextLayerNumber(){lock(this){return layers.size();}}/// <summary>
///     Return a PieceSet of Pieces at this point.
/// </summary>
/// <param name="point"> Location to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>
/// <returns> The Pieces at this location.
/// </returns>

public virtual PieceSet getPiecesAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform){return getPiecesAtPoint(point,transform,false,false,-1);}/// <param name="type">The layer type to include.
/// </param>

public virtual PieceSet getPiecesAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform,int type){return getPiecesAtPoint(point,transform,false,false,type);}/// <summary>
///     Get the Pieces For A Point, gets Selectable only if selectableOnly=true.
/// </summary>
/// <param name="point"> Location to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>
/// <param name="selectableOnly"> If true only return selectable Pieces.
/// </param>
/// <param name="type"> Only return Pieces of these layer types.
/// </param>
/// <returns> The Pieces at this location.
/// </returns>

private PieceSet getPiecesAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform,bool selectableOnly,bool smallOnesAsWell,int type){PieceSet pieces=new PieceSet();lock(this){BoardLayerSetIterator layerIterator=layers.iterator();while(layerIterator.hasNext()){BoardLayer layer=layerIterator.next();if(type<0||type==layer.getType())layer.addPiecesAtPoint(pieces,point,transform,selectableOnly,smallOnesAsWell);}}return pieces;}/// <summary>
///     Return a PieceSet Of Pieces at this point.
/// </summary>
/// <param name="point"> Location to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>

public virtual PieceSet getPiecesAtPointPlusSmallOnes(drasalix.chess.geom.Point2D point,BoardTransform transform){return getPiecesAtPoint(point,transform,false,true,-1);}/// <summary>
///     Return a PieceSet Of Pieces in this Rectangle.
/// </summary>
/// <param name="rectangle"> Rectangle to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>
/// <returns> The Pieces in Rectangle.
/// </returns>

public virtual PieceSet getPiecesAtRectangle(drasalix.chess.geom.Rectangle2D rectangle,BoardTransform transform){return getPiecesAtRectangle(rectangle,transform,false,-1);}/// <param name="type">The layer type to include.
/// </param>

public virtual PieceSet getPiecesAtRectangle(drasalix.chess.geom.Rectangle2D rectangle,BoardTransform transform,int type){return getPiecesAtRectangle(rectangle,transform,false,type);}/// <summary>
///     Get the Pieces For A Rectangle, gets Selectable only if selectableOnly=true.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="rectangle">
///     Rectangle to check for Pieces.
/// </param>
/// <param name="transform">
///     Transform to be used for hitTesting.
/// </param>
/// <param name="selectableOnly">
///     If true only return selectable Pieces.
/// </param>
/// <param name="layerType"> Only return Pieces of these layer types.
/// </param>
/// <returns>
///     The PieceSet at this location.
/// </returns>

private PieceSet getPiecesAtRectangle(drasalix.chess.geom.Rectangle2D rectangle,BoardTransform transform,bool selectableOnly,int layerType){PieceSet pieces=new PieceSet();lock(this){BoardLayerSetIterator layerIterator=layers.iterator();while(layerIterator.hasNext()){BoardLayer layer=layerIterator.next();if(layerType<0||layerType==layer.getType())layer.addPiecesAtRectangle(pieces,rectangle,transform,selectableOnly);}}return pieces;}/// <summary>
///     Return a PieceSet Of Selectable Pieces at this point.
/// </summary>
/// <param name="point"> Location to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>

public virtual PieceSet getSelectablePiecesAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform){return getPiecesAtPoint(point,transform,true,false,-1);}/// <summary>
///     Return a PieceSet Of Selectable Pieces at this point.
/// </summary>
/// <param name="point"> Location to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>

public virtual PieceSet getSelectablePiecesAtPointPlusSmallOnes(drasalix.chess.geom.Point2D point,BoardTransform transform){return getPiecesAtPoint(point,transform,true,true,-1);}/// <summary>
///     Return a PieceSet Of Selectable Pieces in this Rectangle.
/// </summary>
/// <param name="rectangle"> Rectangle to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>

public virtual PieceSet getSelectablePiecesAtRectangle(drasalix.chess.geom.Rectangle2D rectangle,BoardTransform transform){return getPiecesAtRectangle(rectangle,transform,true,-1);}/// <returns> The PieceSet of Pieces that are Selected.
/// </returns>

public virtual PieceSet getSelection(){return selection;}/// <summary>
///     Return the topmost(last drawn) Piece at a point.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="point">Location to check for Pieces.</param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>
/// <returns>
///     The Piece at the location or null if nothing there.
/// </returns>

public virtual Piece getTopPieceAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform){return getTopPieceAtPoint(point,transform,false);}/// <summary>
///     Return the topmost(last drawn) Piece at a point.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="point">Location to check for Pieces.</param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>
/// <param name="selectableOnly"> If true only return selectable Pieces.
/// </param>
/// <returns>The Piece at the location or null if nothing there.
/// </returns>

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
public virtual Piece getTopPieceAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform,bool selectableOnly){BoardLayerSetReverseIterator layerIterator=layers.reverseIterator();while(layerIterator.hasNext()){BoardLayer layer=layerIterator.next();Piece piece=layer.getTopPieceAtPoint(point,transform,selectableOnly);if(piece!=null){return piece;}}return null;}/// <summary>
///     Return the topmost(last drawn) selectable Piece at a point.
/// </summary>
/// <param name="point">Location to check for Pieces.</param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>
/// <returns>
///     The selectable Piece at the location or null if nothing there.
/// </returns>

public virtual Piece getTopSelectablePieceAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform){return getTopPieceAtPoint(point,transform,true);}/// <returns> The direction of the y axis: top to bottom(0) or bottom to top.
/// </returns>

public virtual int getYDirection(){return yDirection;}/// <returns> 
///     YDirection as a multiplier.
/// </returns>

public virtual int getYDirectionMultiplier(){return(yDirection==0)?1:-1;}/// <returns> True if there are any static layers.
/// </returns>

public virtual bool hasStaticLayers(){return staticLayersPresent;}/// <summary>
///     Inform listeners a Piece was added.
/// </summary>
/// <param name="piece">Piece to show.</param>
/// <see cref="BoardListener.boardAddPiece()"/>

public virtual void informAdd(Piece piece){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardAddPiece(piece);}}/// <summary>
///     Inform listeners a group of Pieces was added.
/// </summary>
/// <param name="pieces">List of Pieces to show.</param>
/// <see cref="BoardListener.boardAddPieces()"/>

public virtual void informAdd(PieceSet pieces){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardAddPieces(pieces);}}/// <summary>
///     Inform listeners a Piece was deselected.
/// </summary>
/// <param name="piece">Piece to deselect.</param>
/// <see cref="BoardListener.boardDeselectPiece()"/>

public virtual void informDeselect(Piece piece){selection.remove(piece);for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardDeselectPiece(piece);}}/// <summary>
///     Inform listeners the Pieces were deselected.
/// </summary>
/// <param name="pieces">List of Pieces to deselect.</param>
/// <see cref="BoardListener.boardDeselectPieces()"/>

public virtual void informDeselect(PieceSet pieces){selection.remove(pieces);for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardDeselectPieces(pieces);}}/// <summary>
///     Inform listeners the Piece isn't visible anymore.
/// </summary>
/// <param name="piece">Piece to hide.</param>
/// <see cref="BoardListener.boardHidePiece()"/>

public virtual void informHide(Piece piece){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardHidePiece(piece);}}/// <summary>
///     Inform listeners the Pieces aren't visible anymore.
/// </summary>
/// <param name="pieces">List of Pieces Pieces to hide.</param>
/// <see cref="BoardListener.boardHidePieces()"/>

public virtual void informHide(PieceSet pieces){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardHidePieces(pieces);}}public virtual void informListeners(){informListeners(0);}/// <summary>
///     Informs BoardListeners to update.
/// </summary>
/// <remarks>
///     Will update immediately if called more times than
///     SuspendingListeners.
/// </remarks>

public virtual void informListeners(int catchUpWhen){suspendListenersCount--;if(suspendListenersCount>0)return;if(suspendListenersCount<0)suspendListenersCount=0;java.util.Iterator iter=listeners.iterator();while(iter.hasNext()){BoardListener listener=(BoardListener)iter.next();listener.boardRestartListening();}catchup(catchUpWhen);}/// <summary>
///     Inform listeners a Piece was removed.
/// </summary>
/// <param name="piece">Piece to remove.</param>
/// <see cref="BoardListener.boardRemovePiece()"/>

public virtual void informRemove(Piece piece){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardRemovePiece(piece);}}/// <summary>
///     Inform listeners a group of Pieces was removed.
/// </summary>
/// <param name="pieces">List of Pieces to remove.</param>
/// <see cref="BoardListener.boardRemovePieces()"/>

public virtual void informRemove(PieceSet pieces){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardRemovePieces(pieces);}}/// <summary>
///     Inform listeners a Piece was selected.
/// </summary>
/// <param name="piece">Piece to select.</param>
/// <see cref="BoardListener.boardSelectPiece()"/>

public virtual void informSelect(Piece piece){selection.add(piece);for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardSelectPiece(piece);}}/// <summary>
///     Inform listeners the Pieces were selected.
/// </summary>
/// <param name="pieces">List of Pieces to select.</param>
/// <see cref="BoardListener.boardSelectPieces()"/>

public virtual void informSelect(PieceSet pieces){selection.add(pieces);for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardSelectPieces(pieces);}}/// <summary>
///     Inform listeners a Piece is visible again.
/// </summary>
/// <param name="piece">Piece to show.</param>
/// <see cref="BoardListener.boardShowPiece()"/>

public virtual void informShow(Piece piece){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardShowPiece(piece);}}/// <summary>
///     Inform listeners the Pieces are visible again.
/// </summary>
/// <param name="pieces">List of Pieces to show.</param>
/// <see cref="BoardListener.boardShowPieces()"/>

public virtual void informShow(PieceSet pieces){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardShowPieces(pieces);}}/// <returns> If the y direction = 0, return true, since y=0 is at the top
/// </returns>

public virtual bool isYTopToBottom(){return((yDirection==0)?true:false);}/// <summary>
///     Order/swap two layers such that the first layer is before the second.
/// </summary>
/// <param name="first">First layer.</param>
/// <param name="second">Second layer.</param>

public virtual void orderLayers(BoardLayer first,BoardLayer second){layers.orderLayers(first,second);reconfigure();}/// <summary>
///     Prepend a layer to the list of layers.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="layer">Layer to draw.</param>
/// <param name="leaf">
///     Name of the leaf node the layer is grouped under.
/// </param>
/// <returns>The Node of the added layer.</returns>

public virtual drasalix.chess.tree.TreeNode prependLayer(BoardLayer layer,string leaf){lock(this){return layers.prependLayer(layer,leaf);}}/// <summary>
///     Reconfigure all BoardListeners.
/// </summary>

public virtual void reconfigure(){for(java.util.Iterator iter=listeners.iterator();iter.hasNext();){BoardListener listener=(BoardListener)iter.next();listener.boardReconfigure();}}/// <summary>
///     Stop informing a BoardListener.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="listener">Object to stop informing.</param>

public virtual void removeListener(BoardListener listener){lock(this){listeners.removeElement(listener);}}/// <summary>
///     Remove a Piece.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="piece">Piece to remove.</param>
/// <see cref="BoardLayer.remove()"/>

public virtual void removePiece(Piece piece){lock(this){piece.getBoardLayer().removePiece(piece);}}/// <summary>
/// 	Will remove all Pieces from the Selection, then add the Topmost Piece
/// 	at this point as Selected if not already selected.
/// 	Also add any other small ones that are at that location within the same layer(the assumption here is that they overlay each other).
/// 	Apply Click() to all.
/// </summary>
/// <remarks>
///     Serializes access from any thread by locking.
/// </remarks>
/// <param name="point"> Location to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>

public virtual void selectAndClickTopPieceAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform){lock(this){
// The snapshot holds the selection before the click. Each piece selected here is taken out of it,
// and whatever is left is deselected afterwards. That way a piece that stays selected is never
// deselected and reselected. In the loop the increment clause runs after the body, so each
// sub-selection piece is selected and removed from the snapshot only after piece has been set to
// it. The top piece was already handled before the loop.
suspendInformingListeners();PieceSet oldSelection=new PieceSet(selection);Piece piece=getTopSelectablePieceAtPoint(point,transform);if(piece!=null){piece.select();piece.click();oldSelection.remove(piece);PieceSet pieces=new PieceSet();piece.getBoardLayer().addSubSelectionAtPoint(pieces,point,piece,transform);for(PieceSetIterator iter=pieces.iterator();iter.hasNext();piece.select(),oldSelection.remove(piece)){piece=iter.next();}}PieceSetIterator oldIterator=oldSelection.iterator();while(oldIterator.hasNext()){Piece apiece=oldIterator.next();
// This single informListeners matches the single suspend at the start, so listeners restart once
// with the whole change.
apiece.deselect();}informListeners();
}}/// <summary>
///     Remove all Pieces from the Selection, then 
///     add the Pieces at this Rectangle to be Selected.
/// </summary>
/// <remarks>Serializes access from any thread by locking.</remarks>
/// <param name="rectangle">Rectangle to check for Pieces.</param>
/// <param name="transform">Transform to be used for hitTesting.</param>

public virtual void selectPiecesAtRectangle(drasalix.chess.geom.Rectangle2D rectangle,BoardTransform transform){lock(this){suspendInformingListeners();PieceSet oldSelection=new PieceSet(selection);PieceSet pieces=getSelectablePiecesAtRectangle(rectangle,transform);PieceSetIterator iter=pieces.iterator();while(iter.hasNext()){Piece piece=iter.next();piece.select();oldSelection.remove(piece);}iter=oldSelection.iterator();while(iter.hasNext()){Piece apiece=iter.next();apiece.deselect();}informListeners(-1);}}/// <param name="value">The AreaOfInterest to set.
/// </param>

public virtual void setAreaOfInterest(drasalix.chess.geom.Rectangle2D value){lock(this){areaOfInterest=new drasalix.chess.geom.Rectangle2D.Double(value.getMinX(),value.getMinY(),java.lang.Math.abs(value.getWidth()),java.lang.Math.abs(value.getHeight()));}}/// <param name="value">The BoardArea to set.
/// </param>

public virtual void setBoardArea(drasalix.chess.geom.Rectangle2D value){lock(this){boardArea=value;}}/// <summary>
///     Sets the BoardArea to the AreaOfInterest
///     enlarged by a border on every side.
/// </summary>
/// <param name="borderExtra">Border as a fraction of the AreaOfInterest size.</param>

public virtual void setBoardAreaFromAreaOfInterest(double borderExtra){drasalix.chess.geom.Rectangle2D box=getAreaOfInterest();boardArea=new drasalix.chess.geom.Rectangle2D.Float((float)(box.getX()-borderExtra*box.getWidth()),(float)(box.getY()-borderExtra*box.getHeight()),(float)(box.getWidth()+borderExtra*box.getWidth()*2d),(float)(box.getHeight()+borderExtra*box.getHeight()*2d));}/// <param name="layerNumber">
///     VJ# does not support XML, so this method
///     is given an empty implementation
/// </param>

public virtual void setOrderedLayersNumber(int layerNumber){lock(this){
}}/// <param name="value">The y direction to set.
/// </param>

public virtual void setYDirection(int value){
// Listeners are reconfigured only on a real change, so setting the same direction again costs
// nothing.
if(yDirection!=value){yDirection=value;reconfigure();}}/// <summary>
///     Stop informing the BoardListeners to update,
///     but not until InformListeners re-enables them.
/// </summary>

public virtual void suspendInformingListeners(){suspendListenersCount++;java.util.Iterator iter=listeners.iterator();while(iter.hasNext()){BoardListener listener=(BoardListener)iter.next();listener.boardSuspendListening();}}/// <summary>
///     Swap the position of two layers.
/// </summary>
/// <param name="source">Source layer.</param>
/// <param name="destination">Destination layer.</param>

public virtual void swapLayers(BoardLayer source,BoardLayer destination){layers.swapLayers(source,destination);reconfigure();}/// <summary>
/// 	Toggles Piece Selection for the Topmost Piece at this point.
/// 	Also add any other small ones that are at that location within the same layer(the assumption here is that they overlay each other).
/// 	Apply Click() to all.
/// </summary>
/// <param name="point"> Location to check for Pieces.
/// </param>
/// <param name="transform"> Transform to be used for hitTesting.
/// </param>

public virtual void toggleSelectAndClickTopPieceAtPoint(drasalix.chess.geom.Point2D point,BoardTransform transform){suspendInformingListeners();Piece piece=getTopSelectablePieceAtPoint(point,transform);if(piece!=null){piece.toggleSelect();piece.click();PieceSet pieces=new PieceSet();piece.getBoardLayer().addSubSelectionAtPoint(pieces,point,piece,transform);for(PieceSetIterator iter=pieces.iterator();iter.hasNext();piece.toggleSelect()){piece=iter.next();}}informListeners();}/// <summary>
///     Toggle the Selection for the Pieces at this Rectangle.
/// </summary>
/// <param name="rectangle">Rectangle to check for Pieces.</param>
/// <param name="transform">Transform to be used for hitTesting.</param>

public virtual void toggleSelectPiecesAtRectangle(drasalix.chess.geom.Rectangle2D rectangle,BoardTransform transform){suspendInformingListeners();PieceSet pieces=getSelectablePiecesAtRectangle(rectangle,transform);if(pieces!=null){for(PieceSetIterator iter=pieces.iterator();iter.hasNext();){Piece piece=iter.next();piece.toggleSelect();}}informListeners(-1);}/// <summary>
///     This is used as a an optimization, so that drawing doesn't
///     have to check each layer for being static.
/// </summary>
/// <remarks>
///     Should be called whenever Layers are changed.
/// </remarks>
/// <see cref="hasStaticLayers"/>

public virtual void updateHasStaticLayers(){lock(this){staticLayersPresent=false;BoardLayerSetIterator layerIterator=layers.iterator();while(layerIterator.hasNext()){BoardLayer layer=layerIterator.next();if(layer!=null&&layer.isStaticLayer()){staticLayersPresent=true;break;}}}}}}
