/*
 * Wraps one designer component as a draggable board piece, with a rim piece and four side pieces
 * built around it. Drag and box edits go through dragBox, dragToLocation and setLocation. Each of
 * these writes the new geometry to the HComponent, then asks the editor to update the helix and
 * the connection display. Most multi-step changes are wrapped in suspendInformingListeners and
 * informListeners on the board or layer, so listeners hear once per change. When the width or
 * height internal connection belongs to a justify group, the piece's box and its drawing cover the
 * justified extent rather than the bare component rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;
using drasalix.helix;
using drasalix.helix.net;
using drasalix.helix.core;

using javax.swing;
using javax.swing.@event;

using java.util;
using java.awt;
using java.awt.@event;
using java.beans;

namespace drasalix.felix
{



	/// <summary>
	/// This is a piece that represents the component being dragged.
	/// </summary>
	public class ComponentPiece : AbstractPiece
	{
		/// <summary>
		/// Side codes 0 to 3 pick the external pieces, 6 and 7 pick the width and height internal
		/// connections, and 20 to 24 are compared with a justify group's type.
		/// </summary>
		private const int SIDE_LEFT = 0;
		private const int SIDE_RIGHT = 1;
		private const int SIDE_TOP = 2;
		private const int SIDE_BOTTOM = 3;
		private const int CONNECTION_WIDTH = 6;
		private const int CONNECTION_HEIGHT = 7;
		private const int JUSTIFY_BOTTOM = 20;
		private const int JUSTIFY_TOP = 21;
		private const int JUSTIFY_RIGHT = 22;
		private const int JUSTIFY_LEFT = 23;
		private const int JUSTIFY_CENTER = 24;

		/// <summary>
		/// Each side piece is hidden and then shown again, so all four end up visible after passing
		/// through their show path.
		/// </summary>
		public virtual void  changedConnectionSelection()
		{
			left.hide();
			left.show();
			right.hide();
			right.show();
			top.hide();
			top.show();
			bottom.hide();
			bottom.show();
		}


		/// <summary>
		/// The hides and the base deselect are batched between suspend and inform. With no board
		/// layer, the changes happen without any notification.
		/// </summary>
		public override void  deselect()
		{
			if (getBoardLayer() != null)
				getBoardLayer().suspendInformingListeners();
			rim.hide();
			left.hide();
			right.hide();
			bottom.hide();
			top.hide();
			base.deselect();
			if (getBoardLayer() != null)
				getBoardLayer().informListeners();
		}

		/// <summary>
		/// Its getObject().getObject() must be an HComponent, or the cast in the constructor
		/// throws.
		/// </summary>
		private ConnectedObject connectedObject;
		private HComponent component;
		private EditorInterface felixEditor = null;
		private ComponentEditor componentEditor = null;
		private RimPiece rim = null;
		private ExternalPiece left = null;
		private ExternalPiece right = null;
		private ExternalPiece top = null;
		private ExternalPiece bottom = null;
		private int insetX;
		private int insetY;
		/// <summary>
		/// The rim and side pieces are created before setBoundingBox is called, because the
		/// override updates each of them and would hit null fields otherwise.
		/// </summary>
		public ComponentPiece(ConnectedObject connectedObject, EditorInterface felixEditor)
		{
			this.felixEditor = felixEditor;
			this.connectedObject = connectedObject;
			this.component = (HComponent)connectedObject.getObject().getObject();
			rim = new RimPiece(this, felixEditor);
			left = new ExternalPiece(this, SIDE_LEFT, felixEditor);
			right = new ExternalPiece(this, SIDE_RIGHT, felixEditor);
			top = new ExternalPiece(this, SIDE_TOP, felixEditor);
			bottom = new ExternalPiece(this, SIDE_BOTTOM, felixEditor);
			System.Drawing.Point pLoc = component.getLocation();
			System.Drawing.Size pSize = component.getSize();
			setBoundingBox(new Rectangle2D.Double(pLoc.X, pLoc.Y, pSize.Width, pSize.Height));
		}
		/// <summary>
		/// Returns without change when there is no editor or board. Sizes below 1 are raised to 1,
		/// so a drag giving width 0 or -5 stores width 1. The piece box, the component rectangle,
		/// the helix and the connection display are updated in that order inside one suspended
		/// notification.
		/// </summary>
		public virtual void  dragBox(int x, int y, int width, int height)
		{
			if (felixEditor == null || felixEditor.getBoard() == null)
				return ;
			if (width < 1)
				width = 1;
			if (height < 1)
				height = 1;
			felixEditor.getBoard().suspendInformingListeners();
			setBox(x, y, width, height);
			component.setRectFromDesigner(x, y, width, height);
			felixEditor.updateHelix(component);
			felixEditor.updateConnectionDisplay();
			felixEditor.getBoard().informListeners();
		}
		/// <summary>
		/// An axis moves only if a side piece on that axis is fixed-length-only. For example, from
		/// (10,20) with only top fixed, a drag to (50,80) ends at (10,80).
		/// </summary>
		public virtual void  dragToLocation(int x, int y)
		{
			if (felixEditor == null || felixEditor.getBoard() == null)
				return ;
			felixEditor.getBoard().suspendInformingListeners();
			java.awt.Point loc = getLocation();
			if (!(left.getExternal().isFixedLengthOnly() || right.getExternal().isFixedLengthOnly()))
				x = loc.x;
			if (!(top.getExternal().isFixedLengthOnly() || bottom.getExternal().isFixedLengthOnly()))
				y = loc.y;
			setLocation(x, y);
			felixEditor.updateHelix(component);
			felixEditor.updateConnectionDisplay();
			felixEditor.getBoard().informListeners();
		}

		public override void  draw(BoardContext context, drasalix.chess.geom.Rectangle2D bounds)
		{
			// Justify marks are drawn only when the piece is not hit and either internal
			// connection has a justify group. The clip is widened to the viewable area so marks on
			// the box edge are not cut, and it is restored afterwards.
			if (!getHit() && (connectedObject.getInternalConnection(CONNECTION_WIDTH).getJustifyGroup() != null || connectedObject.getInternalConnection(CONNECTION_HEIGHT).getJustifyGroup() != null))
			{
				drasalix.chess.geom.Rectangle clipBounds = context.getClipBounds();
				context.setClipBounds(new drasalix.chess.geom.Rectangle(0, 0, felixEditor.getViewableWidth(), felixEditor.getViewableHeight()));
				int minX = (int)(bounds.getX());
				int minY = (int)(bounds.getY());
				int maxX = (int)(bounds.getX() + bounds.getWidth() - 1.0);
				int maxY = (int)(bounds.getY() + bounds.getHeight() - 1.0);
				/* paint */
				CPaint paint = context.getPaint();
				context.setPaint(Colors.justify());
				// Each corner bracket has 5-pixel arms. Each edge gets a centred tick: for minX=10
				// and maxX=29 the top tick runs from (10+29-5+1)/2=17 to (10+29+5)/2=22.
				int cornerSize = 5;
				GeneralPath path = new GeneralPath();
				path.moveTo(minX, minY + cornerSize);
				path.lineTo(minX, minY);
				path.lineTo(minX + cornerSize, minY);

				path.moveTo(minX, maxY - cornerSize);
				path.lineTo(minX, maxY);
				path.lineTo(minX + cornerSize, maxY);
				path.moveTo(maxX - cornerSize, minY);
				path.lineTo(maxX, minY);
				path.lineTo(maxX, minY + cornerSize);

				path.moveTo(maxX, maxY - cornerSize);
				path.lineTo(maxX, maxY);
				path.lineTo(maxX - cornerSize, maxY);

				path.moveTo(minX, (minY + maxY - cornerSize + 1) / 2);
				path.lineTo(minX, (minY + maxY + cornerSize) / 2);

				path.moveTo(maxX, (minY + maxY - cornerSize + 1) / 2);
				path.lineTo(maxX, (minY + maxY + cornerSize) / 2);

				path.moveTo((minX + maxX - cornerSize + 1) / 2, minY);
				path.lineTo((minX + maxX + cornerSize) / 2, minY);

				path.moveTo((minX + maxX - cornerSize + 1) / 2, maxY);
				path.lineTo((minX + maxX + cornerSize) / 2, maxY);
				context.draw(path);
				context.setPaint(paint);
				context.setClipBounds(clipBounds);
			}
			// The component itself is always drawn at its own location, whether or not the marks
			// were drawn.
			context.drawComponent(component.getLocation().X, component.getLocation().Y, new CComponent(this.component.get()));
		}
		public virtual ExternalPiece getBottom()
		{
			return bottom;
		}
		public virtual CComponent getCComponent()
		{
			return new CComponent(component.get());
		}
		public virtual HComponent getComponent()
		{
			return component;
		}
		public virtual ConnectedObject getConnectedObject()
		{
			return connectedObject;
		}
		/// <summary>
		/// Created on first request and then reused for later calls.
		/// </summary>
		public override PieceEditor getEditor()
		{
			if (componentEditor == null)
				componentEditor = new ComponentEditor(this);
			return componentEditor;
		}
		/// <summary>
		/// Codes outside 0 to 3 return null.
		/// </summary>
		public virtual ExternalPiece getExternalPiece(int side)
		{
			switch (side)
			{

				case SIDE_LEFT: 
					return left;

				case SIDE_RIGHT: 
					return right;

				case SIDE_TOP: 
					return top;

				case SIDE_BOTTOM: 
					return bottom;
				}
			return null;
		}
		public virtual EditorInterface getFelixEditor()
		{
			return felixEditor;
		}
		/// <summary>
		/// Every point reports as selecting this piece.
		/// </summary>
		public override bool doesPointSelect(Point2D point)
		{
			return true;
		}
		public virtual java.awt.Rectangle getJustifiedBox()
		{
			return getJustifiedBox(connectedObject);
		}

		private static java.awt.Rectangle awtRectangle(System.Drawing.Rectangle rectangle)
		{
			return new java.awt.Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}

		/// <summary>
		/// A bar returns its own bounds. A component's box is widened to the connection length
		/// along any axis with a justify group.
		/// </summary>
		public static java.awt.Rectangle getJustifiedBox(ConnectedObject connectedObject)
		{
			if (connectedObject.isBar())
			{
				HelixBar hbar = (HelixBar) connectedObject.getObject();
				return awtRectangle(hbar.getBounds());
			}
			else
			{
				HComponent hcomponent = (HComponent) connectedObject.getObject().getObject();
				int x = hcomponent.getLocation().X;
				int y = hcomponent.getLocation().Y;
				int width = hcomponent.getSize().Width;
				int height = hcomponent.getSize().Height;
				InternalConnection hConnection = connectedObject.getInternalConnection(CONNECTION_WIDTH);
				JustifyGroup jcGroup = hConnection.getJustifyGroup();
				if (jcGroup != null)
				{
					switch (jcGroup.getType())
					{

						// Left justification keeps x. For any unlisted type, x also stays, but the
						// width still becomes the length.
						case JUSTIFY_LEFT: 
							break;

						// Keeps the right edge fixed. For x=100, width=40 and length=100, x
						// becomes 40 and the box spans 40 to 140.
						case JUSTIFY_RIGHT: 
							x -= hConnection.getLength() - width;
							break;

						// Centres the component in the length. The same numbers give x=70,
						// spanning 70 to 170.
						case JUSTIFY_CENTER: 
							x -= (hConnection.getLength() - width) / 2;
							break;

					}
					width = hConnection.getLength();
				}
				hConnection = connectedObject.getInternalConnection(CONNECTION_HEIGHT);
				jcGroup = hConnection.getJustifyGroup();
				if (jcGroup != null)
				{
					switch (jcGroup.getType())
					{

						case JUSTIFY_TOP: 
							break;

						// Keeps the bottom edge fixed, the vertical twin of right justification.
						case JUSTIFY_BOTTOM: 
							y -= hConnection.getLength() - height;
							break;

						case JUSTIFY_CENTER: 
							y -= (hConnection.getLength() - height) / 2;
							break;

					}
					height = hConnection.getLength();
				}
				return new java.awt.Rectangle(x, y, width, height);
			}
		}
		public virtual ExternalPiece getLeft()
		{
			return left;
		}
		public virtual java.awt.Point getLocation()
		{
			return new java.awt.Point(component.getLocation().X, component.getLocation().Y);
		}
		public virtual ExternalPiece getRight()
		{
			return right;
		}
		public virtual RimPiece getRim()
		{
			return rim;
		}
		public virtual java.awt.Dimension getSize()
		{
			return new java.awt.Dimension(component.getSize().Width, component.getSize().Height);
		}
		public override string getStatus()
		{
			return getCComponent().getToolTipText();
		}
		public override string getTip()
		{
			return getCComponent().getToolTipText();
		}
		public virtual ExternalPiece getTop()
		{
			return top;
		}
		/// <summary>
		/// updateBox first makes the selection box the justified box. The rim is deselected before
		/// it is shown, then all four side pieces are shown.
		/// </summary>
		public override void  select()
		{
			if (getBoardLayer() != null)
				getBoardLayer().suspendInformingListeners();
			this.updateBox();
			rim.deselect();
			rim.show();
			left.show();
			right.show();
			bottom.show();
			top.show();
			base.select();
			if (getBoardLayer() != null)
				getBoardLayer().informListeners();
		}
		/// <summary>
		/// The rim and side pieces are updated only after the base has stored the new rectangle.
		/// </summary>
		public override void setBoundingBox(Rectangle2D rectangle)
		{
			if (getBoardLayer() != null)
				getBoardLayer().suspendInformingListeners();
			base.setBoundingBox(rectangle);
			rim.update();
			left.update();
			right.update();
			top.update();
			bottom.update();
			if (getBoardLayer() != null)
				getBoardLayer().informListeners();
		}
		public virtual void  setBox(int x, int y, int width, int height)
		{
			setBoundingBox(new Rectangle2D.Double(x, y, width, height));
		}
		/// <summary>
		/// The box is read back from the component's location after the designer call, rather than
		/// taken from x and y, so the piece shows wherever the component actually ends up.
		/// </summary>
		public virtual void  setLocation(int x, int y)
		{
			component.setLocationFromDesigner(x, y);
			java.awt.Dimension size = getSize();
			setBoundingBox(new Rectangle2D.Double(component.getLocation().X, component.getLocation().Y, size.width, size.height));
		}
		public virtual void  updateBox()
		{
			setBoundingBox(Geometry.convert(this.getJustifiedBox()));
		}
		/// <summary>
		/// The transaction calls pass straight to the editor; start and end name this component,
		/// while cancel passes only a reason.
		/// </summary>
		public virtual void  startTransaction(System.String transactionName)
		{
			felixEditor.startTransaction(transactionName, component);
		}
		public virtual void  endTransaction()
		{
			felixEditor.endTransaction(component);
		}
		public virtual void  cancelTransaction(System.String reason)
		{
			felixEditor.cancelTransaction(reason);
		}
		/// <summary>
		/// Unlike the drag paths, updateHelix is called without the component, and no listener
		/// suspension is done.
		/// </summary>
		public virtual void  updateConnections()
		{
			felixEditor.updateHelix();
			felixEditor.updateConnectionDisplay();
		}
		public virtual void  piecePressed()
		{
			/* If we don't do this then the Length string isn't updated */
			felixEditor.updateConnectionDisplay();
		}
		/// <summary>
		/// Dragging to the current location leaves the position unchanged. It still runs the
		/// component helix update and display refresh inside one board notification.
		/// </summary>
		public virtual void  updateConnectionsAndHold()
		{
			this.dragToLocation(getComponent().getLocation().X, getComponent().getLocation().Y);
		}
	}
}
