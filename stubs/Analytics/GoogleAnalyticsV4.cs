// Stand-in for the Google Analytics plug-in (not rebuilt): a logged screen prints a line.
using System;

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public static GoogleAnalyticsV4 getInstance() => instance;

    public void LogScreen(string title) => Console.WriteLine("[analytics] " + title);
}
