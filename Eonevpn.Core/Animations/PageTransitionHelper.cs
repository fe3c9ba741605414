using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Eonevpn.Core.Animations
{
    public static class PageTransitionHelper
    {
        /// <summary>
        /// Puts the page in the host and slides it in from the right, or from the left when going
        /// back. The task ends when the slide ends.
        /// </summary>
        public static Task SlideTransitionAsync(ContentControl host, UserControl page, bool isBackward)
        {
            var done = new TaskCompletionSource<bool>();
            var slide = new TranslateTransform();
            page.RenderTransform = slide;
            host.Content = page;

            var width = host.ActualWidth > 0 ? host.ActualWidth : 400;
            var animation = new DoubleAnimation(isBackward ? -width : width, 0, TimeSpan.FromMilliseconds(250))
            {
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut }
            };
            animation.Completed += (_, __) => done.TrySetResult(true);
            slide.BeginAnimation(TranslateTransform.XProperty, animation);
            return done.Task;
        }
    }
}
