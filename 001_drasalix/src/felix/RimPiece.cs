/*
 * Draws and edits a rim around a component piece: springs along the four sides of the component's
 * justified box, optional mid-side handles, and a small menu square above the component's top
 * edge. Pointer input arrives in order: pressed() records the side and start point, drag() follows
 * the pointer and widens the bounding box, and finishDrag() drops onto another component to join
 * both into one justify group for that side, then clears the drag. Each side's spring flags come
 * from the connected object's internal connection for that side and from the editor's error lists.
 * The bounding box built by update() must cover the rim, the menu square and any drag point,
 * because draw() paints all three.
 */
namespace drasalix.felix
{
	
	using BoardContext = drasalix.chess.BoardContext;
	using AbstractPiece = drasalix.chess.AbstractPiece;
	using Point = drasalix.chess.geom.Point;
	using Point2D = drasalix.chess.geom.Point2D;
	using Rectangle = drasalix.chess.geom.Rectangle;
	using Rectangle2D = drasalix.chess.geom.Rectangle2D;
	
	public class RimPiece : AbstractPiece
	{
        private RimEditor rimEditor = null;
		//instance variables
		private ComponentPiece component;
		private EditorInterface felixEditor = null;
		/// <summary>
		/// A non-null dragPoint means a drag is under way; draw() and finishDrag() both test it,
		/// and finishDrag() resets both drag points to null.
		/// </summary>
		private Point dragPoint = null;
		private Point dragStart = null;
		/// <summary>
		/// Set by drag(), read by draw() to show the drop marker.
		/// </summary>
		private bool onNewPiece;
		private bool onMenu;
		private bool hasHandles;
		/// <summary>
		/// Side code saved by pressed(); finishDrag() uses it to pick the internal connection on
		/// both pieces.
		/// </summary>
		private int dragDirection;
        public const int RIM_SIZE = 5;
        private const int RIM = RIM_SIZE + 1;
		/// <summary>
		/// OFFSET works out to 3: springs lie 3 pixels outside each box edge, and a handle leaves a
		/// 3-pixel gap on each side of a spring's midpoint.
		/// </summary>
		private const int OFFSET = RIM / 2;
		/// <summary>
		/// Side codes passed to getInternalConnection() and compared with the editor's edit side.
		/// </summary>
		private const int HORIZONTAL_SIDE = 6;
		private const int VERTICAL_SIDE = 7;
		//constructors
		public RimPiece(ComponentPiece component, EditorInterface felixEditor)
		{
			this.felixEditor = felixEditor;
			this.component = component;
			// The piece starts hidden. Its bounding box is sized by update(), which the component
			// piece calls once its own box is set.
			hide();
	
		}
		//methods
		public override bool doesPointSelect(Point2D point, Rectangle2D bounds)
		{
    			// When selected, only the 5-pixel band just inside the bounds selects, so a point
    			// over the component's interior is not taken by the rim; otherwise only the menu
    			// square selects.
    			if (isSelected())
    			{
    				Rectangle2D interior = new Rectangle2D.Double(bounds.getX() + 5, bounds.getY() + 5, bounds.getWidth() - 5 - 5, bounds.getHeight() - 5 - 5);
    				
				
				return !interior.contains(point);
				
    			}
			else
			{
				return getMenuBox().contains(point);
			}
		}
		//PUBlic methods
		public virtual void drag(Point point)
		{
			// Drags are ignored unless the rim is selected.
			if (!isSelected())
				return ;
			dragPoint = point;
			ComponentPiece piece = felixEditor.getTopPiece(point);
			onNewPiece = false;
			// True only when a piece lies under the pointer and it is not this rim's own
			// component.
			if (piece != null)
				onNewPiece = piece != component?true:false;
			
			// Widens the bounds to take in the drop marker around the pointer.
			update(point);
		}
		public virtual void drawRim(BoardContext context)
		{
			
			java.awt.Rectangle box = component.getJustifiedBox();
				
			int x = box.x - RIM_SIZE;
			int y = box.y - RIM_SIZE;
			int w = box.width + RIM_SIZE + RIM_SIZE;
			int h = box.height + RIM_SIZE + RIM_SIZE;
			
            // Example: a justified box at (100,50) sized 80x40 gives x=95, y=45, w=90, h=50, so
            // the top spring runs from x 100 to 179 at y 47 and the bottom one at y 92, each 3
            // pixels outside the box's edge rows 50 and 89.
            Point top_left = new Point(x + RIM_SIZE, y + OFFSET - 1);
            Point top_right = new Point(x + w - RIM_SIZE - 1, y + OFFSET - 1);
            Point bottom_left = new Point(x + RIM_SIZE, y + h - OFFSET);
            Point bottom_right = new Point(x + w - RIM_SIZE - 1, y + h - OFFSET);
			// False only when handles are shown and the editor is editing some other side; until
			// select() has set hasHandles, both sides draw as selected.
			bool editHorizontal = !(hasHandles && felixEditor.getEditSide() != HORIZONTAL_SIDE);
			bool hit = felixEditor.getHorizontalErrors().contains(component.getConnectedObject()); 
            drasalix.helix.core.InternalConnection conn = component.getConnectedObject().getInternalConnection(VERTICAL_SIDE);
			// Each side's handles are chosen from its own connection, as its springs are drawn.
			// Both are read before conn is reassigned.
			bool verticalHandles = hasHandles && !conn.isMinimumLength() && !conn.isPreferredLength();
			conn = component.getConnectedObject().getInternalConnection(HORIZONTAL_SIDE);
			bool horizontalHandles = hasHandles && !conn.isMinimumLength() && !conn.isPreferredLength();
			
			// A side draws as selected when it is editable or the rim is hit, and the stroke
			// widens from 1 to 4 when hit.
			drawHorizontal(context, top_left, top_right, (editHorizontal || getHit()), conn.isMinimumLength(), conn.isPreferredLength(), conn.isStretchy(), conn.isLocked(), conn.getJustifyGroup() != null, hit, conn.getLength(), conn.getFlexibility(), horizontalHandles, (getHit()) ? 4 : 1);
            drawHorizontal(context, bottom_left, bottom_right, (editHorizontal || getHit()), conn.isMinimumLength(), conn.isPreferredLength(), conn.isStretchy(), conn.isLocked(), conn.getJustifyGroup() != null, hit, conn.getLength(), conn.getFlexibility(), horizontalHandles, (getHit()) ? 4 : 1);
			
            // With the same example box, the left spring sits at x 97 and the right at x 182,
            // spanning y 50 to 89.
            Point left = new Point(x + OFFSET - 1, y + RIM_SIZE);
            Point left2 = new Point(x + OFFSET - 1, y + h - RIM_SIZE - 1);
            Point right = new Point(x + w - OFFSET, y + RIM_SIZE);
            Point right2 = new Point(x + w - OFFSET, y + h - RIM_SIZE - 1);

			bool editVertical = !(hasHandles && felixEditor.getEditSide() != VERTICAL_SIDE);
			// The same hit flag is reused, now taken from the editor's vertical error list.
			hit = felixEditor.getVerticalErrors().contains(component.getConnectedObject());
			conn = component.getConnectedObject().getInternalConnection(VERTICAL_SIDE);
			
			drawVertical(context, left, left2, (editVertical || getHit()), conn.isMinimumLength(), conn.isPreferredLength(), conn.isStretchy(), conn.isLocked(), conn.getJustifyGroup() != null, hit, conn.getLength(), conn.getFlexibility(), verticalHandles, (getHit()) ? 4 : 1);
			
            drawVertical(context, right, right2, (editVertical || getHit()), conn.isMinimumLength(), conn.isPreferredLength(), conn.isStretchy(), conn.isLocked(), conn.getJustifyGroup() != null, hit, conn.getLength(), conn.getFlexibility(), verticalHandles, (getHit()) ? 4 : 1);
			
		}
		
		
		/// <summary>
		/// Example: bounds at (100,50) sized 81 wide give x2=180 and x1=100+20-3-1=116, so the
		/// square is 7x7 at (116,44), its bottom row on the component's top edge at y 50.
		/// </summary>
		public virtual Rectangle getMenuBox()
		{
			Rectangle2D bounds = component.getBoundingBox();
			int border = OFFSET;
			int x1 = com.ms.vjsharp.util.Utilities.doubleToInt(bounds.getX());
			int y1 = com.ms.vjsharp.util.Utilities.doubleToInt(bounds.getY()) - border - border;
			
			
			
			int x2 = com.ms.vjsharp.util.Utilities.doubleToInt(bounds.getX() + bounds.getWidth() - 1);
			
			
			
			x1 = x1 + (x2 - x1) / 4 - border - 1;
			x2 = x1 + border + border;
			return new Rectangle(x1, y1, (border * 2) + 1, (border * 2) + 1);
		}
		
		
		
		public virtual void menuEnter()
		{
			// The guard makes repeated enter calls do nothing; hide() and show() run only when
			// onMenu actually changes.
			if (!onMenu)
			{
				onMenu = true;
				hide();
				show();
			}
		}
		
		public virtual void menuExit()
		{
			if (onMenu)
			{
				onMenu = false;
				hide();
				show();
			}
		}
		
		public override void select()
		{
			base.select();
			// A selected rim shows its handles and draws only the side edited in the panel as
			// selected.
			hasHandles = true;
			// Selecting a rim deselects the root editor.
			felixEditor.deselectRootEditor();
		}
		
		public virtual void click(Point mouseLocation, int side)
		{
			felixEditor.sideClicked(component, side, mouseLocation);
		}
		
		public override void draw(BoardContext context, Rectangle2D bounds)
		{
			// A selected rim draws its springs; an unselected rim draws only the menu square, and
			// only while its component is selected.
			if (isSelected())
				drawRim(context);
			else if (component.isSelected())
			{
                Rectangle menu = getMenuBox();
                drasalix.chess.graphics.CPaint oldPaint = context.getPaint();
				
				// Clears the square's inside to white, leaving a one-pixel border.
				Rectangle fillThis = new Rectangle(menu.x + 1, menu.y + 1, menu.width - 2, menu.height - 2);
                context.setPaint(Colors.white());
				context.fill(fillThis);
				
				
				context.setPaint(Colors.black());
				if (getHit())
					context.fill(menu);
					
				
				// Draw a menu icon
                drasalix.chess.geom.GeneralPath path = new drasalix.chess.geom.GeneralPath();

				// Each of the four edges stops one pixel short of the corners, so the black
				// outline has open corners.
				path.moveTo(menu.x + 1, menu.y);
				path.lineTo(menu.x + menu.width - 2, menu.y);
				path.moveTo(menu.x + menu.width - 1, menu.y + 1);
				path.lineTo(menu.x + menu.width - 1, menu.y + menu.height - 2);
				path.moveTo(menu.x + 1, menu.y + menu.height - 1);
				path.lineTo(menu.x + menu.width - 2, menu.y + menu.height - 1);
				path.moveTo(menu.x, menu.y + 1);
				path.lineTo(menu.x, menu.y + menu.height - 2);
				
				// A black square inset by two pixels marks the centre of the icon.
				fillThis = new Rectangle(menu.x + 2, menu.y + 2, menu.width - 4, menu.width - 4);
				context.fill(fillThis);
				context.draw(path);
				
				// The paint is put back only in this branch.
				context.setPaint(oldPaint); 
			}
			//draw back curve
			if (dragPoint != null)
			{
                // The drag line runs from the press point to the current pointer.
                drasalix.chess.geom.GeneralPath path = new drasalix.chess.geom.GeneralPath();
				path.moveTo(dragStart.x, dragStart.y);
				path.lineTo(dragPoint.x, dragPoint.y);
				context.setPaint(Colors.justify());
				context.draw(path);
                if (onNewPiece)
                {
                    context.setPaint(Colors.normal());
                    // The 5x5 marker centred on the pointer spans the same ±2 pixels that
                    // update(point) added to the bounds.
                    drasalix.chess.geom.Rectangle2D ghost = new drasalix.chess.geom.Rectangle2D.Double(dragPoint.x - 2, dragPoint.y - 2, 5, 5);
                    context.fill(ghost);
                }
			}
		}
		
		private static void  drawHandle(BoardContext context, Rectangle2D handle)
		{
			context.setPaint(Colors.handle());
			context.fill(handle);
			context.setPaint(Colors.outline());
			context.draw(new Rectangle2D.Double(handle.getX(), handle.getY(), handle.getWidth() - 1, handle.getHeight() - 1));
		}
		
		public static void  drawHorizontal(BoardContext context, Point start, Point end, bool selected, bool minimum, bool preferred, bool stretchy, bool locked, bool justified, bool error, int length, int flexibility, bool handles, int strokeWidth)
		{
			// With handles the spring splits around the midpoint; e.g. start x 100 and end x 180
			// give xHandle 140, springs 100 to 137 and 143 to 180, and a handle covering x 138 to
			// 142.
			int xHandle = start.x + ((end.x - start.x) / 2);
			
			if (handles)
			{
				SpringDrawing.draw(context, start, new Point(xHandle - OFFSET, end.y), selected, minimum, preferred, stretchy, locked, justified, error, length, flexibility, strokeWidth);
				SpringDrawing.draw(context, new Point(xHandle + OFFSET, start.y), end, selected, minimum, preferred, stretchy, locked, justified, error, length, flexibility, strokeWidth);
				Rectangle2D handle = new Rectangle2D.Double(xHandle - 2, start.y - 2, 5, 5);
				drawHandle(context, handle);
			}
			else
			{
				SpringDrawing.draw(context, start, end, selected, minimum, preferred, stretchy, locked, justified, error, length, flexibility, strokeWidth);
			}
		}
		
		public static void  drawVertical(BoardContext context, Point start, Point end, bool selected, bool minimum, bool preferred, bool stretchy, bool locked, bool justified, bool error, int length, int flexibility, bool handles, int strokeWidth)
		{
			// Same split as drawHorizontal() but along y, with the handle centred on yHandle.
			int yHandle = start.y + ((end.y - start.y) / 2);
			
			if (handles)
			{
				SpringDrawing.draw(context, start, new Point(end.x, yHandle - OFFSET), selected, minimum, preferred, stretchy, locked, justified, error, length, flexibility, strokeWidth);
				SpringDrawing.draw(context, new Point(start.x, yHandle + OFFSET), end, selected, minimum, preferred, stretchy, locked, justified, error, length, flexibility, strokeWidth);
				Rectangle2D handle = new Rectangle2D.Double(start.x - 2, yHandle - 2, 5, 5);
				drawHandle(context, handle);
			}
			else
			{
                // Draw a spring
                SpringDrawing.draw(context, start, end, selected, minimum, preferred, stretchy, locked, justified, error, length, flexibility, strokeWidth);
			}
		}
		
		
		public virtual void  finishDrag(Point point)
		{
			// Only a drag that ends over a different component changes grouping; all changes sit
			// inside one aligner transaction.
			if (dragPoint != null)
			{
				ComponentPiece other = felixEditor.getTopPiece(point);
				if (other != null && other != component)
				{
					// Create a new drasalix.helix.core.JustifyGroup containing this piece with the other piece
					felixEditor.startAlignerTransaction("Aligner Change");
					
					// Remove from current group if possible
                    drasalix.helix.core.InternalConnection conn1 = component.getConnectedObject().getInternalConnection(dragDirection);
                    drasalix.helix.core.InternalConnection conn2 = other.getConnectedObject().getInternalConnection(dragDirection);
					// If only one piece is justified, the other joins its group; if neither is, a
					// new group is made for both.
					if (conn1.isJustified())
					{
						
						if (conn2.isJustified())
						{
                            drasalix.helix.core.JustifyGroup oldGroup = conn2.getJustifyGroup();
							// Remove from current group and see that one is correct size
							felixEditor.getHelix().removeFromJustifyGroup(other.getConnectedObject(), dragDirection);
							// After the other piece leaves a different group, a group left with
							// one member is emptied too, so no single-member group remains.
							if (!(oldGroup == conn1.getJustifyGroup()) && oldGroup.size() == 1)
							{
                                drasalix.helix.core.ConnectedObject o1 = oldGroup.firstItem();
								felixEditor.getHelix().removeFromJustifyGroup(o1, dragDirection);
							}
						}
						// In both addToJustifyGroup() calls the first argument is the piece
						// already in a group.
						felixEditor.addToJustifyGroup(component.getComponent(), other.getComponent(), dragDirection);
					}
					else
					{
						if (conn2.isJustified())
						{
							felixEditor.addToJustifyGroup(other.getComponent(), component.getComponent(), dragDirection);
						}
						else
						{
                            felixEditor.newJustifyGroup(component.getComponent(), other.getComponent(), dragDirection);
						}
					}
						
					// The justify state, helix and selection are refreshed before the transaction
					// is ended.
					felixEditor.refreshJustify();
					felixEditor.updateHelix();
					felixEditor.selectionChanged();
					felixEditor.endAlignerTransaction();
				}
			}
			// The drag state is cleared even when nothing was dropped, and update() shrinks the
			// bounds back to the rim and menu.
			dragPoint = null;
			dragStart = null;
			update();
		}
		
		
		public virtual ComponentPiece getComponentPiece()
		{
            return component;
		}
		
        public override drasalix.chess.PieceEditor getEditor()
		{
            // Created once on first request and reused after that.
            if (rimEditor == null)
                rimEditor = new RimEditor(this);
			return rimEditor;
		}
		
		public virtual EditorInterface getFelixEditor()
		{
			return felixEditor;
		}
		
		
		public virtual void pressed(Point point, int side)
		{
			// Records the pressed side both in the editor and as the drag direction, and the start
			// point that draw() uses for the drag line.
			felixEditor.selectSide(component, side);
			
			getComponentPiece().updateConnections();
			dragStart = point;
			dragDirection = side;
		}
		
		public virtual void update()
		{
			update(null);
		}
		
		public virtual void update(Point point)
		{
			// The rim box is the justified box grown by RIM_SIZE on every side, matching where
			// drawRim() paints.
			Rectangle box = Geometry.convert(component.getJustifiedBox());
			// Make the bounding box for the icon
			Rectangle2D bounds = new Rectangle2D.Double(box.getX() - RIM_SIZE, box.getY() - RIM_SIZE, box.getWidth() + (RIM_SIZE + RIM_SIZE), box.getHeight() + (RIM_SIZE + RIM_SIZE));
			
			// What about the drag point?
			if (point != null)
			{
				// Adds a ±2 pixel square around the drag point, the area of the drop marker.
				bounds.add(point.x - 2, point.y - 2);
				bounds.add(point.x + 2, point.y + 2);
			}
			
			// Add the menu
			bounds.add(getMenuBox());
			
			// Without the menu box added just above, the menu square would fall outside the bounds
			// when it sits above the rim box.
			setBoundingBox(bounds);
		}
	}
}
