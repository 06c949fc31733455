/*
 * Records accelerometer readings during a driving run, summarizes each run as a row of statistics
 * and, from the sixth run on, groups all rows into four clusters to label the latest run. Start
 * subscribes to sensor readings, which are marshalled to the UI thread and appended as
 * acceleration magnitudes to a growing buffer. Window visibility changes pause and resume that
 * subscription. Stop unsubscribes, sorts the run's magnitudes, stores Q1, median, Q3 and maximum
 * in results, clusters the rows and resets the buffer for the next run.
 */
using KMeans;
using System;
using System.Diagnostics;
using System.Linq;
using Windows.Devices.Sensors;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;


namespace ProfilConducteur
{
    public sealed partial class MainPage : Page
    {
        /// <summary>
        /// Magnitudes of the current run; curNormeAccel is the count filled, and the array doubles
        /// when full instead of being cleared between runs.
        /// </summary>
        private double[] accel = new double[100000];
        /// <summary>
        /// One row per completed run. After each stop it is resized to curCond + 1, so its last row
        /// is the empty slot the next run fills; the initial 100 rows only matter until the first
        /// stop.
        /// </summary>
        private double[][] results = new double[100][];
        private int[] clustered;
        /// <summary>
        /// Counts completed runs and is the index of the row the next stop writes.
        /// </summary>
        private int curCond = 0;
        private int curNormeAccel = 0;
        private Accelerometer _accelerometer;
        private uint _desiredReportInterval;
        private bool runningTest = false;

        public MainPage()
        {
            this.InitializeComponent();
            _accelerometer = Accelerometer.GetDefault();

            if (_accelerometer != null)
            {
                // Select a report interval that is both suitable for the purposes of the app and supported by the sensor.
                // This value will be used later to activate the sensor.
                uint minReportInterval = _accelerometer.MinimumReportInterval;
                // Keeps at least 16 ms between readings: a sensor minimum of 10 gives 16, a
                // minimum of 20 gives 20.
                _desiredReportInterval = minReportInterval > 16 ? minReportInterval : 16;
            }
        }

        protected override void OnNavigatingFrom(Windows.UI.Xaml.Navigation.NavigatingCancelEventArgs e)
        {
            // An enabled stop button marks a run in progress, so only then are the handlers
            // detached when leaving the page.
            if (arreteTest.IsEnabled && _accelerometer != null)
            {
                Window.Current.VisibilityChanged -= VisibilityChanged;
                _accelerometer.ReadingChanged -= ReadingChanged;

                // Restore the default report interval to release resources while the sensor is not in use
                _accelerometer.ReportInterval = 0;
            }

            base.OnNavigatingFrom(e);
        }

        private void VisibilityChanged(object sender, Windows.UI.Core.VisibilityChangedEventArgs e)
        {
            if (arreteTest.IsEnabled)
            {
                // Readings are dropped while the window is hidden and resume when it reappears, so
                // that gap is simply absent from the run.
                if (e.Visible)
                {
                    _accelerometer.ReadingChanged += new TypedEventHandler<Accelerometer, AccelerometerReadingChangedEventArgs>(ReadingChanged);
                }
                else
                {
                    _accelerometer.ReadingChanged -= ReadingChanged;
                }
            }
        }

        private async void ReadingChanged(object sender, AccelerometerReadingChangedEventArgs e)
        {
            // The sensor raises this event off the UI thread; running the update on the dispatcher
            // keeps accel and curNormeAccel on the same thread as stop, which reads and resets
            // them.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                AccelerometerReading reading = e.Reading;
                if (curNormeAccel == accel.Length)
                    Array.Resize(ref accel, accel.Length * 2);

                // Euclidean norm of the three axes, so a still device reading (0, 0, -1) stores 1
                // whatever its orientation.
                accel[curNormeAccel] = Math.Sqrt(reading.AccelerationX * reading.AccelerationX
                    + reading.AccelerationY * reading.AccelerationY + reading.AccelerationZ * reading.AccelerationZ);

                curNormeAccel++;
            });
        }

        private void start(object sender, RoutedEventArgs e)
        {
            runningTest = true;
            runningLabel.Text = "test en cours";

            if (_accelerometer != null)
            {
                // Establish the report interval for all scenarios
                _accelerometer.ReportInterval = _desiredReportInterval;
                // Visibility handling is attached only when a sensor exists, so VisibilityChanged
                // never touches a null accelerometer.
                Window.Current.VisibilityChanged += new WindowVisibilityChangedEventHandler(VisibilityChanged);
                _accelerometer.ReadingChanged += new TypedEventHandler<Accelerometer, AccelerometerReadingChangedEventArgs>(ReadingChanged);
            }

            demarreTest.IsEnabled = false;
            arreteTest.IsEnabled = true;
            progressRing.IsActive = true;
        }

        private void stop(object sender, RoutedEventArgs e)
        {
            runningLabel.Text = "pas de test en cours";
            // Pressing stop with no run in progress only resets the labels and buttons; no row is
            // recorded.
            if (runningTest == true)
            {
                runningTest = false;
                if (_accelerometer != null)
                {
                    Window.Current.VisibilityChanged -= VisibilityChanged;
                    _accelerometer.ReadingChanged -= ReadingChanged;

                    // Restore the default report interval to release resources while the sensor is not in use
                    _accelerometer.ReportInterval = 0;
                }

                // Quartiles computing, over the readings of the run just ended (a run with none gives zeros)
                double[] run = accel.Take(curNormeAccel).DefaultIfEmpty().ToArray();
                // Quartiles reads fixed positions, so the values must be sorted ascending;
                // DefaultIfEmpty ensures one element, so a run without readings gives 0, 0, 0 and
                // a maximum of 0.
                Array.Sort(run);
                double[] quart = math.Quartiles(run);
                results[curCond] = new double[]{ quart[0], quart[1], quart[2], run.Max() };

                // At curCond 5 results has six rows, all filled now, so clustering never sees the
                // empty slot.
                if (curCond > 4)
                {
                    clustered = KMeans.KMeans.Cluster(results, 4);
                    // The last row is the run just recorded, so its cluster index picks the label;
                    // an index outside 0 to 3 leaves the previous text.
                    if (clustered[results.Length - 1] == 0)
                        Results.Text = "Conducteur prudent + ecoconduite";
                    else if (clustered[results.Length - 1] == 1)
                        Results.Text = "Conducteur prudent";
                    else if (clustered[results.Length - 1] == 2)
                        Results.Text = "Conducteur moyen";
                    else if (clustered[results.Length - 1] == 3)
                        Results.Text = "Conducteur dangereux";
                }
                else
                {
                    Debug.WriteLine(curCond);
                    Results.Text = "Pas assez de résultats encore";
                }

                curCond++;
                // Resetting the count is enough to start a new run, since later readings overwrite
                // old values from index 0.
                curNormeAccel = 0;

                Array.Resize(ref results, curCond + 1);
            }

            updateNbMesures();

            demarreTest.IsEnabled = true;
            arreteTest.IsEnabled = false;
            progressRing.IsActive = false;
        }

        private void updateNbMesures()
        {
            nbMesures.Text = "Nombre de mesures prises:" + curCond;
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            if (clustered != null)
            {
                // Prints each run's row grouped by cluster 0 to 3 to the debug output; does
                // nothing before the first clustering.
                for (int i = 0; i < 4; i++)
                {
                    Debug.WriteLine("---------cluster : " + i + "------------------");

                    for (int j = 0; j < clustered.Length; j++)
                    {
                        if (i == clustered[j])
                        {
                            Debug.WriteLine("---------data : ");

                            for (int k = 0; k < results[j].Length; k++)
                            {
                                Debug.WriteLine(results[j][k]);
                            }
                        }
                    }
                }
            }
        }
    }

    class math
    {
        /**
         * res[0] -> Q1
         * res[1] -> median
         * res[2] -> Q3
         */ 
        public static double[] Quartiles(double[] afVal)
        {
            // Expects a non-empty array sorted ascending; an empty array fails on the median
            // index.
            int nLength = afVal.Length;
            int nLengthM = nLength / 2;
            double Q1 = 0;
            double median = 0;
            double Q3 = 0;

            // For 8 values the median is (a[3]+a[4])/2 and, with i 2, Q1 is (a[1]+a[2])/2 and Q3
            // (a[5]+a[6])/2; for 6 values Q1 is a[1] and Q3 a[4].
            if (nLength % 2 == 0)
            {
                median = (afVal[nLengthM - 1] + afVal[nLengthM]) / 2;

                int i = nLengthM / 2;
                if (nLengthM % 2 == 0)
                {
                    Q1 = (afVal[i - 1] + afVal[i]) / 2d;
                    Q3 = (afVal[nLengthM + i - 1] + afVal[nLengthM + i]) / 2d;
                }
                else
                {
                    Q1 = afVal[i];
                    Q3 = afVal[i + nLengthM];
                }
            }
            else
            {
                if (nLength == 1)
                {
                    Q1 = afVal[0];
                    median = afVal[0];
                    Q3 = afVal[0];
                }
                else
                {
                    median = afVal[nLengthM];

                    // Every odd length above 1 meets one of these two tests. For 5 values k is 1:
                    // Q1 = 0.25·a[0] + 0.75·a[1], Q3 = 0.75·a[3] + 0.25·a[4].
                    if ((nLength - 1) % 4 == 0)
                    {
                        int k = (nLength - 1) / 4;
                        Q1 = afVal[k - 1] * 0.25 + afVal[k] * 0.75;
                        Q3 = afVal[3 * k] * 0.75 + afVal[3 * k + 1] * 0.25;
                    }
                    else if ((nLength - 3) % 4 == 0)
                    {
                        // For 7 values k is 1: Q1 = 0.75·a[1] + 0.25·a[2], Q3 = 0.25·a[4] +
                        // 0.75·a[5]; for 3 values k is 0.
                        int k = (nLength - 3) / 4;
                        Q1 = afVal[k] * 0.75 + afVal[k + 1] * 0.25;
                        Q3 = afVal[3 * k + 1] * 0.25 + afVal[3 * k + 2] * 0.75;
                    }
                }
            }

            return new double[]{ Q1, median, Q3 };
        }
    }
}
