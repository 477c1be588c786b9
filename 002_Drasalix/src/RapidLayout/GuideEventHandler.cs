/*
 * Declares the callback signature for guide events, which receive a sender and event arguments.
 */
namespace Drasalix.RapidLayout {
    public delegate void GuideEventHandler(object sender, GuideEventArgs eventArgs);
}
