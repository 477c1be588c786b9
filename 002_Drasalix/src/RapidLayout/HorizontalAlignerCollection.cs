/*
 * Typed indexer over AlignerCollection; assigning through it fires the base removed-then-added
 * notifications.
 */
using System.Collections.Generic;

namespace Drasalix.RapidLayout
{
    public class HorizontalAlignerCollection : AlignerCollection
    {
        public HorizontalAligner this[int index]
        {
            get { return (HorizontalAligner)List[index]; }
            set { List[index] = value; }
        }
    }
}
