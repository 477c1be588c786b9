/*
 * Stores objects keyed by float rectangles in a tree where each node holds one item and up to six
 * children: four quadrants around the node's (x, y) point, one slot for larger items and one for
 * an item at the same point with the same larger side. Public QuadTree methods take the Locker's
 * read or write lock, fetch the root through it and pass the work to recursive Node methods, which
 * fill a Vector or run a QuadTreeOperation on each item. An insert only stages its new node in the
 * Locker, which links the node into its parent once no reader holds the lock; readers arriving
 * meanwhile wait for that. Directional holds per-slot flags that searches clear to skip subtrees,
 * and DepthInt carries a counter down the insert recursion.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using drasalix.chess.geom;
using com.ms.vjsharp.util;
using java.lang;
using java.util;

namespace drasalix.chess
{
	public partial class QuadTree
	{
		/// <summary>
		/// Slot indices into Node.children, with NODES as the array length. BIGGER takes rectangles
		/// whose larger side exceeds the node's; EQUALS takes one with the same x, y and larger
		/// side.
		/// </summary>
		public const sbyte BIGGER = 0;

		public const sbyte NE = 1;

		public const sbyte NW = 2;

		public const sbyte SW = 3;

		public const sbyte SE = 4;

		public const sbyte EQUALS = 5;

		public const sbyte NODES = 6;

		/// <summary>
		/// Largest number of nodes any single insert has walked through; an insert into an empty
		/// tree sets the root directly and leaves this at 0.
		/// </summary>
		private int depth;

		/// <summary>
		/// Counts calls to insert, duplicates included; size() reports it.
		/// </summary>
		private int items;

		public virtual int size() => items;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void remove(object @object, Rectangle2D position)
		{
			locker.writeLock();
			locker.writeUnlock();
		}

		/// <summary>
		/// Holds the write lock, so writers run one at a time while readers may still be inside. An
		/// empty tree gets its root set directly; otherwise Node.insert descends and stages the new
		/// node, which writeUnlock links if no reader is active, or else the last reader's
		/// readUnlock does. Example: inserting under a root with no children counts depth 1.
		/// </summary>
		public virtual void insert(object @object, Rectangle2D position)
		{
			locker.writeLock();
			DepthInt depth = new DepthInt(this);
			depth.depth = 0;
			Node root = locker.getRoot();
			if (root == null)
				locker.setRoot(new Node(this, @object, (float)position.getX(), (float)position.getY(), (float)position.getWidth(),
					(float)position.getHeight()));
			else
				root.insert(locker, @object, (float)position.getX(), (float)position.getY(), (float)position.getWidth(),
					(float)position.getHeight(), depth);
			if (depth.depth > this.depth)
				this.depth = depth.depth;
			items++;
			locker.writeUnlock();
		}

		/// <summary>
		/// Collects every item in pre-order: a node's item, then its BIGGER, NE, SE, SW, NW and
		/// EQUALS subtrees. An empty tree gives an empty Vector.
		/// </summary>
		public virtual Vector getAll()
		{
			locker.readLock();
			Vector vector = new Vector();
			Node root = locker.getRoot();
			if (root != null)
				root.getAll(vector);
			locker.readUnlock();
			return vector;
		}

		/// <summary>
		/// The read lock is released in finally, so an exception thrown from operate still lowers
		/// the reader count and lets a staged insert be applied.
		/// </summary>
		public virtual void operateOnAll(QuadTreeOperation operation)
		{
			locker.readLock();
			try
			{
				Node root = locker.getRoot();
				if (root != null)
					root.operateOnAll(operation);
			}
			finally
			{
				locker.readUnlock();
			}
		}

		/// <summary>
		/// Finds items whose rectangle contains the point, edges included.
		/// </summary>
		public virtual Vector findAtPoint(Point2D point)
		{
			locker.readLock();
			Vector vector = new Vector();
			Node root = locker.getRoot();
			if (root != null)
				root.findAtPoint(vector, (float)point.getX(), (float)point.getY());
			locker.readUnlock();
			return vector;
		}

		/// <summary>
		/// An item counts only when its width and height both exceed the minimums, and subtrees are
		/// pruned by those minimums too.
		/// </summary>
		public virtual Vector findAtPoint(Point2D point, float minimumWidth, float minimumHeight)
		{
			locker.readLock();
			Vector vector = new Vector();
			Node root = locker.getRoot();
			if (root != null)
				root.findAtPoint(vector, (float)point.getX(), (float)point.getY(), minimumWidth, minimumHeight);
			locker.readUnlock();
			return vector;
		}

		/// <summary>
		/// Passes the rectangle as its corners (x, y) and (maxX, maxY); Node.findInBox decides what
		/// lies inside.
		/// </summary>
		public virtual Vector findInBox(Rectangle2D position)
		{
			locker.readLock();
			Vector vector = new Vector();
			Node root = locker.getRoot();
			if (root != null)
				root.findInBox(vector, (float)position.getX(), (float)position.getY(), (float)position.getMaxX(),
					(float)position.getMaxY());
			locker.readUnlock();
			return vector;
		}

		/// <summary>
		/// Finds items whose rectangle overlaps the given one; shared edges count as overlap.
		/// </summary>
		public virtual Vector findTouchingBox(Rectangle2D position)
		{
			locker.readLock();
			Vector vector = new Vector();
			Node root = locker.getRoot();
			if (root != null)
				root.findTouchingBox(vector, (float)position.getX(), (float)position.getY(), (float)position.getMaxX(),
					(float)position.getMaxY());
			locker.readUnlock();
			return vector;
		}

		public virtual Vector findTouchingBox(Rectangle2D position, float minimumWidth, float minimumHeight)
		{
			locker.readLock();
			Vector vector = new Vector();
			Node root = locker.getRoot();
			if (root != null)
				root.findTouchingBox(vector, (float)position.getX(), (float)position.getY(), (float)position.getMaxX(),
					(float)position.getMaxY(), minimumWidth, minimumHeight);
			locker.readUnlock();
			return vector;
		}

		/// <summary>
		/// Starts empty; the Locker made here holds the root from then on.
		/// </summary>
		public QuadTree()
		{
			depth = 0;
			items = 0;
			locker = new Locker(this);
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public new virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override string ToString() => ObjectImpl.jloToString(this);

		/// <summary>
		/// Guards the tree: readers share it, and a new node is linked in only while no reader is in.
		/// </summary>
		private Locker locker;

		[JavaFlags(32)]
		[InnerAttribute()]
		internal partial class Locker
		{
			private readonly QuadTree outer;
			private Node root;
			/// <summary>
			/// The one insert waiting for the readers to leave: the new node, its parent and its slot.
			/// </summary>
			private Node newParentNode;
			private Node newChildNode;
			/// <summary>
			/// Index into the parent's children array, one of the slot constants.
			/// </summary>
			private int newPosition;
			/// <summary>
			/// Readers between readLock and readUnlock; a staged node is linked only when this is
			/// 0.
			/// </summary>
			private int readLockCount;
			/// <summary>
			/// Readers never check this flag; it only keeps a second writer out.
			/// </summary>
			private bool writeLocked;

			
			/// <summary>
			/// Stores one pending child insert, which is applied once no reader holds the lock;
			/// writeLock keeps a second writer out until then.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  newNode(drasalix.chess.QuadTree.Node parentNode, drasalix.chess.QuadTree.Node childNode, int position)
			{
				newParentNode = parentNode;
				newChildNode = childNode;
				newPosition = position;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual drasalix.chess.QuadTree.Node getRoot()
			{
				return root;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  setRoot(drasalix.chess.QuadTree.Node value)
			{
				root = value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  readLock()
			{
				// Blocks while a node is staged, so no reader starts until the link is made. An
				// interrupt ends the wait and the reader is still counted. Searches can run while
				// a writer walks the tree, since only a staged node stops them.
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
				// The last reader to leave applies any staged insert.
				readLockCount--;
				this.updateIfPossible();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  updateIfPossible()
			{
				// Runs under the Locker monitor, so the parent's children array is created and
				// filled while no reader is inside. notifyAll wakes readers and writers blocked on
				// the staged node.
				if (readLockCount == 0 && newChildNode != null)
				{
					if (newParentNode.children == null)
						newParentNode.children = new drasalix.chess.QuadTree.Node[NODES];
					newParentNode.children[newPosition] = newChildNode;
					newParentNode = null ;
					newChildNode = null ;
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
					// interrupt stops the wait and the lock is still taken.
					while (writeLocked || newChildNode != null)
						ObjectImpl.wait(this);
				}
				catch (java.lang.InterruptedException)
				{
				}
				writeLocked = true;
				// Readers already inside are not waited for; the writer only yields once before
				// walking the tree.
				if (readLockCount > 0)
					java.lang.Thread.@yield();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  writeUnlock()
			{
				// Applies the staged node if no reader is active and wakes every waiter; if
				// readers remain, the node stays staged and newcomers keep waiting until the last
				// readUnlock.
				writeLocked = false;
				this.updateIfPossible();
				ObjectImpl.notifyAll(this);
			}
			
			[JavaFlags(0)]
			public Locker(QuadTree enclosing)
			{
				outer = enclosing;
				// A null tree raises NullPointerException after outer is assigned.
				if (enclosing == null)
					throw new java.lang.NullPointerException();
				readLockCount = 0;
				writeLocked = false;
			}
			
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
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
		/// One stored item with its rectangle; children stays null until Locker.updateIfPossible
		/// links the first child.
		/// </summary>
		[InnerAttribute]
		[JavaFlags(34)]
		internal class Node
		{
			[JavaFlags(0)]
			public float x;

			[JavaFlags(0)]
			public float y;

			[JavaFlags(0)]
			public float width;

			[JavaFlags(0)]
			public float height;

			[JavaFlags(0)]
			public object item;

			[JavaFlags(0)]
			public Node[] children;

			[JavaFlags(0x8002)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			private readonly QuadTree outerThis;

			[JavaFlags(0)]
			public Node(QuadTree quadTree, object @object, float ix, float iy, float iwidth, float iheight)
			{
				outerThis = quadTree;
				if (quadTree == null)
					ObjectImpl.getClass(quadTree);
				children = null;
				item = @object;
				x = ix;
				y = iy;
				width = iwidth;
				height = iheight;
			}

			/// <summary>
			/// Larger of the two sides; nodes are placed and searches pruned by this single size.
			/// Example: 3 by 7 gives 7.
			/// </summary>
			[JavaFlags(0)]
			public virtual float getSize(float aWidth, float aHeight) => aWidth > aHeight ? aWidth : aHeight;

			[JavaFlags(0)]
			public virtual float getSize(float p1x, float p1y, float p2x, float p2y) => getSize(p2x - p1x, p2y - p1y);

			[JavaFlags(0)]
			public virtual float getSize() => width > height ? width : height;

			/// <summary>
			/// Picks a slot for the new rectangle relative to this node, descends if that slot is
			/// occupied, and otherwise stages a new node. A larger rectangle goes to BIGGER; else
			/// the (ix, iy) point decides, with larger y counted as south. With this node at (10,
			/// 10) sized 4 by 4: (12, 8, 2, 2) goes NE, (9, 11, 1, 1) goes SW, (10, 12, 1, 1) goes
			/// SE, (10, 10, 2, 2) goes NE for being smaller, and (10, 10, 4, 4) goes EQUALS.
			/// </summary>
			[JavaFlags(0)]
			public virtual void insert(Locker locker, object @object, float ix, float iy, float iwidth,
				float iheight, DepthInt depth)
			{
				depth.depth++;
				sbyte newNodePosition;
				float size = getSize(iwidth, iheight);
				float thisSize = this.getSize();
				if (size > thisSize)
					newNodePosition = BIGGER;
				else if (ix > x)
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

				else if (ix < x)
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

				else if (iy > y)
				{
					newNodePosition = SE;
				}
				else if (iy < y || size < thisSize)
				{
					newNodePosition = NE;
				}
				else
				{
					newNodePosition = EQUALS;
				}
				if (children != null && children[newNodePosition] != null)
				{
					children[newNodePosition].insert(locker, @object, ix, iy, iwidth, iheight, depth);
					return;
				}

				// Staged, not linked: the parent's children change only inside
				// Locker.updateIfPossible.
				locker.newNode(this, new Node(outerThis, @object, ix, iy, iwidth, iheight), newNodePosition);
			}

			[JavaFlags(0)]
			public virtual void getAll(Vector foundObjects)
			{
				foundObjects.addElement(item);
				if (children == null)
					return;
				if (children[BIGGER] != null)
					children[BIGGER].getAll(foundObjects);
				if (children[NE] != null)
					children[NE].getAll(foundObjects);
				if (children[SE] != null)
					children[SE].getAll(foundObjects);
				if (children[SW] != null)
					children[SW].getAll(foundObjects);
				if (children[NW] != null)
					children[NW].getAll(foundObjects);
				if (children[EQUALS] != null)
					children[EQUALS].getAll(foundObjects);
			}

			/// <summary>
			/// Visits items in the same order as getAll.
			/// </summary>
			[JavaFlags(0)]
			public virtual void operateOnAll(QuadTreeOperation operation)
			{
				operation.operate(item);
				if (children == null)
					return;
				if (children[BIGGER] != null)
					children[BIGGER].operateOnAll(operation);
				if (children[NE] != null)
					children[NE].operateOnAll(operation);
				if (children[SE] != null)
					children[SE].operateOnAll(operation);
				if (children[SW] != null)
					children[SW].operateOnAll(operation);
				if (children[NW] != null)
					children[NW].operateOnAll(operation);
				if (children[EQUALS] != null)
					children[EQUALS].operateOnAll(operation);
			}

			/// <summary>
			/// Adds the item when the point is inside, edges included, then visits the children not
			/// ruled out. A point more than one node size east of x drops NW, SW and EQUALS, one
			/// west of x drops NE, SE and EQUALS, and likewise south and north; BIGGER is always
			/// visited. Example: node at (10, 10) with size 4 and point (20, 12): 20 &gt; 14 drops
			/// the west side, and 12 lies within 10 to 14, so NE and SE stay.
			/// </summary>
			[JavaFlags(0)]
			public virtual void findAtPoint(Vector foundObjects, float ix, float iy)
			{
				if (ix <= x + width && ix >= x && iy <= y + height && iy >= y)
					foundObjects.addElement(item);
				if (children == null)
					return;
				Directional directional = new Directional(outerThis);
				float size = this.getSize();
				if (ix > x + size)
					directional.east();
				if (ix < x)
					directional.west();
				Directional localDirectional = new Directional(outerThis);
				if (iy > y + size)
					localDirectional.south();
				if (iy < y)
					localDirectional.north();
				directional.join(localDirectional);
				if (children[BIGGER] != null)
					children[BIGGER].findAtPoint(foundObjects, ix, iy);
				if (children[NE] != null && directional.northEast)
					children[NE].findAtPoint(foundObjects, ix, iy);
				if (children[SE] != null && directional.southEast)
					children[SE].findAtPoint(foundObjects, ix, iy);
				if (children[SW] != null && directional.southWest)
					children[SW].findAtPoint(foundObjects, ix, iy);
				if (children[NW] != null && directional.northWest)
					children[NW].findAtPoint(foundObjects, ix, iy);
				if (children[EQUALS] != null && directional.equalsBranch)
					children[EQUALS].findAtPoint(foundObjects, ix, iy);
			}

			/// <summary>
			/// Same pruning as the plain point search, except that when the larger minimum exceeds
			/// this node's size only BIGGER is visited. Width and height must be strictly above the
			/// minimums, so a 5 by 5 item is skipped for minimums of 5.
			/// </summary>
			[JavaFlags(0)]
			public virtual void findAtPoint(Vector foundObjects, float ix, float iy, float minimumWidth,
				float minimumHeight)
			{
				if (width > minimumWidth && height > minimumHeight && ix <= x + width && ix >= x && iy <= y + height &&
				    iy >= y)
					foundObjects.addElement(item);
				if (children == null)
					return;
				Directional directional = new Directional(outerThis);
				float thisSize = this.getSize();
				if (getSize(minimumWidth, minimumHeight) > thisSize)
					directional.bigger();
				else
				{
					Directional localDirectional = new Directional(outerThis);
					if (ix > x + thisSize)
						localDirectional.east();
					if (ix < x)
						localDirectional.west();
					directional.join(localDirectional);
					// clear() sets every flag back to true, so the y test starts afresh.
					localDirectional.clear();
					if (iy > y + thisSize)
						localDirectional.south();
					if (iy < y)
						localDirectional.north();
					directional.join(localDirectional);
				}
				if (children[BIGGER] != null && directional.biggerBranch)
					children[BIGGER].findAtPoint(foundObjects, ix, iy, minimumWidth, minimumHeight);
				if (children[NE] != null && directional.northEast)
					children[NE].findAtPoint(foundObjects, ix, iy, minimumWidth, minimumHeight);
				if (children[SE] != null && directional.southEast)
					children[SE].findAtPoint(foundObjects, ix, iy, minimumWidth, minimumHeight);
				if (children[SW] != null && directional.southWest)
					children[SW].findAtPoint(foundObjects, ix, iy, minimumWidth, minimumHeight);
				if (children[NW] != null && directional.northWest)
					children[NW].findAtPoint(foundObjects, ix, iy, minimumWidth, minimumHeight);
				if (children[EQUALS] != null && directional.equalsBranch)
					children[EQUALS].findAtPoint(foundObjects, ix, iy, minimumWidth, minimumHeight);
			}

			/// <summary>
			/// Adds the item on overlap, edges included, then prunes: east uses this node's size,
			/// west and north use the box's larger side. Example: node at (10, 10) size 4 and box
			/// (0, 0)-(3, 3): 0 + 3 &lt; 10 fires both west and north, leaving only NW and BIGGER.
			/// </summary>
			[JavaFlags(0)]
			public virtual void findTouchingBox(Vector foundObjects, float p1x, float p1y, float p2x, float p2y)
			{
				if (p1x <= x + width && p2x >= x && p1y <= y + height && p2y >= y)
					foundObjects.addElement(item);
				if (children == null)
					return;
				Directional directional = new Directional(outerThis);
				float size = this.getSize();
				float boxSize = getSize(p1x, p1y, p2x, p2y);
				Directional localDirectional = new Directional(outerThis);
				if (p1x > x + size)
					localDirectional.east();
				if (p1x + boxSize < x)
					localDirectional.west();
				directional.join(localDirectional);
				localDirectional.clear();
				if (p1y > y + size)
					localDirectional.south();
				if (p1y + boxSize < y)
					localDirectional.north();
				directional.join(localDirectional);
				if (children[BIGGER] != null && directional.biggerBranch)
					children[BIGGER].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[NE] != null && directional.northEast)
					children[NE].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[SE] != null && directional.southEast)
					children[SE].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[SW] != null && directional.southWest)
					children[SW].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[NW] != null && directional.northWest)
					children[NW].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[EQUALS] != null && directional.equalsBranch)
					children[EQUALS].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y);
			}

			/// <summary>
			/// Adds the strict minimum-size test to the overlap test and, like the minimum point
			/// search, visits only BIGGER when the larger minimum exceeds this node's size.
			/// </summary>
			[JavaFlags(0)]
			public virtual void findTouchingBox(Vector foundObjects, float p1x, float p1y, float p2x, float p2y,
				float minimumWidth, float minimumHeight)
			{
				if (width > minimumWidth && height > minimumHeight && p1x <= x + width && p2x >= x && p1y <= y + height &&
				    p2y >= y)
					foundObjects.addElement(item);
				if (children == null)
					return;
				Directional directional = new Directional(outerThis);
				float size = this.getSize();
				float boxSize = getSize(p1x, p1y, p2x, p2y);
				if (getSize(minimumWidth, minimumHeight) > size)
					directional.bigger();

				else
				{
					Directional localDirectional = new Directional(outerThis);
					if (p1x > x + size)
						localDirectional.east();
					if (p1x + boxSize < x)
						localDirectional.west();
					directional.join(localDirectional);
					localDirectional.clear();
					if (p1y > y + size)
						localDirectional.south();
					if (p1y + boxSize < y)
						localDirectional.north();
					directional.join(localDirectional);
				}
				if (children[BIGGER] != null && directional.biggerBranch)
					children[BIGGER].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y, minimumWidth, minimumHeight);
				if (children[NE] != null && directional.northEast)
					children[NE].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y, minimumWidth, minimumHeight);
				if (children[SE] != null && directional.southEast)
					children[SE].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y, minimumWidth, minimumHeight);
				if (children[SW] != null && directional.southWest)
					children[SW].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y, minimumWidth, minimumHeight);
				if (children[NW] != null && directional.northWest)
					children[NW].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y, minimumWidth, minimumHeight);
				if (children[EQUALS] != null && directional.equalsBranch)
					children[EQUALS].findTouchingBox(foundObjects, p1x, p1y, p2x, p2y, minimumWidth, minimumHeight);
			}

			/// <summary>
			/// Looks for items inside the box. smaller() drops BIGGER and EQUALS when the box's
			/// larger side is below this node's. Each direction test compares a box edge with (x,
			/// y): a box starting right of x drops west slots, one ending left of x drops east
			/// slots, and likewise for y. Every direction also clears EQUALS and two quadrants, so
			/// hasAllDirectionsOrEquals holds exactly when (x, y) lies within the box, edges
			/// included.
			/// </summary>
			[JavaFlags(0)]
			public virtual void findInBox(Vector foundObjects, float p1x, float p1y, float p2x, float p2y)
			{
				Directional directional = new Directional(outerThis);
				if (getSize(p1x, p1y, p2x, p2y) < this.getSize())
					directional.smaller();
				Directional localDirectional = new Directional(outerThis);
				if (p1x > x)
					localDirectional.east();
				if (p2x < x)
					localDirectional.west();
				directional.join(localDirectional);
				localDirectional.clear();
				if (p1y > y)
					localDirectional.south();
				if (p2y < y)
					localDirectional.north();
				directional.join(localDirectional);
				// The far corner must also lie strictly inside. Example: box (0, 0)-(10, 10) and
				// node (2, 2, 3, 3): no direction fires and 5 < 10 on both axes, so it is added; a
				// node (2, 2, 8, 3) reaches 10 and is left out.
				if (directional.hasAllDirectionsOrEquals() && x + width < p2x && y + height < p2y)
					foundObjects.addElement(item);
				if (children == null)
					return;
				if (children[BIGGER] != null && directional.biggerBranch)
					children[BIGGER].findInBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[NE] != null && directional.northEast)
					children[NE].findInBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[SE] != null && directional.southEast)
					children[SE].findInBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[SW] != null && directional.southWest)
					children[SW].findInBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[NW] != null && directional.northWest)
					children[NW].findInBox(foundObjects, p1x, p1y, p2x, p2y);
				if (children[EQUALS] != null && directional.equalsBranch)
					children[EQUALS].findInBox(foundObjects, p1x, p1y, p2x, p2y);
			}

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227077)]
			public new virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override string ToString() => ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// Shared counter that Node.insert raises once per visited node, so QuadTree.insert can
		/// read the total after the recursion.
		/// </summary>
		[InnerAttribute]
		[JavaFlags(32)]
		public class DepthInt
		{
			[JavaFlags(0)]
			public int depth;

			[JavaFlags(0x8002)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			private readonly QuadTree outerThis;

			[JavaFlags(0)]
			public DepthInt(QuadTree quadTree)
			{
				outerThis = quadTree;
				if (quadTree == null)
					ObjectImpl.getClass(quadTree);
			}

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227077)]
			public new virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override string ToString() => ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// Flags for the child slots a search may still enter; all start true, and each direction
		/// method clears slots that cannot match.
		/// </summary>
		[InnerAttribute]
		[JavaFlags(32)]
		public class Directional
		{
			[JavaFlags(0)]
			public bool northEast;

			[JavaFlags(0)]
			public bool southEast;

			[JavaFlags(0)]
			public bool northWest;

			[JavaFlags(0)]
			public bool southWest;

			[JavaFlags(0)]
			public bool biggerBranch;

			[JavaFlags(0)]
			public bool equalsBranch;

			[JavaFlags(0x8002)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			private readonly QuadTree outerThis;

			/// <summary>
			/// ANDs each flag, so a slot survives only if both objects allow it; searches fill a
			/// second object per axis and join it in.
			/// </summary>
			[JavaFlags(0)]
			public virtual void join(Directional otherDirectional)
			{
				northEast &= otherDirectional.northEast;
				southEast &= otherDirectional.southEast;
				northWest &= otherDirectional.northWest;
				southWest &= otherDirectional.southWest;
				biggerBranch &= otherDirectional.biggerBranch;
				equalsBranch &= otherDirectional.equalsBranch;
			}

			[JavaFlags(0)]
			public virtual bool hasAllDirectionsOrEquals() => (northWest && northEast && southWest && southEast) || equalsBranch;

			/// <summary>
			/// Sets every flag back to true, the state of a new object, so the same object can
			/// serve the next axis.
			/// </summary>
			[JavaFlags(0)]
			public virtual void clear()
			{
				northEast = true;
				southEast = true;
				northWest = true;
				southWest = true;
				biggerBranch = true;
				equalsBranch = true;
			}

			/// <summary>
			/// The target is east of the node: west quadrants and EQUALS are dropped, BIGGER kept.
			/// </summary>
			[JavaFlags(0)]
			public virtual void east()
			{
				northWest = false;
				southWest = false;
				equalsBranch = false;
			}

			[JavaFlags(0)]
			public virtual void west()
			{
				northEast = false;
				southEast = false;
				equalsBranch = false;
			}

			[JavaFlags(0)]
			public virtual void south()
			{
				northWest = false;
				northEast = false;
				equalsBranch = false;
			}

			[JavaFlags(0)]
			public virtual void north()
			{
				southWest = false;
				southEast = false;
				equalsBranch = false;
			}

			/// <summary>
			/// Keeps only EQUALS.
			/// </summary>
			[JavaFlags(0)]
			public virtual void equals()
			{
				southWest = false;
				southEast = false;
				northWest = false;
				northEast = false;
				biggerBranch = false;
			}

			/// <summary>
			/// Keeps only BIGGER.
			/// </summary>
			[JavaFlags(0)]
			public virtual void bigger()
			{
				southWest = false;
				southEast = false;
				northWest = false;
				northEast = false;
				equalsBranch = false;
			}

			[JavaFlags(0)]
			public virtual void smallerOrEquals() => biggerBranch = false;

			/// <summary>
			/// Drops BIGGER and EQUALS, keeping the four quadrants.
			/// </summary>
			[JavaFlags(0)]
			public virtual void smaller()
			{
				biggerBranch = false;
				equalsBranch = false;
			}

			[JavaFlags(0)]
			public Directional(QuadTree quadTree)
			{
				outerThis = quadTree;
				if (quadTree == null)
					ObjectImpl.getClass(quadTree);
				northEast = true;
				southEast = true;
				northWest = true;
				southWest = true;
				biggerBranch = true;
				equalsBranch = true;
			}

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227077)]
			public new virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[JavaFlags(4227073)]
			public override string ToString() => ObjectImpl.jloToString(this);
		}
	}
}
