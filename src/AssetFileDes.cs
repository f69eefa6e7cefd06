/// <summary>
/// Immutable record of one asset file's name, MD5 string and byte length, set only through the
/// constructor.
/// </summary>
public class AssetFileDes
{
    public string fileName { get; private set; }
    public string md5 { get; private set; }
    public int length { get; private set; }

    public AssetFileDes(string fileName, string md5, int length)
    {
        this.fileName = fileName;
        this.md5 = md5;
        this.length = length;
    }
}
