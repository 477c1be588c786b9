/*
 * Event data that carries a single Guide to handlers; the Guide property has a setter, so a
 * handler may swap the Guide it was given.
 */
using System;

namespace Drasalix.RapidLayout
{
    public class GuideEventArgs : EventArgs
    {
        private Guide guide;

        public GuideEventArgs(Guide guide)
        {
            this.guide = guide;
        }

        public Guide Guide
        {
            get
            {
                return guide;
            }
            set
            {
                this.guide = value;
            }
        }
    }
}
