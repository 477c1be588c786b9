/*
 * Defines a connection with a direction and an optional justify group. Group membership overrides
 * the length type inherited from Connection: a justified connection counts as fixed-length and
 * never as minimum, preferred or stretchy. The direction defaults to WIDTH, but the constructor
 * always replaces it.
 */
namespace drasalix.helix.core
{
	using System;

	[Serializable]
	public class InternalConnection : Connection
	{
		/// <summary>
		/// WIDTH, HEIGHT and SIZE reuse Helix's constants, so direction values compare equal to
		/// Helix's own.
		/// </summary>
		public const int WIDTH = Helix.WIDTH;
		public const int HEIGHT = Helix.HEIGHT;
		public const int SIZE = Helix.INTERNAL;
		private void InitBlock() 
		{
			direction = WIDTH;
		}
		virtual public JustifyGroup JustifyGroup
		{
			set
			{
				justifyGroup = value; 
			}
			
			get
			{
				return justifyGroup;
			}
			
		}

		private int direction;

		private JustifyGroup justifyGroup;

		/// <summary>
		/// This method pair mirrors the JustifyGroup property; setting null makes the connection
		/// fall back to its LengthType.
		/// </summary>
		public JustifyGroup getJustifyGroup()
		{
			return JustifyGroup;
		}

		public void setJustifyGroup(JustifyGroup value)
		{
			JustifyGroup = value;
		}

		public override bool isFixedLength()
		{
			return ((justifyGroup != null) || (LengthType == FIXED_LENGTH));
		}

		public bool isJustified()
		{
			return !(justifyGroup == null);
		}

		public override bool isMinimumLength()
		{
			return ((justifyGroup == null) && (LengthType == MINIMUM_LENGTH));
		}

		public override bool isPreferredLength()
		{
			return ((justifyGroup == null) && (LengthType == PREFERRED_LENGTH));
		}
		
		public InternalConnection(int direction):base()
		{
			// InitBlock sets a default direction of WIDTH, and the constructor argument then
			// overwrites it straight away.
			InitBlock();
			this.direction = direction;
		}

		public virtual int getDirection()
		{
			return direction;
		}

		public override bool isStretchy()
		{
			return (justifyGroup == null) && base.isStretchy();
		}

		internal virtual void  setDirection(int newDirection)
		{
			direction = newDirection;
		}
	}
}
