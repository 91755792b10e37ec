// Stand-in for the code's string hiding: it decodes nothing and hands back the text it is given.
public static class Module1
{
    public static string SERT(this string text, int key = 0)
    {
        return text;
    }
}
