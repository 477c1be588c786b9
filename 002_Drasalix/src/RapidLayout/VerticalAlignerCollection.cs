/*
 * Typed indexer over AlignerCollection; assigning through it fires the base removed-then-added
 * notifications.
 */
using System.Collections.Generic;

namespace Drasalix.RapidLayout
{
    public class VerticalAlignerCollection : AlignerCollection
    {
        public VerticalAligner this[int index]
        {
            get { return (VerticalAligner)List[index]; }
            set { List[index] = value; }
        }
    }
}
