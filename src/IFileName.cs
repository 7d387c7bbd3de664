/// <summary>
/// The file name a serialized object is saved under.
/// </summary>
public interface IFileName
{
    string Target { get; }
}
