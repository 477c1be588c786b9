// Stand-in for the Visual J# runtime (vjslib), written for this project: the java.io streams the
// converted code calls, over .NET streams.
using System.Runtime.Serialization.Formatters.Binary;

namespace java.io
{
	public class IOException : java.lang.Exception
	{
		public IOException(string message) : base(message) { }
	}

	public class File
	{
		internal readonly string path;

		public File(string pathname) { path = pathname; }

		/// <summary>The folder holding this file, or null for a bare name.</summary>
		public File getParentFile()
		{
			string parent = System.IO.Path.GetDirectoryName(path);
			return string.IsNullOrEmpty(parent) ? null : new File(parent);
		}

		/// <summary>Creates this folder and any missing parents; false if it could not.</summary>
		public bool mkdirs()
		{
			try
			{
				System.IO.Directory.CreateDirectory(path);
				return true;
			}
			catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
			{
				return false;
			}
		}
	}

	/// <summary>A byte source over a .NET stream; .NET I/O failures surface as IOException.</summary>
	public abstract class InputStream
	{
		internal System.IO.Stream stream;

		/// <summary>The rest of the stream.</summary>
		internal byte[] readAll()
		{
			System.IO.MemoryStream bytes = new System.IO.MemoryStream();
			OutputStream.io(() => stream.CopyTo(bytes));
			return bytes.ToArray();
		}

		public virtual void close() => OutputStream.io(() => stream.Close());
	}

	public class FileInputStream : InputStream
	{
		/// <summary>A missing file throws IOException (Java's FileNotFoundException is one).</summary>
		public FileInputStream(File file)
		{
			OutputStream.io(() => stream = new System.IO.FileStream(file.path, System.IO.FileMode.Open, System.IO.FileAccess.Read));
		}
	}

	/// <summary>A byte sink over a .NET stream; .NET I/O failures surface as IOException.</summary>
	public abstract class OutputStream
	{
		internal System.IO.Stream stream;

		internal static void io(System.Action action)
		{
			try
			{
				action();
			}
			catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException ||
				e is System.NotSupportedException || e is System.ObjectDisposedException)
			{
				throw new IOException(e.Message);
			}
		}

		public virtual void write(byte[] bytes) => io(() => stream.Write(bytes, 0, bytes.Length));

		public virtual void flush() => io(() => stream.Flush());

		public virtual void close() => io(() => stream.Close());
	}

	public class FileOutputStream : OutputStream
	{
		/// <summary>A null file throws NullPointerException, as in Java.</summary>
		public FileOutputStream(File file) : this(file == null ? throw new java.lang.NullPointerException() : file.path) { }

		public FileOutputStream(string name)
		{
			io(() => stream = new System.IO.FileStream(name, System.IO.FileMode.Create, System.IO.FileAccess.Write));
		}
	}

	/// <summary>
	/// Writes objects to a stream. The objects written here are .NET [Serializable] classes, so they
	/// are written with .NET's binary serialization, not Java's format.
	/// </summary>
	public class ObjectOutputStream : OutputStream
	{
		public ObjectOutputStream(OutputStream output) { stream = output.stream; }

		public void writeObject(object o)
		{
			try
			{
				io(() => new BinaryFormatter().Serialize(stream, o));
			}
			catch (System.Runtime.Serialization.SerializationException e)
			{
				throw new IOException(e.Message);
			}
		}
	}

	/// <summary>Prints text lines; null prints as "null".</summary>
	public class PrintStream
	{
		private readonly System.IO.TextWriter writer;

		public PrintStream(System.IO.TextWriter writer) { this.writer = writer; }

		public void print(object o) => writer.Write(o == null ? "null" : o.ToString());

		public void println() => writer.WriteLine();

		public void println(object o) => writer.WriteLine(o == null ? "null" : o.ToString());
	}
}
