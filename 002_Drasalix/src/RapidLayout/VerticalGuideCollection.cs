/*
 * Typed indexer over GuideCollection that casts entries to VerticalGuide.
 */
using System.Collections.Generic;

namespace Drasalix.RapidLayout
{
    public class VerticalGuideCollection : GuideCollection
    {
        public VerticalGuide this[int index]
        {
            get
            {
                return (VerticalGuide)List[index];
            }
            set
            {
                // Replacing goes through Remove and Insert, so removing, removed and added all
                // fire; an index equal to Count simply appends.
                if (List.Count > index)
                {
                    Remove(this[index]);
                }
                Insert(index, value);
            }
        } 
    }
}
