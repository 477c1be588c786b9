/*
 * Stores objects keyed by their rectangles in a tree where each node holds one object and up to
 * six child slots: one for objects larger than the node, four quadrants around the node's origin,
 * and one for an object with the same origin and size. An insert walks a single path down from the
 * root, picking a slot at each node by comparing size and origin, and places a new leaf in the
 * first empty slot it meets. Queries walk from the root, add each matching node's object to a
 * Vector and use a Directional mask to skip child slots that cannot hold a match. Locker
 * coordinates the two: queries share a read lock, an insert holds the write lock and parks its new
 * leaf as pending, and new readers and writers wait until that leaf is linked.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.util;
using drasalix.chess.geom;

namespace drasalix.chess.@base
{
    public partial class QuadTree
    {
        /// <summary>
        /// Slot indexes into Node.children, with NODES as the array length. A larger y counts as
        /// south, so an origin with greater x and greater y goes to SE.
        /// </summary>
        public const sbyte BIGGER = 0;
        public const sbyte NE = 1;
        public const sbyte NW = 2;
        public const sbyte SW = 3;
        public const sbyte SE = 4;
        public const sbyte EQUALS = 5;
        public const sbyte NODES = 6;

        /// <summary>
        /// Guards the tree: readers share it, and a new node is linked in only while no reader is in.
        /// </summary>
        private Locker locker;

        [InnerAttribute()]
        [JavaFlags(32)]
        internal partial class Locker
        {
            private readonly QuadTree outer;
            /// <summary>
            /// Reached only through the synchronized getRoot and setRoot; the first insert sets it
            /// directly instead of going through the pending slot.
            /// </summary>
            private Node root;
            /// <summary>
            /// The one insert waiting for the readers to leave: the new node, its parent and its slot.
            /// </summary>
            private Node newParentNode;
            /// <summary>
            /// Non-null while an insert waits to be linked; readLock and writeLock both wait on it,
            /// and updateIfPossible clears it.
            /// </summary>
            private Node newChildNode;
            private int newPosition;
            /// <summary>
            /// Raised by readLock and lowered by readUnlock; a reader already walking never waits,
            /// but a pending leaf does until this reaches zero.
            /// </summary>
            private int readLockCount;
            /// <summary>
            /// Set by writeLock and cleared by writeUnlock; keeps a second insert from starting its
            /// descent.
            /// </summary>
            private bool writeLocked;

            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [JavaFlags(32)]
            public virtual void  newNode(drasalix.chess.@base.QuadTree.Node parentNode, drasalix.chess.@base.QuadTree.Node childNode, int position)
            {
                // Only one insert can be pending; writeLock keeps a second writer out until it is
                // applied.
                newParentNode = parentNode;
                newChildNode = childNode;
                newPosition = position;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [JavaFlags(32)]
            public virtual drasalix.chess.@base.QuadTree.Node getRoot()
            {
                return root;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [JavaFlags(32)]
            public virtual void  setRoot(drasalix.chess.@base.QuadTree.Node value)
            {
                root = value;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [JavaFlags(32)]
            public virtual void  readLock()
            {
                // A new reader waits until any pending leaf is linked, so a walk normally starts
                // only after the last insert is in place. wait releases this monitor, letting
                // readUnlock or writeUnlock link the leaf and notify. An interrupt ends the wait
                // and the reader enters anyway.
                try
                {
                    while (!(newChildNode == null))
                        ObjectImpl.wait(this);
                }
                catch (java.lang.InterruptedException)
                {
                }
                readLockCount++;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [JavaFlags(32)]
            public virtual void  readUnlock()
            {
                // The last reader out links any pending leaf; the notifyAll inside
                // updateIfPossible then releases the readers and writers held back by it.
                readLockCount--;
                this.updateIfPossible();
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [JavaFlags(32)]
            public virtual void  updateIfPossible()
            {
                // Applies the insert only with no readers. The children array is made on first use
                // with NODES slots, and position indexes into it.
                if (readLockCount == 0 && newChildNode != null)
                {
                    // Children arrays exist only on nodes that have had a child linked, which is
                    // why every walk tests children for null first.
                    if (newParentNode.children == null)
                        newParentNode.children = new drasalix.chess.@base.QuadTree.Node[NODES];
                    newParentNode.children[newPosition] = newChildNode;
                    newParentNode = null ;
                    newChildNode = null ;
                    // Wakes readLock and writeLock callers waiting for the pending slot to empty.
                    ObjectImpl.notifyAll(this);
                }
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [JavaFlags(32)]
            public virtual void  writeLock()
            {
                try
                {
                    // Waits while another writer holds the lock or an insert is still pending. An
                    // interrupt ends the wait and the lock is taken anyway.
                    while (writeLocked || newChildNode != null)
                        ObjectImpl.wait(this);
                }
                catch (java.lang.InterruptedException)
                {
                }
                writeLocked = true;
                // Readers already inside are not waited for: the writer's descent only reads the
                // tree, and its leaf is parked as pending until they leave. Yielding merely gives
                // them a chance to run.
                if (readLockCount > 0)
                    java.lang.Thread.@yield();
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [JavaFlags(32)]
            public virtual void  writeUnlock()
            {
                // Clearing the flag before updateIfPossible lets the leaf be linked at once when
                // no reader is inside; the notifyAll then wakes waiting writers even when nothing
                // was pending.
                writeLocked = false;
                this.updateIfPossible();
                ObjectImpl.notifyAll(this);
            }
            
            [JavaFlags(0)]
            public Locker(QuadTree enclosing)
            {
                outer = enclosing;
                if (enclosing == null)
                    throw new java.lang.NullPointerException();
                readLockCount = 0;
                writeLocked = false;
            }
            
            [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [JavaFlags(4227077)]
            public new virtual System.Object MemberwiseClone()
            {
                ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            
            [JavaFlags(4227073)]
            public override System.String ToString()
            {
                return ObjectImpl.jloToString(this);
            }
        }

        /// <summary>
        /// One stored object with its rectangle origin (x, y) and extents; children stays null
        /// until updateIfPossible links a first child into it.
        /// </summary>
        internal class Node
        {
            public float x;
            public float y;
            public float width;
            public float height;
            public object item;
            public Node[] children;
            [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
            private QuadTree quadTree;

            public Node(QuadTree quadTree, object @object, float ix, float iy, float iwidth, float iheight)
            {

                this.quadTree = quadTree;
                children = null;
                item = @object;
                x = ix;
                y = iy;
                width = iwidth;
                height = iheight;
            }

            /// <summary>
            /// A node's size is the larger of its two extents, so a 10 by 4 node has size 10; slot
            /// choice and search pruning both compare these sizes.
            /// </summary>
            public virtual float getSize(float aWidth, float aHeight)
            {
                return (aWidth > aHeight)? aWidth: aHeight;
            }

            /// <summary>
            /// Size of a box given by its min and max corners: for (0,0) to (6,3) it is 6.
            /// </summary>
            public virtual float getSize(float p1x, float p1y, float p2x, float p2y)
            {
                return getSize(p2x - p1x,p2y - p1y);
            }

            public virtual float getSize()
            {
                return (width > height) ? width : height;
            }

            /// <summary>
            /// Descends one path, counting each node it passes in depth, and never links anything
            /// itself: it hands the new leaf and slot to the locker, which links it later. Every
            /// object below a quadrant or EQUALS slot is at most this node's size with its origin
            /// on that slot's side, and every object below BIGGER is larger; the searches rely on
            /// this.
            /// </summary>
            public virtual void insert(QuadTree.Locker locker, object @object, float ix, float iy, float iwidth, float iheight, QuadTree.DepthInt depth)
            {
                depth.depth++;
                sbyte newNodePosition;
                float newObjectSize = getSize(iwidth,iheight);
                float thisSize = getSize();
                // An object larger than this node goes to BIGGER whatever its position, e.g. size
                // 5 against size 4.
                if (newObjectSize > thisSize)
                {
                    newNodePosition = BIGGER;
                }
                else
                {
                    // Otherwise the origin picks a quadrant: against a node at (10,10), an object
                    // at (12,8) goes to NE and one at (8,12) to SW. A y equal to the node's counts
                    // as north.
                    if (ix > x)
                    {
                        if (iy > y)
                        {
                            newNodePosition = SE;
                        }
                        else
                        {
                            newNodePosition = NE;
                        }
                    }
                    else
                    {
                        if (ix < x)
                        {
                            if (iy > y)
                            {
                                newNodePosition = SW;
                            }
                            else
                            {
                                newNodePosition = NW;
                            }
                        }
                        else
                        {
                            // With the same x, a greater y goes to SE and a smaller y to NE; at
                            // the same origin a smaller object goes to NE, and only one of equal
                            // size goes to EQUALS. Equal origins and sizes therefore chain down
                            // EQUALS slots.
                            if (iy > y)
                            {
                                newNodePosition = SE;
                            }
                            else
                            {
                                if ((iy < y) || (newObjectSize < thisSize))
                                {
                                    newNodePosition = NE;
                                }
                                else
                                {
                                    newNodePosition = EQUALS;
                                }
                            }
                        }
                    }
                }
                // An empty slot ends the descent; the leaf is parked with the locker instead of
                // stored here, so it appears in the tree only when no reader is walking.
                if (children == null || children[newNodePosition] == null)
                {
                    locker.newNode(this,new Node(this.quadTree,@object,ix,iy,iwidth,iheight),newNodePosition);
                }
                else
                {
                    children[newNodePosition].insert(locker,@object,ix,iy,iwidth,iheight,depth);
                }
            }

            /// <summary>
            /// Collects this node's object, then its subtrees pre-order in slot order BIGGER, NE,
            /// SE, SW, NW, EQUALS; the Vector's order follows this walk.
            /// </summary>
            public virtual void getAll(Vector foundObjects)
            {
                foundObjects.addElement(item);
                if (children == null)
                {
                    return;
                }
                if (children[0] != null)
                {
                    children[0].getAll(foundObjects);
                }
                if (children[1] != null)
                {
                    children[1].getAll(foundObjects);
                }
                if (children[4] != null)
                {
                    children[4].getAll(foundObjects);
                }
                if (children[3] != null)
                {
                    children[3].getAll(foundObjects);
                }
                if (children[2] != null)
                {
                    children[2].getAll(foundObjects);
                }
                if (children[5] != null)
                {
                    children[5].getAll(foundObjects);
                }
            }

            /// <summary>
            /// Same walk and order as getAll, calling the operation on each node's object instead
            /// of collecting it.
            /// </summary>
            public virtual void operateOnAll(QuadTreeOperation operation)
            {
                operation.operate(item);
                if (children == null)
                {
                    return;
                }
                if (children[0] != null)
                {
                    children[0].operateOnAll(operation);
                }
                if (children[1] != null)
                {
                    children[1].operateOnAll(operation);
                }
                if (children[4] != null)
                {
                    children[4].operateOnAll(operation);
                }
                if (children[3] != null)
                {
                    children[3].operateOnAll(operation);
                }
                if (children[2] != null)
                {
                    children[2].operateOnAll(operation);
                }
                if (children[5] != null)
                {
                    children[5].operateOnAll(operation);
                }
            }

            public virtual void findAtPoint(Vector foundObjects, float ix, float iy)
            {
                // Edges count as inside: against a node at (0,0) sized 10 by 4, the point (10,4)
                // matches.
                if ((ix <= x + width) && (ix >= x) && (iy <= y + height) && (iy >= y))
                {
                    foundObjects.addElement(item);
                }
                if (children == null)
                {
                    return;
                }
                // Quadrant subtrees hold objects no larger than this node's size, with origins on
                // their side of (x, y). A point right of x + size therefore cannot lie in NW, SW
                // or EQUALS, and a point left of x cannot lie in NE, SE or EQUALS; the same holds
                // for y. For a node at (0,0) of size 10, the point (15,2) skips NW, SW and EQUALS.
                QuadTree.Directional directional = new QuadTree.Directional(quadTree);
                float size = getSize();
                if (ix > x + size)
                {
                    directional.east();
                }
                if (ix < x)
                {
                    directional.west();
                }
                QuadTree.Directional localDirectional = new QuadTree.Directional(this.quadTree);
                if (iy > y + size)
                {
                    localDirectional.south();
                }
                if (iy < y)
                {
                    localDirectional.north();
                }
                directional.join(localDirectional);
                // BIGGER is searched regardless, since larger objects below it may have their
                // origins on any side.
                if (children[0] != null)
                {
                    children[0].findAtPoint(foundObjects,ix,iy);
                }
                if (children[1] != null && directional.northEast)
                {
                    children[1].findAtPoint(foundObjects,ix,iy);
                }
                if (children[4] != null && directional.southEast)
                {
                    children[4].findAtPoint(foundObjects,ix,iy);
                }
                if (children[3] != null && directional.southWest)
                {
                    children[3].findAtPoint(foundObjects,ix,iy);
                }
                if (children[2] != null && directional.northWest)
                {
                    children[2].findAtPoint(foundObjects,ix,iy);
                }
                if (children[5] != null && directional.equalsNode)
                {
                    children[5].findAtPoint(foundObjects,ix,iy);
                }
            }

            /// <summary>
            /// Like the other overload, but an object counts only if its width and height are both
            /// strictly above the minimums.
            /// </summary>
            public virtual void findAtPoint(Vector foundObjects, float ix, float iy, float minimumWidth, float minimumHeight)
            {
                if (((width > minimumWidth) && (height > minimumHeight)) && (ix <= x + width) && (ix >= x) && (iy <= y + height) && (iy >= y))
                {
                    foundObjects.addElement(item);
                }
                if (children == null)
                {
                    return;
                }
                QuadTree.Directional directional = new QuadTree.Directional(this.quadTree);
                float size = getSize();
                float minimumSize = getSize(minimumWidth,minimumHeight);
                // When the larger minimum exceeds this node's size, every object in the quadrant
                // and EQUALS subtrees has both extents at most that size, so at least one minimum
                // fails and only BIGGER is searched; e.g. minimums 12 by 1 against size 10.
                if (minimumSize > size)
                {
                    directional.bigger();
                }
                else
                {
                    QuadTree.Directional localDirectional = new QuadTree.Directional(this.quadTree);
                    if (ix > x + size)
                    {
                        localDirectional.east();
                    }
                    if (ix < x)
                    {
                        localDirectional.west();
                    }
                    directional.join(localDirectional);
                    localDirectional.clear();
                    if (iy > y + size)
                    {
                        localDirectional.south();
                    }
                    if (iy < y)
                    {
                        localDirectional.north();
                    }
                    directional.join(localDirectional);
                }
                if (children[0] != null && directional.biggerNode)
                {
                    children[0].findAtPoint(foundObjects,ix,iy,minimumWidth,minimumHeight);
                }
                if (children[1] != null && directional.northEast)
                {
                    children[1].findAtPoint(foundObjects,ix,iy,minimumWidth,minimumHeight);
                }
                if (children[4] != null && directional.southEast)
                {
                    children[4].findAtPoint(foundObjects,ix,iy,minimumWidth,minimumHeight);
                }
                if (children[3] != null && directional.southWest)
                {
                    children[3].findAtPoint(foundObjects,ix,iy,minimumWidth,minimumHeight);
                }
                if (children[2] != null && directional.northWest)
                {
                    children[2].findAtPoint(foundObjects,ix,iy,minimumWidth,minimumHeight);
                }
                if (children[5] != null && directional.equalsNode)
                {
                    children[5].findAtPoint(foundObjects,ix,iy,minimumWidth,minimumHeight);
                }
            }

            /// <summary>
            /// Arguments are the query box's min and max corners. Overlap is inclusive, so a box
            /// that only shares an edge with the node's rectangle counts.
            /// </summary>
            public virtual void findTouchingBox(Vector foundObjects, float p1x, float p1y, float p2x, float p2y)
            {
                if ((p1x <= x + width) && (p2x >= x) && (p1y <= y + height) && (p2y >= y))
                {
                    foundObjects.addElement(item);
                }
                if (children == null)
                {
                    return;
                }
                QuadTree.Directional directional = new QuadTree.Directional(quadTree);
                float thisSize = getSize();
                float boxSize = getSize(p1x,p1y,p2x,p2y);
                QuadTree.Directional localDirectional = new QuadTree.Directional(this.quadTree);
                // East is set when the box's left edge is past x + size, which no west or EQUALS
                // object can reach. West uses p1x + boxSize, which is at least p2x, so it is set
                // only when the whole box lies left of x. A node at (0,0) of size 10 and a box
                // (12,1) to (14,3) skip NW, SW and EQUALS.
                if (p1x > x + thisSize)
                {
                    localDirectional.east();
                }
                if (p1x + boxSize < x)
                {
                    localDirectional.west();
                }
                directional.join(localDirectional);
                localDirectional.clear();
                if (p1y > y + thisSize)
                {
                    localDirectional.south();
                }
                if (p1y + boxSize < y)
                {
                    localDirectional.north();
                }
                directional.join(localDirectional);
                // biggerNode is never cleared in this overload, so BIGGER is always searched.
                if (children[0] != null && directional.biggerNode)
                {
                    children[0].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[1] != null && directional.northEast)
                {
                    children[1].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[4] != null && directional.southEast)
                {
                    children[4].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[3] != null && directional.southWest)
                {
                    children[3].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[2] != null && directional.northWest)
                {
                    children[2].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[5] != null && directional.equalsNode)
                {
                    children[5].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y);
                }
            }

            /// <summary>
            /// Combines the overlap test with strict minimums on width and height, as in
            /// findAtPoint with minimums.
            /// </summary>
            public virtual void findTouchingBox(Vector foundObjects, float p1x, float p1y, float p2x, float p2y, float minimumWidth, float minimumHeight)
            {
                if (((width > minimumWidth) && (height > minimumHeight)) && (p1x <= x + width) && (p2x >= x) && (p1y <= y + height) && (p2y >= y))
                {
                    foundObjects.addElement(item);
                }
                if (children == null)
                {
                    return;
                }
                QuadTree.Directional directional = new QuadTree.Directional(quadTree);
                float thisSize = getSize();
                float boxSize = getSize(p1x,p1y,p2x,p2y);
                float minimumSize = getSize(minimumWidth,minimumHeight);
                // Minimums larger than this node's size rule out every object in the quadrant and
                // EQUALS subtrees, so only BIGGER is searched.
                if (minimumSize > thisSize)
                {
                    directional.bigger();
                }
                else
                {
                    QuadTree.Directional localDirectional = new QuadTree.Directional(this.quadTree);
                    if (p1x > x + thisSize)
                    {
                        localDirectional.east();
                    }
                    if (p1x + boxSize < x)
                    {
                        localDirectional.west();
                    }
                    directional.join(localDirectional);
                    localDirectional.clear();
                    if (p1y > y + thisSize)
                    {
                        localDirectional.south();
                    }
                    if (p1y + boxSize < y)
                    {
                        localDirectional.north();
                    }
                    directional.join(localDirectional);
                }
                if (children[0] != null && directional.biggerNode)
                {
                    children[0].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y,minimumWidth,minimumHeight);
                }
                if (children[1] != null && directional.northEast)
                {
                    children[1].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y,minimumWidth,minimumHeight);
                }
                if (children[4] != null && directional.southEast)
                {
                    children[4].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y,minimumWidth,minimumHeight);
                }
                if (children[3] != null && directional.southWest)
                {
                    children[3].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y,minimumWidth,minimumHeight);
                }
                if (children[2] != null && directional.northWest)
                {
                    children[2].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y,minimumWidth,minimumHeight);
                }
                if (children[5] != null && directional.equalsNode)
                {
                    children[5].findTouchingBox(foundObjects,p1x,p1y,p2x,p2y,minimumWidth,minimumHeight);
                }
            }

            /// <summary>
            /// Finds objects lying inside the box given by its min and max corners; unlike the
            /// other searches, the flags also decide whether this node's own object is taken.
            /// </summary>
            public virtual void findInBox(Vector foundObjects, float p1x, float p1y, float p2x, float p2y)
            {
                QuadTree.Directional directional = new QuadTree.Directional(quadTree);
                // A box smaller than this node cannot hold anything below BIGGER or EQUALS, whose
                // objects are at least this node's size, so both are skipped; e.g. a box 6 wide
                // and 3 high against a node of size 10.
                if (getSize(p1x,p1y,p2x,p2y) < getSize())
                {
                    directional.smaller();
                }
                QuadTree.Directional localDirectional = new QuadTree.Directional(this.quadTree);
                // For containment an object's origin must lie at or past the box's min corner: a
                // box starting right of x rules out the west subtrees and EQUALS, and a box ending
                // left of x rules out the east ones; likewise for y.
                if (p1x > x)
                {
                    localDirectional.east();
                }
                if (p2x < x)
                {
                    localDirectional.west();
                }
                directional.join(localDirectional);
                localDirectional.clear();
                if (p1y > y)
                {
                    localDirectional.south();
                }
                if (p2y < y)
                {
                    localDirectional.north();
                }
                directional.join(localDirectional);
                // All four quadrant flags survive only when the node's origin lies within the box,
                // edges included; the far edges must then be strictly inside. For box (0,0) to
                // (10,10), a node at (2,2) sized 3 by 3 is taken, one sized 8 by 3 is not.
                if (directional.hasAllDirectionsOrEquals() && x + width < p2x && y + height < p2y)
                {
                    foundObjects.addElement(item);
                }
                if (children == null)
                {
                    return;
                }
                if (children[0] != null && directional.biggerNode)
                {
                    children[0].findInBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[1] != null && directional.northEast)
                {
                    children[1].findInBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[4] != null && directional.southEast)
                {
                    children[4].findInBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[3] != null && directional.southWest)
                {
                    children[3].findInBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[2] != null && directional.northWest)
                {
                    children[2].findInBox(foundObjects,p1x,p1y,p2x,p2y);
                }
                if (children[5] != null && directional.equalsNode)
                {
                    children[5].findInBox(foundObjects,p1x,p1y,p2x,p2y);
                }
            }
        }

        /// <summary>
        /// Mutable counter passed through Node.insert so the whole descent adds to one depth value.
        /// </summary>
        public class DepthInt
        {
            public int depth;
            [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
            private QuadTree quadTree;

            public DepthInt(QuadTree outer)
            {
                quadTree = outer;
            }
        }

        /// <summary>
        /// Mask of which child slots a search may enter, all true at construction; each narrowing
        /// call only clears flags, so a mask can shrink but grows back only through clear.
        /// </summary>
        public class Directional
        {
            public bool northEast;
            public bool southEast;
            public bool northWest;
            public bool southWest;
            public bool biggerNode;
            public bool equalsNode;
            [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
            private QuadTree quadTree;

            /// <summary>
            /// Keeps only slots allowed by both masks; searches test x and y separately and join
            /// the results.
            /// </summary>
            public virtual void join(Directional otherDirectional)
            {
                northEast = northEast && otherDirectional.northEast;
                southEast = southEast && otherDirectional.southEast;
                northWest = northWest && otherDirectional.northWest;
                southWest = southWest && otherDirectional.southWest;
                biggerNode = biggerNode && otherDirectional.biggerNode;
                equalsNode = equalsNode && otherDirectional.equalsNode;
            }

            /// <summary>
            /// True when every quadrant is still allowed, which findInBox reads as the node's
            /// origin lying within the box.
            /// </summary>
            public virtual bool hasAllDirectionsOrEquals()
            {
                return (((northWest && northEast && southWest && southEast) || equalsNode));
            }

            public virtual void clear()
            {
                northEast = true;
                southEast = true;
                northWest = true;
                southWest = true;
                biggerNode = true;
                equalsNode = true;
            }

            /// <summary>
            /// Rules out the west quadrants and EQUALS; west, south and north do the same for their
            /// own opposite sides. None of the four touches biggerNode.
            /// </summary>
            public virtual void east()
            {
                northWest = false;
                southWest = false;
                equalsNode = false;
            }

            public virtual void west()
            {
                northEast = false;
                southEast = false;
                equalsNode = false;
            }

            public virtual void south()
            {
                northWest = false;
                northEast = false;
                equalsNode = false;
            }

            public virtual void north()
            {
                southWest = false;
                southEast = false;
                equalsNode = false;
            }

            /// <summary>
            /// Leaves only the EQUALS slot allowed.
            /// </summary>
            public virtual void equals()
            {
                southWest = false;
                southEast = false;
                northWest = false;
                northEast = false;
                biggerNode = false;
            }

            /// <summary>
            /// Leaves only BIGGER allowed, for queries whose minimum size exceeds the node's.
            /// </summary>
            public virtual void bigger()
            {
                southWest = false;
                southEast = false;
                northWest = false;
                northEast = false;
                equalsNode = false;
            }

            public virtual void smallerOrEquals()
            {
                biggerNode = false;
            }

            /// <summary>
            /// Rules out BIGGER and EQUALS, for queries smaller than the node; smallerOrEquals
            /// above rules out only BIGGER.
            /// </summary>
            public virtual void smaller()
            {
                biggerNode = false;
                equalsNode = false;
            }

            public Directional(QuadTree outer)
            {
                quadTree = outer;
                northEast = true;
                southEast = true;
                northWest = true;
                southWest = true;
                biggerNode = true;
                equalsNode = true;
            }
        }
        /// <summary>
        /// Most nodes passed by any single insert so far; an insert that only sets the root counts
        /// 0.
        /// </summary>
        private int depth;
        /// <summary>
        /// Counts each insert; size returns it.
        /// </summary>
        private int items;

        /// <summary>
        /// Runs only under the write lock. With an empty tree the object becomes the root at once;
        /// otherwise the descent parks a leaf that writeUnlock or the last readUnlock links. A
        /// third insert placed under the root's occupied first slot has depth 2.
        /// </summary>
        private void doInsert(object @object, Rectangle2D position)
        {
            QuadTree.DepthInt depth = new QuadTree.DepthInt(this);
            depth.depth = 0;
            QuadTree.Node root = locker.getRoot();
            if (root == null)
            {
                locker.setRoot(new QuadTree.Node(this,@object,(float) position.getX(),(float) position.getY(),(float) position.getWidth(),(float) position.getHeight()));
            }
            else
            {
                root.insert(locker,@object,(float) position.getX(),(float) position.getY(),(float) position.getWidth(),(float) position.getHeight(),depth);
            }
            if (depth.depth > this.depth)
            {
                this.depth = depth.depth;
            }
            items++;
        }

        /// <summary>
        /// Each query takes the read lock, walks from the root into a fresh Vector and releases the
        /// lock; an empty tree gives an empty Vector. A leaf parked during the walk is not seen by
        /// it.
        /// </summary>
        public virtual Vector findAtPoint(Point2D point)
        {
            locker.readLock();
            Vector found = new Vector();
            QuadTree.Node root = locker.getRoot();
            if (root != null)
            {
                root.findAtPoint(found,(float) point.getX(),(float) point.getY());
            }
            locker.readUnlock();
            return found;
        }

        public virtual Vector findAtPoint(Point2D point, float minimumWidth, float minimumHeight)
        {
            locker.readLock();
            Vector found = new Vector();
            QuadTree.Node root = locker.getRoot();
            if (root != null)
            {
                root.findAtPoint(found,(float) point.getX(),(float) point.getY(),minimumWidth,minimumHeight);
            }
            locker.readUnlock();
            return found;
        }

        /// <summary>
        /// The rectangle is passed as its min corner and max corner, which findInBox and
        /// findTouchingBox expect.
        /// </summary>
        public virtual Vector findInBox(Rectangle2D position)
        {
            locker.readLock();
            Vector found = new Vector();
            QuadTree.Node root = locker.getRoot();
            if (root != null)
            {
                root.findInBox(found,(float) position.getX(),(float) position.getY(),(float) position.getMaxX(),(float) position.getMaxY());
            }
            locker.readUnlock();
            return found;
        }

        public virtual Vector findTouchingBox(Rectangle2D position)
        {
            locker.readLock();
            Vector found = new Vector();
            QuadTree.Node root = locker.getRoot();
            if (root != null)
            {
                root.findTouchingBox(found,(float) position.getX(),(float) position.getY(),(float) position.getMaxX(),(float) position.getMaxY());
            }
            locker.readUnlock();
            return found;
        }

        public virtual Vector findTouchingBox(Rectangle2D position, float minimumWidth, float minimumHeight)
        {
            locker.readLock();
            Vector found = new Vector();
            QuadTree.Node root = locker.getRoot();
            if (root != null)
            {
                root.findTouchingBox(found,(float) position.getX(),(float) position.getY(),(float) position.getMaxX(),(float) position.getMaxY(),minimumWidth,minimumHeight);
            }
            locker.readUnlock();
            return found;
        }

        public virtual Vector getAll()
        {
            locker.readLock();
            Vector found = new Vector();
            QuadTree.Node root = locker.getRoot();
            if (root != null)
            {
                root.getAll(found);
            }
            locker.readUnlock();
            return found;
        }

        /// <summary>
        /// Holds the write lock for the descent only; the leaf is linked on writeUnlock when no
        /// reader is inside, or by the last reader to leave.
        /// </summary>
        public virtual void insert(object @object, Rectangle2D position)
        {
            locker.writeLock();
            doInsert(@object, position);
            locker.writeUnlock();
        }

        /// <summary>
        /// Inserts pairs in step, each under its own write lock, since the locker holds one pending
        /// node at a time; positions must have at least as many elements as objects, or its
        /// iterator runs out.
        /// </summary>
        public virtual void insert(Collection objects, Collection positions)
        {
            Iterator objectIterator = objects.iterator();

            Iterator positionIterator = positions.iterator();

            while (objectIterator.hasNext())
            {
                object o = objectIterator.next();

                insert(o, (Rectangle2D) positionIterator.next());
            }
        }

        /// <summary>
        /// Calls the operation on every stored object while holding the read lock; the finally
        /// releases the lock even when the operation throws, and any pending insert waits until it
        /// does.
        /// </summary>
        public virtual void operateOnAll(QuadTreeOperation operation)
        {
            locker.readLock();
            try
            {
                QuadTree.Node root = locker.getRoot();
                if (root != null)
                {
                    root.operateOnAll(operation);
                }
            }
            finally
            {
                locker.readUnlock();
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void remove(object @object, Rectangle2D position)
        {
            locker.writeLock();
            locker.writeUnlock();
        }

        public virtual int size()
        {
            return items;
        }

        /// <summary>
        /// Starts empty with no root; the first insert becomes the root.
        /// </summary>
        public QuadTree()
        {
            depth = 0;
            items = 0;
            locker = new QuadTree.Locker(this);
        }
    }
}
