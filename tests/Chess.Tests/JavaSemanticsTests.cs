using System.Threading;
using com.ms.vjsharp.util;
using drasalix.chess.geom;
using Xunit;

namespace Chess.Tests
{
	/// <summary>
	/// The Java behaviour that the board's jobs rest on, grouped by kind.
	/// </summary>
	public class JavaSemanticsTests
	{
		[Fact]
		public void NumberConversionsFollowJava()
		{
			Assert.Equal(0, Utilities.doubleToInt(double.NaN));
			Assert.Equal(int.MaxValue, Utilities.doubleToInt(1e20));
			Assert.Equal(int.MinValue, Utilities.doubleToInt(double.NegativeInfinity));
			Assert.Equal(-2, Utilities.doubleToInt(-2.9));
			Assert.Equal(int.MaxValue, Utilities.floatToInt(3e9f));
			Assert.Equal(3L, java.lang.Math.round(2.5));
			Assert.Equal(-2L, java.lang.Math.round(-2.5));
			Assert.Equal(0L, java.lang.Math.round(double.NaN));
			Assert.Equal(1, java.lang.Math.round(0.5f));
			Assert.Equal(int.MinValue, java.lang.Math.abs(int.MinValue));
			Assert.Equal(-7, java.lang.Integer.parseInt("-7"));
			Assert.Throws<java.lang.NumberFormatException>(() => java.lang.Integer.parseInt(" 10"));
			Assert.Throws<java.lang.NumberFormatException>(() => java.lang.Integer.parseInt("2147483648"));
			Assert.Equal("null1", new java.lang.StringBuffer().append((string)null).append((object)1).ToString());
		}

		[Fact]
		public void CollectionsFollowJava()
		{
			java.util.Vector vector = new java.util.Vector();
			Point2D first = new Point2D.Double(1, 2);
			vector.addElement(first);
			vector.addElement(new Point2D.Float(3, 4));
			Point2D[] points = new Point2D[2];
			vector.copyInto(points);
			Assert.Same(first, points[0]);
			Assert.True(vector.removeElement(first));
			Assert.Throws<java.util.NoSuchElementException>(() => new java.util.Vector().lastElement());

			java.util.HashSet set = new java.util.HashSet();
			Assert.True(set.add(null));
			Assert.False(set.add(null));
			Assert.True(set.contains(null));

			java.util.TreeSet sorted = new java.util.TreeSet(new ByLength());
			sorted.add("ccc");
			sorted.add("a");
			Assert.False(sorted.add("b"));
			java.util.Iterator iterator = sorted.iterator();
			Assert.Equal("a", iterator.next());
			Assert.Equal("ccc", iterator.next());
			Assert.False(iterator.hasNext());

			java.util.Hashtable table = new java.util.Hashtable();
			Assert.Null(table.get("absent"));
			Assert.Throws<java.lang.NullPointerException>(() => table.put("key", null));

			java.util.StringTokenizer tokens = new java.util.StringTokenizer("200,,10,", ",");
			Assert.Equal("200", tokens.nextToken());
			Assert.Equal("10", tokens.nextToken());
			Assert.False(tokens.hasMoreTokens());
		}

		private class ByLength : java.util.Comparator
		{
			public int compare(object o1, object o2) => ((string)o1).Length - ((string)o2).Length;
		}

		[Fact]
		public void PropertiesAreStoredInJavaFileFormat()
		{
			string path = System.IO.Path.GetTempFileName();
			java.util.Properties properties = new java.util.Properties();
			properties.setProperty("color.key one", "1,2=3\u00e9");
			java.io.OutputStream output = new java.io.FileOutputStream(path);
			properties.store(output, "UserSettings");
			output.close();
			string[] lines = System.IO.File.ReadAllLines(path, System.Text.Encoding.GetEncoding("ISO-8859-1"));
			System.IO.File.Delete(path);
			Assert.Equal("#UserSettings", lines[0]);
			Assert.StartsWith("#", lines[1]);
			Assert.Equal("color.key\\ one=1,2\\=3\\u00E9", lines[2]);
			Assert.Null(properties.getProperty("absent"));
			Assert.Throws<java.lang.NullPointerException>(() => new java.io.FileOutputStream((java.io.File)null));
		}

		private class Waiter : java.lang.Thread
		{
			public readonly object monitor = new object();
			public volatile string result;

			public override void run()
			{
				lock (monitor)
				{
					try
					{
						com.ms.vjsharp.lang.ObjectImpl.wait(monitor);
						result = "notified";
					}
					catch (java.lang.InterruptedException)
					{
						result = "interrupted";
					}
				}
			}
		}

		[Fact]
		public void ThreadsWaitOnMonitorsAndClassesAreOnePerType()
		{
			Waiter waiter = new Waiter();
			waiter.start();
			for (int i = 0; i < 500 && waiter.result == null; i++)
			{
				lock (waiter.monitor)
					com.ms.vjsharp.lang.ObjectImpl.notifyAll(waiter.monitor);
				Thread.Sleep(10);
			}
			Assert.Equal("notified", waiter.result);

			bool interrupted = false;
			Thread sleeper = new Thread(() =>
			{
				try
				{
					java.lang.Thread.sleep(10000);
				}
				catch (java.lang.InterruptedException)
				{
					interrupted = true;
				}
			});
			sleeper.Start();
			sleeper.Interrupt();
			Assert.True(sleeper.Join(5000) && interrupted);

			Assert.Same(java.lang.Class.FromType(typeof(Waiter)), com.ms.vjsharp.lang.ObjectImpl.getClass(waiter));
			Assert.Throws<java.lang.NullPointerException>(() => com.ms.vjsharp.lang.ObjectImpl.getClass(null));
			Assert.IsType<drasalix.chess.QuadTreePieceStore>(java.lang.Class.FromType(typeof(drasalix.chess.QuadTreePieceStore)).newInstance());
			Assert.Throws<java.lang.InstantiationException>(() => java.lang.Class.FromType(typeof(drasalix.chess.PieceStore)).newInstance());
			Assert.Equal("lost", com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(new System.Exception("lost")).Message);
		}

		[Fact]
		public void GeometryFollowsJava()
		{
			Rectangle2D box = new Rectangle2D.Double(0, 0, 10, 10);
			Assert.True(box.contains(new Point2D.Double(0, 0)));
			Assert.False(box.contains(new Point2D.Double(10, 5)));
			Assert.False(box.intersects(new Rectangle2D.Double(10, 0, 5, 5)));
			Assert.False(box.intersects(new Rectangle2D.Double(2, 2, 0, 5)));
			Rectangle2D union = box.createUnion(new Rectangle2D.Double(20, -5, 1, 1));
			Assert.Equal(10, box.getMaxX());
			Assert.Equal(new[] { 0.0, -5, 21, 15 }, new[] { union.getX(), union.getY(), union.getWidth(), union.getHeight() });
			Rectangle2D copy = (Rectangle2D)box.MemberwiseClone();
			Assert.NotSame(box, copy);
			Assert.Equal(10, copy.getWidth());

			AffineTransform view = new AffineTransform();
			view.translate(5, 7);
			view.scale(2, -3);
			AffineTransform same = new AffineTransform(view);
			Assert.Equal(view, same);
			Point2D device = view.transform(new Point2D.Double(1, 1), null);
			Assert.Equal(new[] { 7.0, 4.0 }, new[] { device.getX(), device.getY() });
			Point2D back = view.inverseTransform(device, null);
			Assert.Equal(new[] { 1.0, 1.0 }, new[] { back.getX(), back.getY() });
			same.scale(0, 1);
			Assert.NotEqual(view, same);
			Assert.Throws<NoninvertibleTransformException>(() => same.inverseTransform(device, null));

			Assert.True(Line2D.linesIntersect(0, 0, 10, 10, 0, 10, 10, 0));
			Assert.False(Line2D.linesIntersect(0, 0, 1, 1, 2, 2, 3, 3));
			Assert.Equal(25, Line2D.ptLineDistSq(0, 0, 10, 0, 3, 5));
			Assert.Equal(5, new Line2D.Double(new Point2D.Double(0, 0), new Point2D.Double(10, 0)).ptSegDist(new Point2D.Double(13, 4)));

			GeneralPath triangle = new GeneralPath();
			triangle.moveTo(0, 0);
			triangle.lineTo(10, 0);
			triangle.lineTo(0, 10);
			triangle.closePath();
			Assert.True(triangle.contains(2, 2));
			Assert.False(triangle.contains(8, 8));
			Assert.Equal(10, triangle.getBounds2D().getMaxX());
		}
	}
}
