using System.ComponentModel;
using System.Windows.Forms;
using Drasalix.RapidLayout.Converter;

namespace Drasalix.RapidLayout
{
    /// <summary>
    /// Record of a <c>System.Windows.Forms.Control</c> under the control of an Aligner.
    /// </summary>
    [TypeConverter(typeof(AlignerTypeConverter))]
    public class AlignerControl
    {
        // the control itself.
        private Control control;


        /// <summary>
        /// Gets and sets the control under the control of the aligner.
        /// </summary>
        public Control Control
        {
            // May be null; the aligner skips records with no control when syncing.
            get
            {
                return control;
            }
            set
            {
                this.control = value;
            }
        }
    }
}
