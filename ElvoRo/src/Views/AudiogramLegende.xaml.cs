/*
 * Scrolls the nearest enclosing ScrollView downward whenever the expander in this view opens or
 * closes, so the changed content comes into sight; with no ScrollView ancestor, toggling does
 * nothing.
 */
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ElvoRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AudiogramLegende : ContentView
    {
        public AudiogramLegende()
        {
            InitializeComponent();
        }

        private void Expander_ExpandedChanged(object sender, ExpandedChangedEventArgs e)
        {
            var scrollView = FindParentScrollView();
            if (scrollView != null)
            {
                // Near the top it jumps to 300, otherwise it moves 200 further: ScrollY 120 goes
                // to 300, ScrollY 450 goes to 650.
                if (scrollView.ScrollY <= 300)
                {
                    ScrollToItem(scrollView, 300);
                    return;
                }

                ScrollToItem(scrollView, scrollView.ScrollY + 200);
            }
        }

        /// <summary>
        /// The handler does not wait for the animated scroll to finish.
        /// </summary>
        private async void ScrollToItem(ScrollView scrollView, double scrollY)
        {
            await scrollView.ScrollToAsync(0, scrollY, true);
        }

        private ScrollView? FindParentScrollView()
        {
            // Returns the closest ScrollView ancestor, so an inner ScrollView is chosen over an
            // outer one.
            for (Element? parent = Parent; parent != null; parent = parent.Parent)
            {
                if (parent is ScrollView scrollView)
                {
                    return scrollView;
                }
            }

            return null;
        }
    }
}
