/// <summary>
/// Hidden strings (PlayerPrefs keys, scene names, tags, pool names, messages) are passed through
/// decode. By this project's rule they stay hidden: decode is no working decoder and returns its
/// argument as it is, so each hidden value keeps one form wherever it is used.
/// </summary>
public static class EncryptManager
{
    public static string decode(string text)
    {
        return text;
    }
}
