// Stand-in for the Windows Runtime's XAML controls, navigation and transitions: only the members that
// src/ and its XAML use. No layout or drawing: Application.Start prints the controls on the console.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }

        internal override IEnumerable<FrameworkElement> ChildElements()
        {
            return this.Content is FrameworkElement element ? new[] { element } : base.ChildElements();
        }
    }

    public class Page : ContentControl
    {
        protected virtual void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
        }
    }

    public class Frame : ContentControl
    {
        public int CacheSize { get; set; }
        public TransitionCollection ContentTransitions { get; set; }
        public event EventHandler<NavigationEventArgs> Navigated;

        /// <summary>
        /// In this stub the parameter is ignored, the event arguments are empty and only Navigated
        /// is raised. The real Frame passes the parameter on in NavigationEventArgs, raises
        /// Navigating first and keeps a back stack.
        /// </summary>
        public bool Navigate(Type sourcePageType, object parameter)
        {
            this.Content = Activator.CreateInstance(sourcePageType);
            this.Navigated?.Invoke(this, new NavigationEventArgs());
            return true;
        }
    }

    public class Button : ContentControl
    {
        public bool IsEnabled { get; set; } = true;
        public event RoutedEventHandler Click;

        /// <summary>A tap on the button: nothing happens while it is disabled.</summary>
        public void PerformClick()
        {
            if (this.IsEnabled)
                this.Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class ProgressRing : FrameworkElement
    {
        public bool IsActive { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();

        internal override IEnumerable<FrameworkElement> ChildElements()
        {
            return this.Children;
        }
    }

    public class StackPanel : Panel
    {
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigatingCancelEventArgs : EventArgs
    {
    }
}

namespace Windows.UI.Xaml.Media.Animation
{
    public class Transition
    {
    }

    public class NavigationThemeTransition : Transition
    {
    }

    public class TransitionCollection : List<Transition>
    {
    }
}
