/*
 * Base class for a serializable connection holding its constraint, length, flexibility and drag
 * lock; each concrete subclass pushes that data to its layout-engine object whenever the
 * constraint changes, and clones itself.
 */
using System;
namespace Drasalix.RapidLayout {
	[Serializable]
	public abstract class Connection {

		protected Constraint constraint = Constraint.PreferredLength;
		protected int length;
        protected int flexibility = 1;
		protected DragLock dragLock;
		protected Connection() {
		}

		internal abstract void SetConnectedObject();
		internal abstract string GetPropertyName();

		public Constraint Constraint {
			get {
				return constraint;
			}
			set {
				constraint = value;
				// Each new constraint is applied at once, so the subclass's engine object never
				// lags behind the stored value.
				SetConnectedObject();
			}
		}

		/// <summary>
		/// Copies every field declared here into the new instance; Clone implementations can call
		/// this so that no field is left at its default.
		/// </summary>
		protected void CloneData(Connection newConnection) {
			newConnection.constraint = constraint;
			newConnection.length = length;
			newConnection.dragLock = dragLock;
            newConnection.flexibility = flexibility;
		}

		internal abstract Connection Clone();
	}
}
