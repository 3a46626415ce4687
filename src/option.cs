/// <summary>
/// Serializable two-member enum; the explicit values 0 and 1 keep serialized data stable if members
/// are reordered.
/// </summary>
[System.Serializable]
public enum option
{
    PerDuration = 0,
    PerSecond = 1,
}
