public static class Module1
{
    // The program hides its own strings behind SERT; here nothing is decoded and the text comes back as given.
    public static string SERT(string text, int key)
    {
        return text;
    }
}
