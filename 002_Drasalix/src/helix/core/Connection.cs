using System;

namespace drasalix.helix.core
{
	
	/// <summary>
	/// Base for a length between two items: a length, a flexibility, a length type, and locked and
	/// stretchy flags.
	/// </summary>
	[Serializable]
	public abstract class Connection
	{
		public const int DEFAULT_FLEXIBILITY = 1;
		public const int DEFAULT_LENGTH = 10;
		
		/// <summary>
		/// Length type codes stored in a signed byte. A fresh connection holds 0, which is
		/// PREFERRED_LENGTH.
		/// </summary>
		public const int PREFERRED_LENGTH = 0;
		public const int MINIMUM_LENGTH   = 1;
		public const int FIXED_LENGTH     = 2;
		
		virtual public int Flexibility
		{
			get
			{
				return flexibility;
			}
			
			set
			{
				this.flexibility = value;
			}
			
		}
		public int getFlexibility()
		{
			return flexibility;
		}
		/// <summary> Set the flexibility of the connection
		/// </summary>
		/// <param name="value">The new flexibility value
		/// </param>
		public void  setFlexibility(int value)
		{
			this.flexibility = value;
		}
		
		virtual public int Length
		{
			get
			{
				return length;
			}
			
			set
			{
				this.length = value;
			}
			
		}
		public int getLength()
		{
			return length;
		}
		public void  setLength(int value)
		{
			// An out-of-range length is refused before it is stored. Only setLength checks; the
			// Length setter does not.
			if (value < - 6000 || value > 6000)
			{
				throw new System.Exception("Length error " + value);
			}
			this.length = value;
		}
		
		virtual public int LengthType
		{
			get
			{
				return lengthType;
			}
			
			set
			{
				// Narrowed to SByte; values outside -128..127 cause an OverflowException.
				this.lengthType = (System.SByte) value;
			}
			
		}
		
		/// <summary> Set the length type of the connection</summary>
		/// <param name="value">The new length type.  One of Connection.MINIMUM_LENGTH, 
		/// Connection.PREFERRED_LENGTH
		/// </param>
		public void  setLengthType(int value)
		{
			this.lengthType = (System.SByte) value;
		}
		private int length = DEFAULT_LENGTH;
		private int flexibility = DEFAULT_FLEXIBILITY;
		private System.SByte lengthType;
		private bool locked = false;
		private bool stretchy = false;
		
		/// <summary> Determines if the connection has a fixed length
		/// </summary>
		/// <returns> True if length is fixed.
		/// </returns>
		public virtual bool isFixedLength()
		{
			return lengthType == FIXED_LENGTH;
		}
		
		/// <summary> Determines if the connection has a fixed length only and is not stretchy nor locked
		/// </summary>
		/// <returns> True if length is fixed and not stretchy nor locked.
		/// </returns>
		public virtual bool isFixedLengthOnly()
		{
			// True only for a plain fixed length that can neither stretch nor is locked.
			return isFixedLength() && !isStretchy() && !Locked;
		}
		
		/// <summary> Determines if the connection has been locked.
		/// </summary>
		/// <returns> True if connection has been locked.
		/// </returns>
		virtual public bool Locked
		{
			get
			{
				return locked;
			}
			
			set
			{
				this.locked = value;
			}
			
		}
		/// <summary> Determines if the connection has been locked.
		/// </summary>
		/// <returns> True if connection has been locked.
		/// </returns>
		public bool isLocked()
		{
			return locked;
		}
		
		/// <summary> Sets the lock of the connection.</summary>
		/// <param name="value">The new lock state.  True to lock the connection, False to unlock the connection.
		/// </param>
		public void  setLocked(bool value)
		{
			this.locked = value;
		}
		
		/// <summary> Determines if the connection has a minimum length
		/// </summary>
		/// <returns> True if the length is minimum.
		/// </returns>
		public virtual bool isMinimumLength()
		{
			return lengthType == MINIMUM_LENGTH;
		}
		
		/// <summary> Determines if the connection has a preferred length
		/// </summary>
		/// <returns> True if the length is preferred.
		/// </returns>
		public virtual bool isPreferredLength()
		{
			return lengthType == PREFERRED_LENGTH;
		}
		
		/// <summary>
		/// Copies lock, stretch, length and flexibility but not the length type; copyReversible
		/// sets that separately.
		/// </summary>
		public virtual void  copyConnection(Connection connection)
		{
			locked = connection.locked;
			stretchy = connection.stretchy;
			length = connection.length;
			flexibility = connection.flexibility;
		}
		
		public virtual bool isStretchy()
		{
			return stretchy;
		}
		
		public virtual void  setStretchy(bool value)
		{
			stretchy = value;
		}
	}
}
