/*
 * Declares the callback signature for aligner events, which receive a sender and event arguments.
 */
namespace Drasalix.RapidLayout {
    public delegate void AlignerEventHandler(object sender, AlignerEventArgs eventArgs);
}
