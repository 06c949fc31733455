/*
 * Drives the app end to end through the console host. Launch runs Application.Start as the entry
 * point does; the tests then click buttons by their x:Name, feed readings to the shared
 * accelerometer through Report, and read labels, the progress ring and private MainPage fields by
 * reflection. Window.Current and Accelerometer.GetDefault() are single static objects, so a test
 * that leaves the window hidden or a run going would carry that into the next test. That is why
 * the tests show the window again and stop their runs before they end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using ProfilConducteur;
using Windows.Devices.Sensors;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

// The tests share the one window and the one accelerometer.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainPageTests
{
    // Starts the program as its entry point does, with no input, in a new window content.
    private static MainPage Launch()
    {
        Window.Current.Content = null;
        // Empty input makes Start's ReadLine return null at once. Start therefore returns right
        // after launching, printing and raising Suspending, instead of waiting on the console.
        Console.SetIn(new StringReader(""));
        Application.Start(p => new App());
        // Start's callback builds the App, whose constructor sets Application.Current; Start then
        // calls OnLaunched on it, which is what fills the window.
        return (MainPage)((Frame)Window.Current.Content).Content;
    }

    /// <summary>
    /// PerformClick does nothing on a disabled button, so a click the page has disabled passes
    /// silently instead of failing the test.
    /// </summary>
    private static void Click(MainPage page, string name) => ((Button)page.FindName(name)).PerformClick();

    private static string Text(MainPage page, string name) => ((TextBlock)page.FindName(name)).Text;

    private static bool Enabled(MainPage page, string name) => ((Button)page.FindName(name)).IsEnabled;

    /// <summary>
    /// This reads the private field by name through reflection, so renaming that field in MainPage
    /// breaks this helper at run time, not at compile time.
    /// </summary>
    private static int ReadingsTaken(MainPage page) =>
        (int)typeof(MainPage).GetField("curNormeAccel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

    /// <summary>
    /// Each magnitude is reported on the z axis with x and y at zero. A call with no magnitudes is
    /// a run that takes no readings.
    /// </summary>
    private static void Run(MainPage page, params double[] magnitudes)
    {
        Click(page, "demarreTest");
        foreach (double g in magnitudes)
            Accelerometer.GetDefault().Report(0, 0, g);
        Click(page, "arreteTest");
    }

    [Fact]
    public void LaunchPutsMainPageInTheWindowsFrame()
    {
        Launch();
        Assert.IsType<MainPage>(Assert.IsType<Frame>(Window.Current.Content).Content);
    }

    [Fact]
    public void TestRunStartsRecordsAndStops()
    {
        MainPage page = Launch();
        Click(page, "demarreTest");
        Assert.Equal("test en cours", Text(page, "runningLabel"));
        Assert.False(Enabled(page, "demarreTest"));
        Assert.True(Enabled(page, "arreteTest"));
        Assert.True(((ProgressRing)page.FindName("progressRing")).IsActive);

        // This reading's Euclidean length is exactly 1, because 0.6² + 0.8² = 0.36 + 0.64 = 1.
        Accelerometer.GetDefault().Report(0, 0.6, 0.8);
        Assert.Equal(1, ReadingsTaken(page));

        Click(page, "arreteTest");
        Assert.Equal("pas de test en cours", Text(page, "runningLabel"));
        Assert.Equal("Nombre de mesures prises:1", Text(page, "nbMesures"));
        Assert.Equal("Pas assez de résultats encore", Text(page, "Results"));
        Assert.False(((ProgressRing)page.FindName("progressRing")).IsActive);

        // A run longer than the buffer keeps all its readings.
        Click(page, "demarreTest");
        // The bound is inclusive, so i goes from 0 to 100000 and gives 100001 reports.
        for (int i = 0; i <= 100000; i++)
            Accelerometer.GetDefault().Report(0, 0, 1);
        Assert.Equal(100001, ReadingsTaken(page));
        Click(page, "arreteTest");

        // A device without an accelerometer still starts and stops a run.
        typeof(MainPage).GetField("_accelerometer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, null);
        // This is the page's third stopped run, and it takes no readings.
        Run(page);
        Assert.Equal("Nombre de mesures prises:3", Text(page, "nbMesures"));
    }

    [Fact]
    public void ReadingsWhileHiddenAreNotTaken()
    {
        MainPage page = Launch();
        Click(page, "demarreTest");
        // SetVisible raises VisibilityChanged only when visibility actually changes, so the page
        // learns of the hide here.
        Window.Current.SetVisible(false);
        Accelerometer.GetDefault().Report(0, 0, 3);
        Assert.Equal(0, ReadingsTaken(page));

        Window.Current.SetVisible(true);
        Accelerometer.GetDefault().Report(0, 0, 1);
        Assert.Equal(1, ReadingsTaken(page));
        Click(page, "arreteTest");
    }

    [Fact]
    public void LatestRunIsProfiledByItsOwnReadingsAndClustersAreListed()
    {
        MainPage page = Launch();
        foreach (double g in new[] { 1.0, 1.01, 1.2, 1.6, 2.8, 2.81 })
            Run(page, g, g + 0.01);
        Assert.Equal("Conducteur dangereux", Text(page, "Results"));

        // A calm run after rough ones is calm.
        Run(page, 1.0, 1.01);
        Assert.Equal("Conducteur prudent + ecoconduite", Text(page, "Results"));

        var log = new StringWriter();
        var listener = new TextWriterTraceListener(log);
        // The listener is added only around the click, so the log holds nothing but that click's
        // trace output.
        Trace.Listeners.Add(listener);
        Click(page, "button");
        Trace.Listeners.Remove(listener);
        string[] clusters = log.ToString().Split("---------cluster : ").Skip(1).ToArray();
        // The text is split on the cluster markers, and each cluster's "data" markers are counted;
        // the four counts add up to 7, the number of runs made on this page.
        Assert.Equal(new[] { 3, 1, 1, 2 }, clusters.Select(c => c.Split("---------data : ").Length - 1));
    }
}
