/*
 * Typed indexer over GuideCollection that casts entries to HorizontalGuide.
 */
using System.Collections.Generic;

namespace Drasalix.RapidLayout
{
    public class HorizontalGuideCollection : GuideCollection
    {
        public HorizontalGuide this[int index]
        {
            get
            {
                return (HorizontalGuide)List[index];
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
