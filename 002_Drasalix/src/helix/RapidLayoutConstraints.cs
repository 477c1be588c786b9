using System;
using drasalix.helix.core;

namespace drasalix.helix
{

	/// <summary>
	/// Per-item layout settings: a constraint code, a flexibility and a length for each of the four
	/// external sides and for width and height, looked up by the ConnectedObject side or direction
	/// constants.
	/// </summary>
	public class RapidLayoutConstraints
	{
		/// <summary>
		/// Shared presets built once by the static constructor. They are mutable instances, so a
		/// setter called on one changes it for every user of that preset.
		/// </summary>
		public static readonly RapidLayoutConstraints EXTERNAL_SPRINGS;
		public static readonly RapidLayoutConstraints EXTERNAL_PREFERRED_LENGTH;
		public static readonly RapidLayoutConstraints EXTERNAL_SPRINGS_AND_PREFERRED_LENGTH;
		public static readonly RapidLayoutConstraints EXTERNAL_MINIMUM_LENGTH;
		public static readonly RapidLayoutConstraints EXTERNAL_SPRINGS_AND_MINIMUM_LENGTH;

		public static readonly RapidLayoutConstraints INTERNAL_SPRINGS;
		public static readonly RapidLayoutConstraints INTERNAL_MINIMUM_LENGTH;
		public static readonly RapidLayoutConstraints INTERNAL_PREFERRED_LENGTH;
		public static readonly RapidLayoutConstraints INTERNAL_SPRINGS_AND_MINIMUM_LENGTH;
		public static readonly RapidLayoutConstraints INTERNAL_SPRINGS_AND_PREFERRED_LENGTH;

		public static readonly RapidLayoutConstraints WIDTH_SPRING;
		public static readonly RapidLayoutConstraints WIDTH_MINIMUM_LENGTH;
		public static readonly RapidLayoutConstraints WIDTH_PREFERRED_LENGTH;
		public static readonly RapidLayoutConstraints WIDTH_SPRING_AND_MINIMUM_LENGTH;
		public static readonly RapidLayoutConstraints WIDTH_SPRING_AND_PREFERRED_LENGTH;

		public static readonly RapidLayoutConstraints HEIGHT_SPRING;
		public static readonly RapidLayoutConstraints HEIGHT_MINIMUM_LENGTH;
		public static readonly RapidLayoutConstraints HEIGHT_PREFERRED_LENGTH;
		public static readonly RapidLayoutConstraints HEIGHT_SPRING_AND_MINIMUM_LENGTH;
		public static readonly RapidLayoutConstraints HEIGHT_SPRING_AND_PREFERRED_LENGTH;

		/// <summary>
		/// External side lengths start at 0; their meaning depends on the matching side constraint.
		/// </summary>
		private int left;
		private int right;
		private int top;
		private int bottom;
		/// <summary>
		/// Width and height default to 10 and have write-only setters; they are read back only
		/// through getLength.
		/// </summary>
		private int width = 10;
		private int height = 10;

		/// <summary>
		/// Every flexibility starts at 1, so a fresh instance treats all sides and both directions
		/// alike until changed.
		/// </summary>
		private int widthFlexibility = 1;
		private int heightFlexibility = 1;
		private int leftFlexibility = 1;
		private int rightFlexibility = 1;
		private int topFlexibility = 1;
		private int bottomFlexibility = 1;

		/// <summary>
		/// All constraint codes start at 0 until a constructor or setter assigns them.
		/// </summary>
		private int widthConstraint = 0;
		private int heightConstraint = 0;
		private int leftConstraint = 0;
		private int rightConstraint = 0;
		private int topConstraint = 0;
		private int bottomConstraint = 0;

		static RapidLayoutConstraints()
		{
			// The EXTERNAL presets set both internal codes to 0 and then give all four sides the
			// same code.
			EXTERNAL_SPRINGS = new RapidLayoutConstraints(0, 0, RapidLayoutConstraint.SPRING_ONLY);
			EXTERNAL_PREFERRED_LENGTH = new RapidLayoutConstraints(0, 0, RapidLayoutConstraint.PREFERRED_LENGTH);
			EXTERNAL_SPRINGS_AND_PREFERRED_LENGTH = new RapidLayoutConstraints(0, 0, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
			EXTERNAL_MINIMUM_LENGTH = new RapidLayoutConstraints(0, 0, RapidLayoutConstraint.MINIMUM_LENGTH);
			EXTERNAL_SPRINGS_AND_MINIMUM_LENGTH = new RapidLayoutConstraints(0, 0, RapidLayoutConstraint.SPRING_AND_MINIMUM_LENGTH);

			// The two-argument constructor leaves all four sides at their default code of 0, so
			// only width and height are set here.
			INTERNAL_SPRINGS = new RapidLayoutConstraints(RapidLayoutConstraint.SPRING_ONLY, RapidLayoutConstraint.SPRING_ONLY);
			INTERNAL_MINIMUM_LENGTH = new RapidLayoutConstraints(RapidLayoutConstraint.MINIMUM_LENGTH, RapidLayoutConstraint.MINIMUM_LENGTH);
			INTERNAL_PREFERRED_LENGTH = new RapidLayoutConstraints(RapidLayoutConstraint.PREFERRED_LENGTH, RapidLayoutConstraint.PREFERRED_LENGTH);
			INTERNAL_SPRINGS_AND_MINIMUM_LENGTH = new RapidLayoutConstraints(RapidLayoutConstraint.SPRING_AND_MINIMUM_LENGTH, RapidLayoutConstraint.SPRING_AND_MINIMUM_LENGTH);
			INTERNAL_SPRINGS_AND_PREFERRED_LENGTH = new RapidLayoutConstraints(RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
			
			// WIDTH presets constrain only the width; height stays at code 0. HEIGHT presets below
			// do the reverse.
			WIDTH_SPRING = new RapidLayoutConstraints(RapidLayoutConstraint.SPRING_ONLY, 0);
			WIDTH_MINIMUM_LENGTH = new RapidLayoutConstraints(RapidLayoutConstraint.MINIMUM_LENGTH, 0);
			WIDTH_PREFERRED_LENGTH = new RapidLayoutConstraints(RapidLayoutConstraint.PREFERRED_LENGTH, 0);
			WIDTH_SPRING_AND_MINIMUM_LENGTH = new RapidLayoutConstraints(RapidLayoutConstraint.SPRING_AND_MINIMUM_LENGTH, 0);
			WIDTH_SPRING_AND_PREFERRED_LENGTH = new RapidLayoutConstraints(RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH, 0);
		
			HEIGHT_SPRING = new RapidLayoutConstraints(0, RapidLayoutConstraint.SPRING_ONLY);
			HEIGHT_MINIMUM_LENGTH = new RapidLayoutConstraints(0, RapidLayoutConstraint.MINIMUM_LENGTH);
			HEIGHT_PREFERRED_LENGTH = new RapidLayoutConstraints(0, RapidLayoutConstraint.PREFERRED_LENGTH);
			HEIGHT_SPRING_AND_MINIMUM_LENGTH = new RapidLayoutConstraints(0, RapidLayoutConstraint.SPRING_AND_MINIMUM_LENGTH);
			HEIGHT_SPRING_AND_PREFERRED_LENGTH = new RapidLayoutConstraints(0, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
		}
		
		/// <summary> Initializes a new instance of the RapidLayoutConstraints class with the given 
		/// constraint for width and the given constraint for height.  Constraints are 
		/// one of (HelixObject.SPRING, HelixObject.MINIMUM_LENGTH, HelixObject.PREFERRED_LENGTH).
		/// Both internal and external constraints are set.
		/// </summary>
		/// <param name="widthConstraint">Constraint in width
		/// </param>
		/// <param name="heightConstraint">Constraint in height
		/// </param>
		public RapidLayoutConstraints(int widthConstraint, int heightConstraint)
		{
			// Despite the summary, this constructor sets only width and height codes; the side
			// codes keep their defaults.
			setInternalConstraints(widthConstraint, heightConstraint);
		}
		
		/// <summary> Initializes a new instance of the RapidLayoutConstraints class with the given 
		/// constraints for width, height, and all external sides.  
		/// Constraints are one of (HelixObject.SPRING, HelixObject.MINIMUM_LENGTH, HelixObject.PREFERRED_LENGTH).
		/// Both internal and external constraints are set.
		/// </summary>
		/// <param name="widthConstraint">Constraint for width
		/// </param>
		/// <param name="heightConstraint">Constraint for height
		/// </param>
		/// <param name="externalConstraint">Constraint for all four external sides
		/// </param>
		public RapidLayoutConstraints(int widthConstraint, int heightConstraint, int externalConstraint)
		{
			// Internal codes are written first, then the same external code goes to all four
			// sides.
			setInternalConstraints(widthConstraint, heightConstraint);
			setExternalConstraint(externalConstraint);
		}
		
		/// <summary> Initializes a new instance of the RapidLayoutConstraints class with the given 
		/// constraints for width, height, horizontal fixity, and vertical fixity.  set.  
		/// Constraints are one of (HelixObject.SPRING, HelixObject.MINIMUM_LENGTH, HelixObject.PREFERRED_LENGTH).
		/// Both internal and external constraints are set.
		/// </summary>
		/// <param name="widthConstraint">Constraint for width
		/// </param>
		/// <param name="heightConstraint">Constraint for height
		/// </param>
		/// <param name="horizontalConstraint">Constraint for right and left
		/// </param>
		/// <param name="verticalConstraint">Constraint for top ant bottom
		/// </param>
		public RapidLayoutConstraints(int widthConstraint, int heightConstraint, int horizontalConstraint, int verticalConstraint)
		{
			setInternalConstraints(widthConstraint, heightConstraint);
			// Left and right receive horizontalConstraint; top and bottom receive
			// verticalConstraint.
			setExternalConstraints(horizontalConstraint, verticalConstraint);
		}
		
		/// <summary> Initializes a new instance of the RapidLayoutConstraints class with the given 
		/// constraints for width, height, and the four sides.
		/// Constraints are one of (HelixObject.SPRING, HelixObject.MINIMUM_LENGTH, HelixObject.PREFERRED_LENGTH).
		/// Both internal and external constraints are set.
		/// </summary>
		/// <param name="widthConstraint">Constraint for width
		/// </param>
		/// <param name="heightConstraint">Constraint for height
		/// </param>
		/// <param name="leftConstraint">Constraint for left
		/// </param>
		/// <param name="rightConstraint">Constraint for right
		/// </param>
		/// <param name="topConstraint">Constraint for top
		/// </param>
		/// <param name="bottomConstraint">Constraint for bottom
		/// </param>
		public RapidLayoutConstraints(int widthConstraint, int heightConstraint, int leftConstraint, int rightConstraint, int topConstraint, int bottomConstraint)
		{
			setInternalConstraints(widthConstraint, heightConstraint);
			setExternalConstraints(leftConstraint, rightConstraint, topConstraint, bottomConstraint);
		}

		public virtual int Height
		{
			set
			{
				this.height = value;
			}
			
		}

		public virtual int HeightFlexibility
		{
			set
			{
				this.heightFlexibility = value;
			}
			
		}
		public virtual int Width
		{
			set
			{
				this.width = value;
			}
			
		}

		public virtual int WidthFlexibility
		{
			set
			{
				this.widthFlexibility = value;
			}
			
		}
		
		/// <summary>
		/// Returns the constraint code stored for a side or direction. Any value other than the
		/// four sides, WIDTH and HEIGHT throws HelixRuntimeException.
		/// </summary>
		internal virtual int getConstraint(int connectionType)
		{
			switch (connectionType)
			{
				
				case ConnectedObject.LEFT: 
					return leftConstraint;
				
				case ConnectedObject.RIGHT: 
					return rightConstraint;
				
				case ConnectedObject.TOP: 
					return topConstraint;
				
				case ConnectedObject.BOTTOM: 
					return bottomConstraint;
				
				case ConnectedObject.WIDTH: 
					return widthConstraint;
				
				case ConnectedObject.HEIGHT: 
					return heightConstraint;
				
				default: 
					throw new HelixRuntimeException("Invalid direction");
				
			}
		}
		
		/// <summary>
		/// Returns the stored flexibility, with the same accepted keys and the same exception for
		/// any other value.
		/// </summary>
		internal virtual int getFlexibility(int sideOrDirection)
		{
			switch (sideOrDirection)
			{
				
				case ConnectedObject.LEFT: 
					return leftFlexibility;
				
				case ConnectedObject.RIGHT: 
					return rightFlexibility;
				
				case ConnectedObject.TOP: 
					return topFlexibility;
				
				case ConnectedObject.BOTTOM: 
					return bottomFlexibility;
				
				case ConnectedObject.WIDTH: 
					return widthFlexibility;
				
				case ConnectedObject.HEIGHT: 
					return heightFlexibility;
				
				default: 
					throw new HelixRuntimeException("Invalid direction");
				
			}
		}
		
		/// <summary>
		/// Returns the stored length for a side or direction. A side length is 0 unless set through
		/// setExternalLength or setExternalLengths.
		/// </summary>
		internal virtual int getLength(int sideOrDirection)
		{
			switch (sideOrDirection)
			{
				
				case ConnectedObject.LEFT: 
					return left;
				
				case ConnectedObject.RIGHT: 
					return right;
				
				case ConnectedObject.TOP: 
					return top;
				
				case ConnectedObject.BOTTOM: 
					return bottom;
				
				case ConnectedObject.WIDTH: 
					return width;
				
				case ConnectedObject.HEIGHT: 
					return height;
				
				default: 
					throw new HelixRuntimeException("Invalid direction");
				
			}
		}
		
		/// <summary>
		/// Shorthand that gives the same code to all four sides.
		/// </summary>
		public void  setExternalConstraint(int contraint)
		{
			setExternalConstraints(contraint, contraint, contraint, contraint);
		}
		
		/// <summary> Changes the lengths of all four external sides to the same value.
		/// </summary>
		/// <param name="length">Minimum/Preferred length of every side
		/// </param>
		public void  setExternalLength(int length)
		{
			setExternalLengths(length, length, length, length);
		}
		
		/// <summary> Changes the horizontal constraint and the vertical constraint.  
		/// Changes are one of (HelixObject.SPRING, HelixObject.MINIMUM_LENGTH, HelixObject.PREFERRED_LENGTH).
		/// 
		/// </summary>
		/// <param name="horizontalConstraint">Constraint for right and left
		/// </param>
		/// <param name="verticalConstraint">Constraint for top ant bottom
		/// </param>
		public virtual void  setExternalConstraints(int horizontalConstraint, int verticalConstraint)
		{
			// Example: (A, B) becomes left=A, right=A, top=B, bottom=B.
			setExternalConstraints(horizontalConstraint, horizontalConstraint, verticalConstraint, verticalConstraint);
		}
		
		/// <summary> Changes constraints for width, height, and all external sides.  
		/// Constraints are one of (HelixObject.SPRING, HelixObject.MINIMUM_LENGTH, HelixObject.PREFERRED_LENGTH).
		/// 
		/// </summary>
		/// <param name="leftConstraint">Constraint for left
		/// </param>
		/// <param name="rightConstraint">Constraint for right
		/// </param>
		/// <param name="topConstraint">Constraint for top
		/// </param>
		/// <param name="bottomConstraint">Constraint for bottom
		/// </param>
		public virtual void  setExternalConstraints(int leftConstraint, int rightConstraint, int topConstraint, int bottomConstraint)
		{
			this.leftConstraint = leftConstraint;
			this.rightConstraint = rightConstraint;
			this.topConstraint = topConstraint;
			this.bottomConstraint = bottomConstraint;
		}
		
		/// <summary>
		/// Gives the same flexibility to all four sides; width and height flexibility are left as
		/// they are.
		/// </summary>
		public virtual void  setExternalFlexibility(int externalFlexibility)
		{
			setExternalFlexibility(externalFlexibility, externalFlexibility, externalFlexibility, externalFlexibility);
		}
		
		/// <summary> Changes the horizontal fixity and the vertical fixity.  
		/// Fixity types are Object.FIXED, SPRING.
		/// Horizontal is left and right.  Vertical is top and bottom.
		/// </summary>
		/// <param name="horizontalFlexibility"> Fixity of left and right
		/// </param>
		/// <param name="verticalFlexibility"> Fixity of top and bottom
		/// </param>
		public virtual void  setExternalFlexibility(int horizontalFlexibility, int verticalFlexibility)
		{
			setExternalFlexibility(horizontalFlexibility, horizontalFlexibility, verticalFlexibility, verticalFlexibility);
		}
		
		/// <summary> Changes the all the fixities.
		/// Fixity types are Object.FIXED, SPRING.
		/// </summary>
		/// <param name="leftFlexibility"> Fixity of left
		/// </param>
		/// <param name="rightFlexibility"> Fixity of right
		/// </param>
		/// <param name="topFlexibility"> Fixity of top
		/// </param>
		/// <param name="bottomFlexibility"> Fixity of bottom
		/// </param>
		public virtual void  setExternalFlexibility(int leftFlexibility, int rightFlexibility, int topFlexibility, int bottomFlexibility)
		{
			this.leftFlexibility = leftFlexibility;
			this.rightFlexibility = rightFlexibility;
			this.topFlexibility = topFlexibility;
			this.bottomFlexibility = bottomFlexibility;
		}

		/// <summary> Changes the horizontal and vertical lengths.
		/// Horizontal is left and right.  Vertical is top and bottom.
		/// Spring constraints imply length 0.  Minimum constraints imply parent container length.
		/// Preferred constraint imply user controlled length.
		/// </summary>
		/// <param name="horizontalLength">Minimum/Preferred length of left and right sides
		/// </param>
		/// <param name="verticalLength">Minimum/Preferred length of top and bottom sides.
		/// </param>
		public virtual void  setExternalLengths(int horizontalLength, int verticalLength)
		{
			// Example: (4, 8) gives left and right 4, top and bottom 8.
			setExternalLengths(horizontalLength, horizontalLength, verticalLength, verticalLength);
		}
		/// <summary> Changes the lengths all sides.
		/// Spring constraints imply length 0.  Minimum constraints imply parent container length.
		/// Preferred constraint imply user controlled length.
		/// </summary>
		/// <param name="leftLength">Minimum/Preferred length of left side
		/// </param>
		/// <param name="rightLength">Minimum/Preferred length of right side
		/// </param>
		/// <param name="topLength">Minimum/Preferred length of top side
		/// </param>
		/// <param name="bottomLength">Minimum/Preferred length of bottom side.
		/// </param>
		public virtual void  setExternalLengths(int leftLength, int rightLength, int topLength, int bottomLength)
		{
			left = leftLength;
			right = rightLength;
			top = topLength;
			bottom = bottomLength;
		}

		/// <summary> Changes constraints for width and height.  Both internal and external
		/// constraints are set.
		/// Constraints are one of (HelixObject.SPRING, HelixObject.MINIMUM_LENGTH, HelixObject.PREFERRED_LENGTH).
		/// </summary>
		/// <param name="widthConstraint">Constraint for width
		/// </param>
		/// <param name="heightConstraint">Constraint for height
		/// </param>
		public virtual void  setInternalConstraints(int widthConstraint, int heightConstraint)
		{
			// Only width and height codes change; the four side codes are left untouched.
			this.widthConstraint = widthConstraint;
			this.heightConstraint = heightConstraint;
		}
	}
}
