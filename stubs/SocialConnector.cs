// Stand-in for the SocialConnector share plug-in, not the plug-in: instead of the device's share
// sheet it writes the text, the URL and the image path on one line.
using System;

public static class SocialConnector
{
    public static void Share(string text, string url, string imagePath)
    {
        Console.WriteLine("share \"" + text + "\" " + url + " " + imagePath);
    }
}
