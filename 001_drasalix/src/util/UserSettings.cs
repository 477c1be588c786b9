using System;
using java.lang;
using java.io;
using java.util;
using drasalix.chess.graphics;

namespace drasalix.util
{

	public class UserSettings
	{
		virtual public void set(String name, String value)
		{
			properties.setProperty(new StringBuffer().append("color.").append(name).ToString(), value);
		}
		virtual public String get(String name)
		{
			// The stored key is the given name with "color." in front, so get("x") reads
			// "color.x", where set("x", ...) stores it.
			return properties.getProperty(new StringBuffer().append("color.").append(name).ToString());
		}
		/// <summary>
		/// Stored as "r,g,b", the form getColor reads.
		/// </summary>
		virtual public void setColor(String name, CColor color)
		{
			System.Drawing.Color c = color.get();
			set(name, c.R + "," + c.G + "," + c.B);
		}
		virtual public CColor getColor(String name)
		{
			String color = get(name);
			if (color == null)
				return null;
			// Missing parts stay 0, so "200" gives (200,0,0) and "200,10" gives (200,10,0). A part
			// that is not an integer makes parseInt throw.
			StringTokenizer st = new StringTokenizer(color, ",");
			int r = 0, g = 0, b = 0;
			if (st.hasMoreTokens())
				r = Integer.parseInt(st.nextToken());
			if (st.hasMoreTokens())
				g = Integer.parseInt(st.nextToken());
			if (st.hasMoreTokens())
				b = Integer.parseInt(st.nextToken());
			return new CColor(r, g, b);
		}
		virtual public void  save()
		{
			// A failed write is dropped without notice and the stream is left unclosed.
			try
			{
				file.getParentFile().mkdirs();
				OutputStream output = new FileOutputStream(file);
				properties.store(output, "UserSettings");
				output.close();
			}
			catch (IOException e)
			{
			}
		}
		private File file;
		private Properties properties;
		
		private static UserSettings instance;

		/// <summary>
		/// The settings of the editor, shared by everything that reads or changes them.
		/// </summary>
		public static UserSettings getInstance()
		{
			if (instance == null)
				instance = new UserSettings("felix");
			return instance;
		}

		/// <summary>
		/// Each settings type has its own file, drasalix/&lt;type&gt;.properties in the user's
		/// application data folder, read here if it exists.
		/// </summary>
		public UserSettings(String settingsType)
		{
			this.properties = new Properties();
			String folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "drasalix");
			this.file = new File(System.IO.Path.Combine(folder, settingsType + ".properties"));
			try
			{
				InputStream input = new FileInputStream(file);
				properties.load(input);
				input.close();
			}
			catch (IOException e)
			{
			}
		}
	}
}
