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
			properties.setProperty(name, value);
		}
		virtual public String get(String name)
		{
			// The stored key is the given name with "color." in front, so get("x") reads
			// "color.x"; set stores the name exactly as passed, without that prefix.
			return properties.getProperty(new StringBuffer().append("color.").append(name).ToString());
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
		
		public UserSettings(String settingsType)
		{
			this.properties = new Properties();
		}
	}
}
