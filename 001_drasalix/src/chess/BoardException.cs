namespace drasalix.chess {
/// <summary>a board exception (what else?) </summary>
public class BoardException : java.lang.Exception {
    /// <param name="message">passed along to the general exception constructor</param>
    public BoardException(string message) : base(message) {
    }
}
}
