using System;
using java.util;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.helix;
using drasalix.helix.core;
using drasalix.helix.net;

namespace drasalix.felix
{
	/// <summary>
	/// Draws one alignment group as a line through a point per member and lets the user drag to
	/// add, move or remove members.
	/// </summary>
	public class JustifyPiece:AbstractPiece
	{
		/// <summary>
		/// Construct a new Justify Piece
		/// </summary>
		/// <param name="group">The Justify Group connected with this Piece</param>
		/// <param name="felixEditor">The Felix Editor that contains this Piece</param>
		public JustifyPiece(JustifyGroup group, EditorInterface felixEditor)
		{
            this.justifyEditor = null;
            this.felixEditor = null;
            this.chain = null;
            this.dragPoint = null;
            this.onNewPiece = false;
            this.pressedObject = null;
			this.felixEditor = felixEditor;
			this.group = group;
			// Starts hidden; the owning editor decides when the group is shown.
			this.hide();
			// Points are ordered by the group's direction, so the line runs member to member
			// instead of zigzagging.
			chain = new TreeSet(new JustifyPointComparator(group.getDirection()));
		}
		
		/// <summary>
		///	whether the indicated point select the Piece
		/// </summary>
		/// <param name="point">
		///	A point in the space of the board (not the display)
		/// </param>
		/// <param name="bounds">
		///	the visible area of the board in DisplayBackedScreen coordinates
		/// </param>
		/// <returns>whether the piece should be selected</returns>
		public override bool doesPointSelect(Point2D point, Rectangle2D bounds)
		{
			return false;
		}
		
		/// <summary>
		/// Respond to a click on a Justify Piece
		/// </summary>
		/// <param name="mouseLocation">The location of the mouse</param>
		public virtual void click(Point mouseLocation)
		{
			felixEditor.justifyGroupClicked(group, mouseLocation);
		}
		
		/// <summary>
		/// Respond to a double click on a Justify Piece
		/// </summary>
		public override void doubleClick()
		{
			// change Group Type
			int newGroupType;
			int direction = group.getDirection();
			switch (group.getType())
			{
				
				case Helix.JUSTIFY_RIGHT: 
					newGroupType = Helix.JUSTIFY_EQUAL_LENGTH;
					break;
				
				case Helix.JUSTIFY_LEFT: 
					newGroupType = Helix.JUSTIFY_CENTRE;
					break;
				
				case Helix.JUSTIFY_BOTTOM: 
					newGroupType = Helix.JUSTIFY_EQUAL_LENGTH;
					break;
				
				case Helix.JUSTIFY_TOP: 
					newGroupType = Helix.JUSTIFY_CENTRE;
					break;
				
				case Helix.JUSTIFY_CENTRE: 
					if (direction == HComponent.VERTICAL)
						newGroupType = Helix.JUSTIFY_RIGHT;
					else
						newGroupType = Helix.JUSTIFY_BOTTOM;
					break;
				
				case Helix.JUSTIFY_EQUAL_LENGTH: 
					if (direction == HComponent.VERTICAL)
						newGroupType = Helix.JUSTIFY_LEFT;
					else
						newGroupType = Helix.JUSTIFY_TOP;
					break;
				
				default: 
					throw new java.lang.RuntimeException("Error");
				
			}
			
			group.setType(newGroupType);
			felixEditor.updateHelix();
		}
		
		/// <summary>
		/// Respond to a drag event of the mouse on a Justify Piece
		/// </summary>
		/// <param name="point">The location of the mouse</param>
		public virtual void  drag(Point point)
		{
			// The first drag event rebuilds the chain without the pressed member; if that member
			// was not in the group, the drag counts as starting from empty space.
			if (dragPoint == null)
			{
				if (!update(pressedObject))
					pressedObject = null;
			}	// Build the chain (without the box connected to the pressedObject)
			dragPoint = point;
			// onNewPiece is true only over a component not already in the group, or over the
			// pressed member itself.
			onNewPiece = false;
			ComponentPiece topPiece = felixEditor.getTopPiece(point);
			if (topPiece != null)
			{
				onNewPiece = true;
				ConnectedObject newObject = topPiece.getConnectedObject();
				
				JustifyGroupIterator e = group.iterator();
				while (e.hasNext())
				{
					ConnectedObject o = (ConnectedObject) e.next();
					if (newObject == o && newObject != pressedObject)
						onNewPiece = false;
				}
			}
			updateBox();
		}

		/// <summary>
		/// A method to draw a Piece in a particular context
		/// </summary>
		/// <param name="context">
		///	Contains the <see cref="java.awt.Graphics">Graphics</see> object that will be used
		///	to draw with.
		/// </param>
		public override void  draw(BoardContext context, Rectangle2D bounds)
		{
			// draw the lines
			context.setPaint(Colors.justify());
			GeneralPath path = new GeneralPath();
			
			bool first = true;
			Set readonlyChain;
			// While dragging, the drag point is merged into a copy so the stored chain stays
			// unchanged until release.
			if (dragPoint == null)
				readonlyChain = chain;
			else
			{
				readonlyChain = new TreeSet(new JustifyPointComparator(group.getDirection()));
				readonlyChain.addAll(chain);
				readonlyChain.add(dragPoint);
			}
			drasalix.chess.geom.Point point;
			Iterator it = readonlyChain.iterator();
			while (it.hasNext())
			{
				point = (drasalix.chess.geom.Point) it.next();
				if (first)
				{
					path.moveTo(point.x, point.y);
					first = false;
				}
				else
					path.lineTo(point.x, point.y);
			}
			context.draw(path);
			int groupType = group.getType();
			// Handles include the drag point only when it would add a new member.
			it = !onNewPiece ? chain.iterator() : readonlyChain.iterator();
			while (it.hasNext())
			{
				drasalix.chess.geom.Point jPoint = (drasalix.chess.geom.Point) it.next();
				Rectangle2D rect = null;
				switch (groupType)
				{
					
					case Helix.JUSTIFY_RIGHT: 
						rect = new Rectangle2D.Double(jPoint.x - HANDLE_SIZE, jPoint.y - OFFSET, HANDLE_SIZE, HANDLE_SIZE);
						break;
					
					case Helix.JUSTIFY_LEFT: 
						rect = new Rectangle2D.Double(jPoint.x, jPoint.y - OFFSET, HANDLE_SIZE, HANDLE_SIZE);
						break;
					
					case Helix.JUSTIFY_BOTTOM: 
						rect = new Rectangle2D.Double(jPoint.x - OFFSET, jPoint.y - HANDLE_SIZE, HANDLE_SIZE, HANDLE_SIZE);
						break;
					
					case Helix.JUSTIFY_TOP: 
						rect = new Rectangle2D.Double(jPoint.x - OFFSET, jPoint.y, HANDLE_SIZE, HANDLE_SIZE);
						break;
					
					default: 
						rect = new Rectangle2D.Double(jPoint.x - OFFSET, jPoint.y - OFFSET, HANDLE_SIZE, HANDLE_SIZE);
						break;
					
				}
				// JUSTIFY_EQUAL_LENGTH gets a filled, outlined handle; the other types get a plain
				// filled one, placed according to the side they align to.
				if (groupType == Helix.JUSTIFY_EQUAL_LENGTH)
				{
					context.setPaint(Colors.justify());
					context.fill(rect);
					context.setPaint(Colors.normal());
					context.draw(rect);
				}
				else
				{
					context.setPaint(Colors.normal());
					context.fill(rect);
				}
			}
		}
		
		/// <summary>
		/// Respond to a mouse release
		/// </summary>
		/// <param name="point">The location of the mouse</param>
		public virtual void  finishDrag(Point point)
		{
			// A release with no drag changes nothing here; clicks are handled by the editor.
			if (dragPoint != null)
			{
				// remove from group
				try
				{
					felixEditor.startAlignerTransaction("Aligner Change");
					ComponentPiece topPiece = felixEditor.getTopPiece(point);
					if (topPiece == null)
					{
						// nothing happens
						if (pressedObject != null && pressedObject.getObject().getObject() is HComponent)
							felixEditor.removeFromJustifyGroup((HComponent) pressedObject.getObject().getObject(), group.getDirection(), false);
					}
					else
					{
						ConnectedObject target = topPiece.getConnectedObject();
						if (target != pressedObject)
						{
							// The copy keeps the old membership so a remaining member can serve as
							// anchor after the removals below change the live group.
							JustifyGroup groupBackup = group.Clone();
							if (pressedObject != null && pressedObject.getObject().getObject() is HComponent)
							{
								felixEditor.removeFromJustifyGroup((HComponent) pressedObject.getObject().getObject(), group.getDirection(), true);
								groupBackup.remove(pressedObject);
							}
							felixEditor.removeFromJustifyGroup(topPiece.getComponent(), group.getDirection(), false);
							groupBackup.remove(topPiece.getConnectedObject());
							// If the removals emptied the group, a new group is built from a
							// former member and the drop target; otherwise the target joins
							// through the first remaining member.
							if (group.size() == 0)
							{
								if (groupBackup.size() > 0)
								{
									ConnectedObject first = groupBackup.firstItem();
									felixEditor.newJustifyGroup((HComponent) first.getObject().getObject(), topPiece.getComponent(), group.getDirection());
								}
								
								felixEditor.refreshJustify();
							}
							else
							{
								ConnectedObject first = groupBackup.firstItem();
								felixEditor.addToJustifyGroup((HComponent) first.getObject().getObject(), topPiece.getComponent(), group.getDirection());
							}
						}
					}
					
					// A group left with one member is dissolved, and this piece drops its group
					// reference.
					if (group.size() == 1)
					{
                        ConnectedObject first = group.firstItem();
						felixEditor.removeFromJustifyGroup((HComponent) first.getObject().getObject(), group.getDirection(), false);
						felixEditor.refreshJustify();
						group = null;
					}
					dragPoint = null;
					felixEditor.updateHelix();
					felixEditor.endAlignerTransaction();
				}
				catch (System.Exception e)
				{
                    System.Exception e2 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
					dragPoint = null;
					update();
					felixEditor.cancelTransaction(e2.Message);
				}
			}
		}
		
		/// <summary>
		/// A method to retrieve the editor, if any, of the Piece.  The editor is
		///	used to manipulate the Piece on the board.
		/// </summary>
		/// <returns> a <see cref="drasalix.chess.PieceEditor">Piece Editor</see></returns>
		public override PieceEditor getEditor()
		{
			// Created lazily and reused, so drag state persists across events.
			if (justifyEditor == null)
				justifyEditor = new JustifyEditor(this);
			return justifyEditor;
		}
		
		/// <summary> Getter method
		/// 
		/// </summary>
		/// <returns>
		///	The felixEditor.
		/// </returns>
		public virtual EditorInterface getFelixEditor()
		{
			return felixEditor;
		}
		
		/// <summary> Getter method
		/// 
		/// </summary>
		/// <returns>
		///	The group.
		/// </returns>
        public virtual JustifyGroup getJustifyGroup()
		{
			return group;
		}

		/// <summary>
		/// A method to find how close a point is to a given Piece, to aid when the user clicks on the Piece
		/// </summary>
		/// <param name="point">
		///	A point in the coordinate system of the display
		/// </param>
		/// <param name="transform">
		///	The current transform from board coordinates to display coordinates.
		/// </param>
		/// <returns>
		///	a relative measure of how closely the point is to the Piece, or a negative
		///	number to indicate that the point is not in the Piece
		/// </returns>
		public override double howCloseIsPoint(Point2D point, BoardTransform transform)
		{
			drasalix.chess.geom.Point lastPoint = null;
			// Int32.MaxValue with fewer than two points makes the scaled distance huge, so the
			// piece is never hit.
			int threshold = System.Int32.MaxValue;
			bool first = true;
			Iterator it = chain.iterator();
			drasalix.chess.geom.Point thePoint;
			while (it.hasNext())
			{
				thePoint = (drasalix.chess.geom.Point) it.next();
				if (first)
					first = false;
				else
					threshold = (int) System.Math.Min((double) threshold, new drasalix.chess.geom.Line2D.Double(lastPoint, thePoint).ptSegDist(point));
				lastPoint = thePoint;
			}
			// The distance is in board units; scaling it gives display pixels, so the hit zone is
			// about 6 screen pixels at any zoom.
			double scaledThreshold = threshold * transform.getRoughScale();
			if (scaledThreshold < 6)
				return threshold;
			else
				return - 1;
		}

		/// <summary>
		/// Respond to a mouse press
		/// </summary>
		/// <param name="point">The location of the mouse</param>
		public virtual void  pressed(Point point)
		{
			ComponentPiece topPiece = felixEditor.getTopPiece(point);
			if (topPiece == null)
				pressedObject = null;
			else
				pressedObject = topPiece.getConnectedObject();
		}
		
		/// <summary>
		/// Update the Justify Piece with nothing to exclude
		/// </summary>
		public virtual void  update()
		{
			update(null);
		}

		/// <summary>
		/// Update the Justify Piece with something to exclude
		/// </summary>
		public virtual bool update(ConnectedObject exclude)
		{
			// Offset as a percentage of the box size; with width 200, JUSTIFY_LEFT and JUSTIFY_RIGHT
			// place the point 26 pixels in from the left or right edge.
			int cutOff = 13;
			// Rebuilds from scratch; an excluded member is skipped but still reported as found.
			chain.clear();
			int direction = group.getDirection();
			int groupType = group.getType();
			bool excludeFound = false;
			java.awt.Rectangle rect;
			
			JustifyGroupIterator e = group.iterator();
			while (e.hasNext())
			{
				ConnectedObject o = (ConnectedObject) e.next();
				if (o == exclude)
					excludeFound = true;
				else
				{
					rect = ComponentPiece.getJustifiedBox(o);
					if (direction == HComponent.VERTICAL)
					{
						int y = rect.y + 3;
						// for BOTTOM / FLAT / TOP it's the same value (At the moment, all
						// justification is the same distance from the top)
						if (groupType == Helix.JUSTIFY_LEFT)
							chain.add(new drasalix.chess.geom.Point(rect.x + cutOff * rect.width / 100, y));
						else if (groupType == Helix.JUSTIFY_CENTRE || groupType == Helix.JUSTIFY_EQUAL_LENGTH)
							chain.add(new drasalix.chess.geom.Point(rect.x + 50 * rect.width / 100, y));
						else if (groupType == Helix.JUSTIFY_RIGHT)
							chain.add(new drasalix.chess.geom.Point(rect.x + rect.width - cutOff * rect.width / 100, y));
					}
					else
					{
						int x = rect.x + 3;
						// for LEFT / FLAT / RIGHT it's the same value (At the moment, all
						// justification is the same distance from the left)
						if (groupType == Helix.JUSTIFY_TOP)
							chain.add(new drasalix.chess.geom.Point(x, rect.y + cutOff * rect.height / 100));
						else if (groupType == Helix.JUSTIFY_CENTRE || groupType == Helix.JUSTIFY_EQUAL_LENGTH)
							chain.add(new drasalix.chess.geom.Point(x, rect.y + rect.height / 2));
						else if (groupType == Helix.JUSTIFY_BOTTOM)
							chain.add(new drasalix.chess.geom.Point(x, rect.y + rect.height - cutOff * rect.height / 100));
					}
				}
			}
			updateBox();
			return excludeFound;
		}
		
		private void  updateBox()
		{
			bool first = true;
			Iterator it = chain.iterator();
			drasalix.chess.geom.Rectangle rect = null;
			drasalix.chess.geom.Point thePoint;
			while (it.hasNext())
			{
				thePoint = (drasalix.chess.geom.Point) it.next();
				if (first)
				{
					rect = new drasalix.chess.geom.Rectangle(thePoint);
					first = false;
				}
				else
					rect.add(thePoint);
			}
			// An empty chain gives a zero box at the origin, which the drag point can still
			// extend.
			if (rect == null)
				rect = new drasalix.chess.geom.Rectangle(0, 0, 0, 0);
			
			if (dragPoint != null)
				rect.add(dragPoint);
			
			// Padded by HANDLE_SIZE on every side so handles at the ends fall inside the bounds.
			setBoundingBox(new drasalix.chess.geom.Rectangle(rect.x - HANDLE_SIZE, rect.y - HANDLE_SIZE, rect.width + (2 * HANDLE_SIZE), rect.height + (2 * HANDLE_SIZE)));
		}
		public const int HANDLE_SIZE = 5;
		public const int OFFSET = 2;
		
		private JustifyEditor justifyEditor;
		private JustifyGroup group;
		private EditorInterface felixEditor;
		
		// Justify Path
		private Set chain;
		private drasalix.chess.geom.Point dragPoint;
		private bool onNewPiece;
		private ConnectedObject pressedObject;
	}
}
