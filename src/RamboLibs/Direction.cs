namespace RamboLibs {
    /// <summary>
    /// Each value is its angle in degrees, used as the Y rotation for facing.
    /// </summary>
    public enum Direction {
        RIGHT = 0,
        UP = 90,
        LEFT = 180,
        DOWN = 270
    }
}
