// Stand-in for MaterialDesignThemes' DrawerHost (the package is not served here): a content host
// whose left drawer is shown over the left of the content while IsLeftDrawerOpen; a click on the
// dimmed rest closes it. Compiled into the app, not into Stubs.exe.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public class DrawerHost : ContentControl
    {
        public static RoutedCommand OpenDrawerCommand { get; } = new RoutedCommand();
        public static RoutedCommand CloseDrawerCommand { get; } = new RoutedCommand();

        public static readonly DependencyProperty IsLeftDrawerOpenProperty =
            DependencyProperty.Register(nameof(IsLeftDrawerOpen), typeof(bool), typeof(DrawerHost));
        public static readonly DependencyProperty LeftDrawerContentProperty =
            DependencyProperty.Register(nameof(LeftDrawerContent), typeof(object), typeof(DrawerHost));

        public bool IsLeftDrawerOpen
        {
            get => (bool)GetValue(IsLeftDrawerOpenProperty);
            set => SetValue(IsLeftDrawerOpenProperty, value);
        }

        public object LeftDrawerContent
        {
            get => GetValue(LeftDrawerContentProperty);
            set => SetValue(LeftDrawerContentProperty, value);
        }

        public DrawerHost()
        {
            // Open ignores any command parameter and opens only the left drawer, while
            // MaterialDesignThemes' DrawerHost reads a Dock parameter to pick the side.
            CommandBindings.Add(new CommandBinding(OpenDrawerCommand, (_, __) => IsLeftDrawerOpen = true));
            CommandBindings.Add(new CommandBinding(CloseDrawerCommand, (_, __) => IsLeftDrawerOpen = false));

            var whileOpen = new Binding(nameof(IsLeftDrawerOpen))
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Converter = new BooleanToVisibilityConverter()
            };
            var dim = new FrameworkElementFactory(typeof(Border));
            dim.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x66, 0, 0, 0)));
            dim.SetBinding(VisibilityProperty, whileOpen);
            dim.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler((_, __) => IsLeftDrawerOpen = false));
            var drawer = new FrameworkElementFactory(typeof(ContentPresenter));
            drawer.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Left);
            drawer.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(LeftDrawerContent)) { RelativeSource = RelativeSource.TemplatedParent });
            // The drawer appears and disappears at once with the flag, while the library's
            // DrawerHost slides it in with an animation.
            drawer.SetBinding(VisibilityProperty, whileOpen);

            var root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            root.AppendChild(dim);
            root.AppendChild(drawer);
            Template = new ControlTemplate(typeof(DrawerHost)) { VisualTree = root };
        }
    }
}
