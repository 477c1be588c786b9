/*
 * Callback for QuadTree.operateOnAll, which calls operate once per stored node.
 */
namespace drasalix.chess.@base
{
    public abstract class QuadTreeOperation
    {
        public abstract void operate(object @object);
        public QuadTreeOperation()
        {
        }
    }
}
