/*
 * Gives read access to a `Helix`: counts, its justify-group list, connected objects and bars by
 * index, and bar-chain queries. Every method forwards directly to the wrapped instance, and the
 * index-based methods are virtual so a subclass can redirect them.
 */
namespace drasalix.helix
{
    public class HelixAccess
    {
        /// <summary>
        /// Set once by the constructor and used without a null check, so every call needs a
        /// non-null helix.
        /// </summary>
        private Helix helix;


        public System.Collections.ArrayList getJustifyGroups()
        {
            return helix.JustifyGroups;
        }

        public int getNumberOfConnectedObjects()
        {
            return helix.NumberOfConnectedObjects;
        }

        public int getNumberOfBars()
        {
            return helix.NumberOfBars;
        }

        public HelixAccess(Helix helix)
        {
            this.helix = helix;
        }

        public virtual core.ConnectedObject getConnectedObject(int index)
        {
            return helix.getConnectedObject(index);
        }

        public virtual core.ConnectedObject getBar(int index)
        {
            return helix.getBar(index);
        }

        public virtual int indexOf(core.ConnectedObject connectedObject)
        {
            return helix.indexOf(connectedObject);
        }

        public virtual int getBarChainIndex(HelixBar helixBar)
        {
            return helix.getBarChainIndex(helixBar);
        }
        public virtual int getNumberOfBarAtSamePosition(HelixBar helixBar)
        {
            return helix.getNumberOfBarAtSamePosition(helixBar);
        }
    }
}
