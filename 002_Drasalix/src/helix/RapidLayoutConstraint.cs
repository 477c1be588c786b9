namespace drasalix.helix
{
    /// <summary>
    /// Constraint codes passed as ints to ConnectedObject.applyConstraint; each selects a stretchy
    /// flag and a length type for one connection. Any value outside 0 to 8 makes the apply step
    /// throw.
    /// </summary>
    public class RapidLayoutConstraint
    {
        // The control has the default characteristic.
        public const int DEFAULT = 0;

        // Spring only
        public const int SPRING_ONLY = 1;

        // The control has a spring and a minimum length.
        public const int SPRING_AND_MINIMUM_LENGTH = 2;

        // The control has a spring and a preferred length.
        public const int SPRING_AND_PREFERRED_LENGTH = 3;

        // The control has a spring and a fixed length.
        public const int SPRING_AND_FIXED_LENGTH = 4;

        // The control has a fixed minimum length.
        public const int MINIMUM_LENGTH = 5;

        // The connection has a fixed preferred length.
        public const int PREFERRED_LENGTH = 6;

        // The control has a length which must be zero.
        public const int ZERO_LENGTH = 7;

        // The control has a length which must be the supplied length.
        public const int FIXED_LENGTH = 8;
    }
}
