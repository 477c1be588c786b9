/*
 * Fronts a BoardBase that it builds around itself and passes most calls straight to it, so layer,
 * area, selection, listener and Y-direction state all live in the base. Adding or prepending a
 * layer runs three steps in order: the base files the layer under a named leaf of its layer tree
 * and returns the node, the layer is handed the base and that node, and the base reconfigures. A
 * static helper unions the boxes of the visible pieces of a piece set. Members marked synchronized
 * lock on this Board, not on the base.
 */
using System;
using System.Runtime.CompilerServices;
using java.util;

using drasalix.chess.@base;
using drasalix.chess.geom;
using drasalix.chess.tree;

namespace drasalix.chess
{
    public class Board
    {
        public const int TOP_TO_BOTTOM = 0;
        public const int BOTTOM_TO_TOP = 1;
        /// <summary>
        /// Set once in the constructor and never replaced; the forwarding members use it without a
        /// null check.
        /// </summary>
        private BoardBase boardBase;

        public Board()
        {
            boardBase = null;
            // The base receives this Board while the Board is still being built; the field is null
            // until that constructor returns.
            boardBase = new BoardBase(this);
        }
        public virtual void addLayer(BoardLayer layer)
        {
            // A layer added without a leaf name is filed under the leaf "default".
            addLayer(layer,"default");
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void addLayer(BoardLayer layer, String leaf)
        {
            // The layer is wired to its base and node before reconfigure runs, so the
            // reconfiguration finds it attached. This overload locks on the Board, so two adds
            // never interleave; prependLayer takes no such lock.
            TreeNode node = boardBase.addLayer(layer,leaf);
            layer.setBoard(boardBase,node);
            boardBase.reconfigure();
        }

        public virtual bool getHit()
        {
            return boardBase.getHit();
        }

        public virtual void setHit(bool hitBoard)
        {
            boardBase.setHit(hitBoard);
        }

        public virtual void addListener(BoardListener listener)
        {
            boardBase.addListener(listener);
        }

        public virtual void blockTillPaint()
        {
            boardBase.blockTillPaint();
        }

        public virtual void calculateAndSetAreaOfInterest()
        {
            boardBase.calculateAndSetAreaOfInterest();
        }

        public virtual void calculateAndSetBoardArea()
        {
            // Uses a border extra of 0.5, the same default as setBoardAreaFromAreaOfInterest.
            calculateAndSetBoardArea(0.5);
        }

        public virtual void calculateAndSetBoardArea(double borderExtra)
        {
            boardBase.calculateAndSetBoardArea(borderExtra);
        }

        public virtual Rectangle2D calculateBoundingBox()
        {
            return boardBase.calculateBoundingBox();
        }

        /// <summary>
        /// Returns null when the set has no objects or none of them is visible; invisible pieces
        /// never widen the box.
        /// </summary>
        public static Rectangle2D calculateBoundingBox(PieceSet objects)
        {
            Rectangle2D boundingBox = null;
            if (objects.hasObjects())
            {
                PieceSetIterator iterator = objects.iterator();
                // The first loop stops at the first visible piece and seeds the result with a copy
                // of its box; the second loop goes on from the same iterator position, joining
                // each later visible box.
                while (boundingBox == null && iterator.hasNext())
                {
                    Piece piece = iterator.next();
                    if (piece.isVisible())
                    {
                        boundingBox = (Rectangle2D) piece.getBoundingBox().MemberwiseClone();
                    }
                }
                while (iterator.hasNext())
                {
                    Piece piece = iterator.next();
                    if (piece.isVisible())
                    {
                        boundingBox = boundingBox.createUnion(piece.getBoundingBox());
                    }
                }
            }
            // With no visible piece there is no box. Otherwise the result uses the maximum Y as its Y
            // origin, with width and height from the union.
            if (boundingBox == null) return null;
            // For visible boxes spanning x 0 to 2, y 0 to 3 and x 1 to 5, y 1 to 2, the union
            // spans x 0 to 5, y 0 to 3, so the result has origin (0, 3), width 5 and height 3.
            return new Rectangle2D.Double(boundingBox.getMinX(),boundingBox.getMaxY(),boundingBox.getMaxX() - boundingBox.getMinX(),boundingBox.getMaxY() - boundingBox.getMinY());
        }

        public virtual void catchupNow()
        {
            boardBase.catchup(0);
        }

        public virtual void clearSelection()
        {
            boardBase.clearSelection();
        }

        public virtual void dispose()
        {
            boardBase.dispose();
        }

        public virtual Rectangle2D getAreaOfInterest()
        {
            return boardBase.getAreaOfInterest();
        }

        public virtual BoardBase getBase()
        {
            return boardBase;
        }

        public virtual Rectangle2D getBoardArea()
        {
            return boardBase.getBoardArea();
        }

        public virtual Vector getLayersOfType(int layerType)
        {
            return boardBase.getLayersOfType(layerType);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual int getNextLayerNumber()
        {
            return boardBase.getNextLayerNumber();
        }

        public virtual PieceSet getSelection()
        {
            return boardBase.getSelection();
        }

        public virtual int getYDirection()
        {
            return boardBase.getYDirection();
        }

        public virtual int getYDirectionMultiplier()
        {
            return boardBase.getYDirectionMultiplier();
        }

        public virtual void informListeners()
        {
            boardBase.informListeners();
        }

        public virtual void informListeners(int when)
        {
            boardBase.informListeners(when);
        }

        public virtual bool isYTopToBottom()
        {
            return boardBase.isYTopToBottom();
        }

        public virtual void orderLayers(BoardLayer first, BoardLayer second)
        {
            boardBase.orderLayers(first,second);
        }

        public virtual void prependLayer(BoardLayer layer)
        {
            prependLayer(layer,"default");
        }

        public virtual void prependLayer(BoardLayer layer, String leaf)
        {
            // Same three steps as addLayer, but the base puts the layer at the front and no lock
            // on the Board is taken.
            TreeNode node = boardBase.prependLayer(layer,leaf);
            layer.setBoard(boardBase,node);
            reconfigure();
        }

        public virtual void reconfigure()
        {
            boardBase.reconfigure();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void removeListener(BoardListener listener)
        {
            boardBase.removeListener(listener);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void removeObject(Piece @object)
        {
            // Removal goes through the piece's own layer rather than the base; a piece whose
            // getBoardLayer returns null makes this throw.
            @object.getBoardLayer().removePiece(@object);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void setAreaOfInterest(Rectangle2D value)
        {
            boardBase.setAreaOfInterest(value);
        }

        public virtual void setBoardArea(Rectangle2D value)
        {
            boardBase.setBoardArea(value);
        }

        public virtual void setBoardAreaFromAreaOfInterest()
        {
            setBoardAreaFromAreaOfInterest(0.5);
        }

        public virtual void setBoardAreaFromAreaOfInterest(double borderExtra)
        {
            boardBase.setBoardAreaFromAreaOfInterest(borderExtra);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void setOrderedLayersNumber(int layerNumber)
        {
        }

        public virtual void setYDirection(int value)
        {
            boardBase.setYDirection(value);
        }

        public virtual void suspendInformingListeners()
        {
            boardBase.suspendInformingListeners();
        }

        public virtual void swapLayers(BoardLayer source, BoardLayer destination)
        {
            boardBase.swapLayers(source,destination);
        }
    }
}
