/*
 * Event data that carries a single Aligner to handlers; the Aligner property has a setter, so a
 * handler can replace the instance it received.
 */
using System;

namespace Drasalix.RapidLayout
{
    public class AlignerEventArgs : EventArgs
    {
        private Aligner aligner;

        public AlignerEventArgs(Aligner aligner)
        {
            this.aligner = aligner;
        }

        public Aligner Aligner
        {
            get
            {
                return aligner;
            }
            set
            {
                this.aligner = value;
            }
        }
    }
}
