// Stands in for what the XAML compiler generates from MainPage.xaml: a field for each x:Name and
// InitializeComponent.
#pragma warning disable 0169, 0649 // the fields are set by Application.LoadComponent
namespace ProfilConducteur
{
    partial class MainPage
    {
        private global::Windows.UI.Xaml.Controls.Button demarreTest;
        private global::Windows.UI.Xaml.Controls.Button arreteTest;
        private global::Windows.UI.Xaml.Controls.Button button;
        private global::Windows.UI.Xaml.Controls.TextBlock InputTextBlock;
        private global::Windows.UI.Xaml.Controls.TextBlock Results;
        private global::Windows.UI.Xaml.Controls.ProgressRing progressRing;
        private global::Windows.UI.Xaml.Controls.TextBlock runningLabel;
        private global::Windows.UI.Xaml.Controls.TextBlock nbMesures;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///MainPage.xaml"));
        }
    }
}
